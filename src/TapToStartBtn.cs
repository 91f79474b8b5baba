/*
 * Drives the title screen. On wake it starts an endless pulsing scale tween on the start button,
 * keeps the screen awake and resets GameManager's purchase, mode and sound flags. It then either
 * seeds first-launch level records in PlayerPrefs or loads the eight saved unlock flags into
 * GameManager. Pressing the button disables it and hands control to GameManager's role selection.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
/// <summary>
/// 首界面tapToStart按钮.
/// </summary>
public class TapToStartBtn : MonoBehaviour {

    public float intervalTime;

    float pastTime = 0;

    public tk2dSlicedSprite tapToStartBtn;

    public tk2dUIItem startBtn;

	// Use this for initialization
	void Awake () 
    {

        HOTween.Init(true, true, true);//防止机器变慢，导致的动画不连贯
        // Scales the button to 1.2 times its size over one second and back. A loop count of -1
        // repeats without end, and the yoyo loop type alternates direction.
        HOTween.To(startBtn.transform, 1.0f, new TweenParms()
                   .Prop("localScale", Vector3.one * 1.2f)
                   .Loops(-1, LoopType.YoyoInverse));

        // Stops the display from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // 按钮初始化
        GameManager.Single.IsBuyLuZhang = false;
        GameManager.Single.IsBuyXiuLiGong = false;

        GameManager.Single.CurPattern = GameManager.Pattern.None;


        // A missing FirstGame key marks the first launch. Writing the key right away sends every
        // later launch into the load branch.
        if (!PlayerPrefs.HasKey(ConfigData.FirstGame))
        {
            PlayerPrefs.SetString(ConfigData.FirstGame, "false");
            // 当游戏第一次玩，初始化关卡数据
            InitFirstGameData_human();
            InitFirstGameData_zombie();
        }
        else
        {

            // 加载数据开始
            for (int i = 0; i < 8; ++i)
            {
                // 4个人物类的关卡开始是否解封
                if (i <= 3)
                {
                    // Slots 0 to 3 read the human unlock keys and slots 4 to 7 read the zombie
                    // keys at i minus 4, so both key arrays need four entries. Boolean.Parse
                    // accepts only true or false text, as the init methods below write it, and
                    // throws on anything else.
                    if (Boolean.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_human[i])))
                        GameManager.Single.deblockingActionIsMaked[i] = true;
                    else
                        GameManager.Single.deblockingActionIsMaked[i] = false;
                }

                else
                {
                    if (Boolean.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[i-4])))
                        GameManager.Single.deblockingActionIsMaked[i] = true;
                    else
                        GameManager.Single.deblockingActionIsMaked[i] = false;

                }



            }
        }
        // Replaces any inspector value on every wake.
        intervalTime = 0.5f;


        GameManager.Single.MusicIsTurnOn = true;
        GameManager.Single.SoundIsTurnOn = true;
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// The button is disabled first, so a second tap cannot start the transition twice.
    /// </summary>
    void pressTapToStartBtn()
    {

        // 按了不可在用，防止2次go
        startBtn.enabled = false;

        GameManager.Single.GotoSelectRole();

    }


    /// <summary>
    /// 游戏第一次初始化数据userdefine中关卡，让人得以分数解封和开始数据。
    /// </summary>
    void InitFirstGameData_human()
    {
        // 关卡分数归0,1开始数据解封
        PlayerPrefs.SetInt(ConfigData.levelScore_human[0], 0);
        PlayerPrefs.SetInt(ConfigData.levelScore_human[1], 0);
        PlayerPrefs.SetInt(ConfigData.levelScore_human[2], 0);
        PlayerPrefs.SetInt(ConfigData.levelScore_human[3], 0);
        // Only the first human level starts unlocked.
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_human[0], "true");
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_human[1], "false");
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_human[2], "false");
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_human[3], "false");
    }

    /// <summary>
    /// 游戏第一次初始化数据userdefine中关卡，让人得以分数解封和开始数据。
    /// </summary>
    void InitFirstGameData_zombie()
    {
        // 关卡分数归0
        PlayerPrefs.SetInt(ConfigData.levelScore_zombie[0], 0);
        PlayerPrefs.SetInt(ConfigData.levelScore_zombie[1], 0);
        PlayerPrefs.SetInt(ConfigData.levelScore_zombie[2], 0);
        PlayerPrefs.SetInt(ConfigData.levelScore_zombie[3], 0);

        // All four zombie levels start locked.
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_zombie[0], "false");
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_zombie[1], "false");
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_zombie[2], "false");
        PlayerPrefs.SetString(ConfigData.levelIsDeblocking_zombie[3], "false");
    }
}
