/*
 * Runs the level select screen for both sides: human levels 1–4, and zombie levels, which map to
 * CurLevel 5–8. Awake reads unlock flags and saved scores from PlayerPrefs to gray locked icons
 * and color scores, starts HOTween, and stores each icon's starting position. Start then pops in
 * the side that matches GameManager's CurPattern and hides the other. Each press callback checks
 * its level's unlock flag. If the level is unlocked, it sets CurLevel and loads the Loading scene;
 * if locked, it opens at most one popup.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SceneSelectBtnCallback : MonoBehaviour
{
    //使进入到游戏场景对应的按钮图片显示
    public tk2dSlicedSprite levelSelect02;
    public tk2dSlicedSprite levelSelect03;
    public tk2dSlicedSprite levelSelect04;
    /// <summary>
    /// Only levels 2–4 have a sprite here, because InitData never grays level 1 of either side.
    /// </summary>
    public tk2dSlicedSprite levelSelect02_zombie;
    public tk2dSlicedSprite levelSelect03_zombie;
    public tk2dSlicedSprite levelSelect04_zombie;

    /// <summary>
    /// Popup prefabs for locked levels. AddPopupWindow creates one only when no clone of it is
    /// found in the scene.
    /// </summary>
    public GameObject popupWindow;
    public GameObject popupWindow_zombie;

    //存储各个关卡的分数
    public tk2dTextMesh level01Score;
    public tk2dTextMesh level02Score;
    public tk2dTextMesh level03Score;
    public tk2dTextMesh level04Score;
    public tk2dTextMesh level01Score_zombie;
    public tk2dTextMesh level02Score_zombie;
    public tk2dTextMesh level03Score_zombie;
    public tk2dTextMesh level04Score_zombie;

    /// <summary>
    /// Icon roots that are scaled in and out. Awake records their starting positions before any
    /// tween moves them.
    /// </summary>
    public GameObject level01Btn_human;
    public GameObject level02Btn_human;
    public GameObject level03Btn_human;
    public GameObject level04Btn_human;
    public GameObject level01Btn_zombie;
    public GameObject level02Btn_zombie;
    public GameObject level03Btn_zombie;
    public GameObject level04Btn_zombie;


    //相应的按钮目前是否显示的标识
    private bool levelBtnIsShow_human;
    private bool levelBtnIsShow_zombie;

    /// <summary>
    /// Spawned at Vector3.down in Start when the first zombie level is unlocked but slot 4 of
    /// GameManager's unlock flags is not yet marked.
    /// </summary>
    public GameObject jieSuoTile;

    //关卡按钮
    public tk2dUIItem[] allLevelBtn_human;
    public tk2dUIItem[] allLevelBtn_zombie;

        //小icon的初始位置
    private Vector3[] levelBtnPosition_human = new Vector3[4];
    private Vector3[] levelBtnPosition_zombie = new Vector3[4];

    /// <summary>
    /// InitData runs first and parses every unlock key it checks, so each key must already hold a
    /// boolean string. HOTween is initialised here so the tweens started in Start can run.
    /// </summary>
    void Awake()
    {
        InitData();
        HOTween.Init(true, true, true);
        //icon先不显示
        levelBtnIsShow_human = false;
        levelBtnIsShow_zombie = false;

        levelBtnPosition_human[0] = level01Btn_human.transform.position;
        levelBtnPosition_human[1] = level02Btn_human.transform.position;
        levelBtnPosition_human[2] = level03Btn_human.transform.position;
        levelBtnPosition_human[3] = level04Btn_human.transform.position;
        levelBtnPosition_zombie[0] = level01Btn_zombie.transform.position;
        levelBtnPosition_zombie[1] = level02Btn_zombie.transform.position;
        levelBtnPosition_zombie[2] = level03Btn_zombie.transform.position;
        levelBtnPosition_zombie[3] = level04Btn_zombie.transform.position;
    }

	// Use this for initialization
	void Start ()
    {
        // Time scale persists across scenes, so it is reset here and scaled time runs normally on
        // this screen.
        Time.timeScale = 1.0f;

        // With CurPattern None neither branch runs, and the icons keep the scale set in the scene.
        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
        {
            ShowLevelBtn_human_action();
            NotShowLevelBtn_zombie();
        }
        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
        {
            ShowLevelBtn_zombie_action();
            NotShowLevelBtn_human();
            // Slot 4 of deblockingActionIsMaked is the first zombie level, the same slot Suo uses
            // for levelIndex 4.
            if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[0])) && !GameManager.Single.deblockingActionIsMaked[4])
            {
                Instantiate(jieSuoTile, Vector3.down, Quaternion.identity);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //人类关卡按钮的回调
    private void PressLevel01Btn_human()
    {
        // Level 1 has no unlock check, so this press always loads. CurLevel 1 later becomes index
        // 0 of homeBlood in GameManager.InitData.
        allLevelBtn_human[0].enabled = false;
        GameManager.Single.CurLevel = 1;
        GameManager.Single.GotoLoading();
        SoundManager.Single.PlayMenuEffect();
        GameManager.Single.IsLose = false;
    }

    private void PressLevel02Btn_human()
    {
        // A locked level opens the human popup instead of loading. The menu sound plays in both
        // cases.
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_human[1]))
        {
            allLevelBtn_human[1].enabled = false;
            GameManager.Single.CurLevel = 2;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(1);
        }
        SoundManager.Single.PlayMenuEffect();
    }

    private void PressLevel03Btn_human()
    {
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_human[2]))
        {
            allLevelBtn_human[2].enabled = false;
            GameManager.Single.CurLevel = 3;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(1);
        }
        SoundManager.Single.PlayMenuEffect();
    }

    private void PressLevel04Btn_human()
    {
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_human[3]))
        {
            allLevelBtn_human[3].enabled = false;
            GameManager.Single.CurLevel = 4;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(1);
        }
        SoundManager.Single.PlayMenuEffect();
    }

    //怪物关卡按钮的回调
    private void PressLevel01Btn_zombie()
    {
        // Zombie levels continue the numbering at CurLevel 5, which points at index 4 of per-level
        // tables such as homeBlood. Even the first zombie level needs its unlock flag.
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[0]))
        {
            allLevelBtn_zombie[0].enabled = false;
            GameManager.Single.CurLevel = 5;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(2);
        }
    }

    private void PressLevel02Btn_zombie()
    {
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[1]))
        {
            allLevelBtn_zombie[1].enabled = false;
            GameManager.Single.CurLevel = 6;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(2);
        }
    }

    private void PressLevel03Btn_zombie()
    {
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[2]))
        {
            allLevelBtn_zombie[2].enabled = false;
            GameManager.Single.CurLevel = 7;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(2);
        }
    }

    private void PressLevel04Btn_zombie()
    {
        if (LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[3]))
        {
            allLevelBtn_zombie[3].enabled = false;
            GameManager.Single.CurLevel = 8;
            GameManager.Single.GotoLoading();
            GameManager.Single.IsLose = false;
        }
        else
        {
            AddPopupWindow(2);
        }
    }

    /// <summary>
    /// PlayerPrefs stores the flag as text, which bool.Parse turns into true or false regardless of
    /// case. A missing or non-boolean value makes this throw a FormatException.
    /// </summary>
    private bool LevelIsDeblocking(string levelName)
    {
        return bool.Parse(PlayerPrefs.GetString(levelName));
    }

    //初始化数据，如果关卡没有解锁就变灰
    private void InitData()
    {
        // Each check grays the sprite for a locked level and leaves it unchanged otherwise.
        if (!LevelIsDeblocking(ConfigData.levelIsDeblocking_human[1]))
        {
            levelSelect02.color = Color.gray;
        }

        if (!LevelIsDeblocking(ConfigData.levelIsDeblocking_human[2]))
        {
            levelSelect03.color = Color.gray;
        }

        if (!LevelIsDeblocking(ConfigData.levelIsDeblocking_human[3]))
        {
            levelSelect04.color = Color.gray;
        }

        if (!LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[1]))
        {
            levelSelect02_zombie.color = Color.gray;
        }

        if (!LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[2]))
        {
            levelSelect03_zombie.color = Color.gray;
        }

        if (!LevelIsDeblocking(ConfigData.levelIsDeblocking_zombie[3]))
        {
            levelSelect04_zombie.color = Color.gray;
        }

        InitHumanScore();
        InitZombieScore();

    }

    /// <summary>
    /// A score key that was never saved reads as 0. A score at or above its goal turns green and a
    /// lower one red: with a goal of 100, a saved 100 is green and 99 is red.
    /// </summary>
    private void InitHumanScore()
    {
        level01Score.text = PlayerPrefs.GetInt(ConfigData.levelScore_human[0]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_human[0]) >= ConfigData.goalScore[0])
        {
            level01Score.color = Color.green;
        }
        else
        {
            level01Score.color = Color.red;
        }

        level02Score.text = PlayerPrefs.GetInt(ConfigData.levelScore_human[1]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_human[1]) >= ConfigData.goalScore[1])
        {
            level02Score.color = Color.green;
        }
        else
        {
            level02Score.color = Color.red;
        }

        level03Score.text = PlayerPrefs.GetInt(ConfigData.levelScore_human[2]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_human[2]) >= ConfigData.goalScore[2])
        {
            level03Score.color = Color.green;
        }
        else
        {
            level03Score.color = Color.red;
        }

        level04Score.text = PlayerPrefs.GetInt(ConfigData.levelScore_human[3]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_human[3]) >= ConfigData.goalScore[3])
        {
            level04Score.color = Color.green;
        }
        else
        {
            level04Score.color = Color.red;
        }
    }

    private void InitZombieScore()
    {
        level01Score_zombie.text = PlayerPrefs.GetInt(ConfigData.levelScore_zombie[0]).ToString();
        // Zombie scores compare against goalScore indexes 4–7, which matches CurLevel 5–8 minus
        // one.
        if (PlayerPrefs.GetInt(ConfigData.levelScore_zombie[0]) >= ConfigData.goalScore[4])
        {
            level01Score_zombie.color = Color.green;
        }
        else
        {
            level01Score_zombie.color = Color.red;
        }

        level02Score_zombie.text = PlayerPrefs.GetInt(ConfigData.levelScore_zombie[1]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_zombie[1]) >= ConfigData.goalScore[5])
        {
            level02Score_zombie.color = Color.green;
        }
        else
        {
            level02Score_zombie.color = Color.red;
        }

        level03Score_zombie.text = PlayerPrefs.GetInt(ConfigData.levelScore_zombie[2]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_zombie[2]) >= ConfigData.goalScore[6])
        {
            level03Score_zombie.color = Color.green;
        }
        else
        {
            level03Score_zombie.color = Color.red;
        }

        level04Score_zombie.text = PlayerPrefs.GetInt(ConfigData.levelScore_zombie[3]).ToString();
        if (PlayerPrefs.GetInt(ConfigData.levelScore_zombie[3]) >= ConfigData.goalScore[7])
        {
            level04Score_zombie.color = Color.green;
        }
        else
        {
            level04Score_zombie.color = Color.red;
        }
    }

    //icon缩放动画动作
    private void ScaleAction(GameObject obj)
    {
        // Each icon grows to full scale over a random 0.6–1.5 seconds with an overshooting ease,
        // so the four icons finish at different times.
        HOTween.To(obj.transform, Random.Range(0.6f, 1.5f), new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInOutBack));
    }

    //未解锁时弹出提示窗口
    private void AddPopupWindow(int type)
    {
        // Type 1 is the human popup and type 2 the zombie one; any other value does nothing. Unity
        // adds a (Clone) suffix to instantiated objects, so finding that name means a popup is
        // already open, and no second one is made.
        if (type == 1)
        {
            if (!GameObject.Find("PopupWindow(Clone)"))
            {
                Instantiate(popupWindow, new Vector3(0, 0, 0), Quaternion.identity);
                GameManager.Single.Log("未解锁");
            }
        }
        else if (type == 2)
        {
            if (!GameObject.Find("PopupWindow_zombie(Clone)"))
            {
                GameObject popup = Instantiate(popupWindow_zombie, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                // When the first zombie level is unlocked, the prefab's own text is kept.
                // Otherwise the text is replaced with one saying that all four human scenes must
                // be completed first.
                if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[0])))
                { }
                else
                {
                    popup.GetComponent<PopupWindow>().setText("Only when all the 4 scenes of Knights are completed,will the scenes of Orcs be available.");
                }
                GameManager.Single.Log("未解锁");
            }
        }
    }
    //人类侧icon隐藏动作
    private void NotShowLevelBtn_human()
    {
        // Scale is zeroed, each icon goes back to its Awake position, and its tweens are killed,
        // so a pending scale tween cannot grow the icon again.
        level01Btn_human.transform.localScale = Vector3.zero;
        level02Btn_human.transform.localScale = Vector3.zero;
        level03Btn_human.transform.localScale = Vector3.zero;
        level04Btn_human.transform.localScale = Vector3.zero;

        level01Btn_human.transform.position = levelBtnPosition_human[0];
        level02Btn_human.transform.position = levelBtnPosition_human[1];
        level03Btn_human.transform.position = levelBtnPosition_human[2];
        level04Btn_human.transform.position = levelBtnPosition_human[3];

        HOTween.Kill(level01Btn_human.transform);
        HOTween.Kill(level02Btn_human.transform);
        HOTween.Kill(level03Btn_human.transform);
        HOTween.Kill(level04Btn_human.transform);
    }

    //怪物侧icon隐藏动作
    private void NotShowLevelBtn_zombie()
    {
        level01Btn_zombie.transform.localScale = Vector3.zero;
        level02Btn_zombie.transform.localScale = Vector3.zero;
        level03Btn_zombie.transform.localScale = Vector3.zero;
        level04Btn_zombie.transform.localScale = Vector3.zero;

        level01Btn_zombie.transform.position = levelBtnPosition_zombie[0];
        level02Btn_zombie.transform.position = levelBtnPosition_zombie[1];
        level03Btn_zombie.transform.position = levelBtnPosition_zombie[2];
        level04Btn_zombie.transform.position = levelBtnPosition_zombie[3];

        HOTween.Kill(level01Btn_zombie.transform);
        HOTween.Kill(level02Btn_zombie.transform);
        HOTween.Kill(level03Btn_zombie.transform);
        HOTween.Kill(level04Btn_zombie.transform);
    }

    protected void ShowLevelBtn_human_action()
    {
        // Scale is zeroed first so that every tween grows its icon from nothing.
        level01Btn_human.transform.localScale = Vector3.zero;
        level02Btn_human.transform.localScale = Vector3.zero;
        level03Btn_human.transform.localScale = Vector3.zero;
        level04Btn_human.transform.localScale = Vector3.zero;

        ScaleAction(level01Btn_human);
        ScaleAction(level02Btn_human);
        ScaleAction(level03Btn_human);
        ScaleAction(level04Btn_human);

    }

    protected void ShowLevelBtn_zombie_action()
    {
        level01Btn_zombie.transform.localScale = Vector3.zero;
        level02Btn_zombie.transform.localScale = Vector3.zero;
        level03Btn_zombie.transform.localScale = Vector3.zero;
        level04Btn_zombie.transform.localScale = Vector3.zero;

        ScaleAction(level01Btn_zombie);
        ScaleAction(level02Btn_zombie);
        ScaleAction(level03Btn_zombie);
        ScaleAction(level04Btn_zombie);
    }
}
