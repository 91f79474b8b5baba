/*
 * Plays a one-time unlock effect on a lock overlay for one of eight levels. levelIndex 0–3 reads
 * the human unlock keys, and 4–7 reads the zombie keys at levelIndex − 4. When the level is
 * unlocked and its GameManager flag is set, obj is hidden at once. When the level is unlocked but
 * not yet flagged, a shake chains through iTween callbacks into a scale and fade, and the last
 * callback sets the flag.
 */
using UnityEngine;
using System.Collections;

public class Suo : MonoBehaviour {


    public GameObject obj;
    public int levelIndex;
    public tk2dSlicedSprite bg;

    void Start()
    {
        // levelIndex must be 0–7 or this lookup throws. The output is the flag followed by the
        // index, for example False3.
        GameManager.Single.Log(string.Empty + GameManager.Single.deblockingActionIsMaked[levelIndex] + levelIndex);

        if (levelIndex <= 3)//判断解锁的关卡是0~3 还是 4~7
        {
            if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_human[levelIndex])))
            {
                if (GameManager.Single.deblockingActionIsMaked[levelIndex])
                {
                    GameManager.Single.Log("解过锁了");
                    // The unlock check just passed, so this always deactivates obj.
                    obj.SetActive(!LevelIsDeblocking(ConfigData.levelIsDeblocking_human[levelIndex]));

                }
                else//这说明已经解锁了，还没开始进行解锁动画
                {
                    // iTween runs on scaled time by default, so time scale is restored before the
                    // shake starts.
                    Time.timeScale = 1;
                    GameManager.Single.Log("要解锁了");
                    Hashtable hash = new Hashtable();
                    hash.Add("amount", Vector3.one * 0.05f);      
                    hash.Add("time", 1f);
                    // iTween calls the named method on this GameObject when the shake ends, so
                    // ShakeEnd must keep its name.
                    hash.Add("oncomplete", "ShakeEnd");
                    iTween.ShakePosition(gameObject, hash);
                    
                }
            }
            
        }
        else
        {
            if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[levelIndex-4])))
            {
                if (GameManager.Single.deblockingActionIsMaked[levelIndex])
                {
                    obj.SetActive(!LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[levelIndex - 4]));
                }
                else
                {
                    Hashtable hash = new Hashtable();
                    hash.Add("amount", Vector3.one * 0.05f);
                    hash.Add("time", 1f);
                    hash.Add("oncomplete", "ShakeEnd");
                    iTween.ShakePosition(gameObject, hash);
                }
            }
        }

    }

    void Update()
    {
    }

    /// <summary>
    /// Adds 2 to each scale axis over one second while fading to fully transparent. ScaleEnd runs
    /// when the scale finishes.
    /// </summary>
    void ShakeEnd()
    {
        Hashtable hash = new Hashtable();
        hash.Add("amount", Vector3.one * 2);
        hash.Add("time", 1f);
        hash.Add("oncomplete", "ScaleEnd");
        iTween.ScaleAdd(gameObject, hash);

        iTween.FadeTo(gameObject, 0f, 1f);

        GameManager.Single.Log("抖动了");
    }

    void ScaleEnd()
    {
        //恢复亮色
        bg.color = Color.white;
        obj.SetActive(false);
        // Marks the level in the shared list, so later visits during this run hide obj directly
        // instead of replaying the effect.
        GameManager.Single.deblockingActionIsMaked[levelIndex] = true;
    }

    private bool LevelIsDeblocking(string levelName)
    {
        return bool.Parse(PlayerPrefs.GetString(levelName));
    }

}
