/*
 * Holds the game's shared state in one lazily created instance: gold, population, XP, castle
 * blood, building counts, sound switches, and per-slot flags and button positions kept in lists.
 * The Single getter creates the instance and fills the two lists that last the whole run. InitData
 * then resets the per-round values from ConfigData. It must run after CurLevel is set, because it
 * indexes the level's blood table with it. The remaining methods write debug output and load
 * scenes by name through SMGameEnvironment's scene manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

//管理器
public class GameManager
{
    /// <summary>
    /// InitData rebuilds this list with five false entries each round.
    /// </summary>
    public List<bool> MadeManTileIsShow; //判断小人说话的tile是否显示的标识
    /// <summary>
    /// InitData rebuilds this list with six false entries each round.
    /// </summary>
    public List<bool> BuildingsTileIsShow;//判断建筑说话的tile是否显示的标识
    /// <summary>
    /// Single creates this list with four zeros on first access, and InitData does not reset it, so
    /// its values carry over between rounds.
    /// </summary>
    public List<int> daZhaoInfoTileTime; //四个大招面板出现的时间
    /// <summary>
    /// Single creates eight flags once, with only index 0 starting true, and InitData leaves them
    /// alone. Suo reads and sets them by level index 0–7, and the level select screen checks index
    /// 4.
    /// </summary>
    public List<bool> deblockingActionIsMaked;
    /// <summary>
    /// InitData resets this list to four false entries.
    /// </summary>
    public List<bool> daZhaoIsUsed;
    public bool touMingBaiIsShow;

    //是否显示debug信息
    private bool isDebug = true;
    /// <summary>
    /// Backing field for the instance that Single creates on first use.
    /// </summary>
    static private GameManager single = null;

    //单例模式
    private GameManager() { }

    //游戏环境类型
    public enum Pattern
    {
        None = 0,
        Resistance = 1, //保卫要塞模式
        Occupy = 2,     //占领模式
    }


    /// <summary>
    /// Stays None until something assigns it. The level select screen animates the human buttons
    /// for Resistance, the zombie buttons for Occupy, and neither for None.
    /// </summary>
    public Pattern CurPattern
    {
        get;
        set;
    }

    //当前金币数量
    public int CurGold
    {
        get;
        set;
    }

    //当前关卡
    public int CurLevel
    {
        get;
        set;
    }

    //当前小人的数量
    public int CurPopulationNum
    {
        get;
        set;
    }

    //当前最大的小人数量
    public int MaxPopulationNum
    {
        get;
        set;
    }

    //当前的XP数量
    public int CurXPNum
    {
        get;
        set;
    }

    //自动加币的速度
    public float AddGoldSpeed
    {
        get;
        set;
    }

    //银行的等级
    public int BankCurNum_building
    {
        get;
        set;
    }

    //农场的数量
    public int NongChangCurNum_building
    {
        get;
        set;
    }

    //警局等级
    public int PolicCurNum_building
    {
        get;
        set;
    }

    //军营等级
    public int JunYingCurNum_building
    {
        get;
        set;
    }

    //仁爱弹数量
    public int RengZhaDanCurNum_building
    {
        get;
        set;
    }

    //教堂数量
    public int JiaoTangCurNum_building
    {
        get;
        set;
    }

    //是否已经拥有炉帐
    public bool IsHaveLuZhang
    {
        get;
        set;
    }

    //当前城堡的血量
    public float CurHumanBlood
    {
        get;
        set;
    }

    //音乐是否开启
    public bool MusicIsTurnOn
    {
        get;
        set;
    }

    //声音开关
    public bool SoundIsTurnOn
    {
        get;
        set;
    }

    //判断军队按钮是否可用
    public List<bool> BuDuiBtnIsActive
    {
        get;
        set;
    }
    //小人按钮位置
    public List<Vector3> BuDuiBtnPosition
    {
        get;
        set;
    }

    //建筑按钮位置
    public List<Vector3> BuildingBtnPosition
    {
        get;
        set;
    }

    //大招按钮位置
    public List<Vector3> DaZhaoBtnPosition
    {
        get;
        set;
    }

    //大招按下的时间，用于修重
    public float ArrowBtnDownTime_daZhao
    {
        get;
        set;
    }

    public float ArrowBtnDownTime_LX
    {
        get;
        set;
    }

    public bool IsBuyXiuLiGong
    {
        get;
        set;
    }

    public bool IsBuyLuZhang
    {
        get;
        set;
    }

    public int ConsumeTime
    {
        get;
        set;
    }

    /// <summary>
    /// Cleared by InitData, and again by each level button just before it loads.
    /// </summary>
    public bool IsLose
    {
        get;
        set;
    }

    public bool IsShowLXTile
    {
        get;
        set;
    }

    public bool luZhangIsAppear
    {
        get;
        set;
    }

    /// <summary>
    /// Only the first access builds daZhaoInfoTileTime and deblockingActionIsMaked. The per-round
    /// lists such as BuDuiBtnIsActive and daZhaoIsUsed stay null until InitData runs, so reading
    /// them earlier fails.
    /// </summary>
    static public GameManager Single
    {
        get
        {
            if (single == null)
            {
                single = new GameManager();
                if (single.daZhaoInfoTileTime == null)
                {
                    single.daZhaoInfoTileTime = new List<int>();
                    for (int i = 0; i < 4; i++)
                    {
                        single.daZhaoInfoTileTime.Add(0);
                    }
                }

                if (single.deblockingActionIsMaked == null)
                {
                    single.deblockingActionIsMaked = new List<bool>();
                    for (int i = 0; i < 8; i++)
                    {
                        // Index 0 starts marked as done, so Suo never plays the unlock effect for
                        // the first level.
                        if (i == 0)
                        {
                            single.deblockingActionIsMaked.Add(true);
                        }
                        else
                        {
                            single.deblockingActionIsMaked.Add(false);
                        }
                        
                    }
                }
            }
            return single;
        }
    }

    /// <summary>
    /// Does nothing if Single has never been read. CurLevel must be at least 1, because the blood
    /// lookup uses CurLevel - 1; the default of 0 would index -1 and throw.
    /// </summary>
    public void InitData()
    {
        if (single != null)
        {
            single.luZhangIsAppear = false;
            single.IsLose = false;
            single.IsShowLXTile = false;
            single.touMingBaiIsShow = false;
            single.ConsumeTime = 0;
            single.CurGold = ConfigData.initialGoldNum;
            single.CurPopulationNum = 0;
            single.MaxPopulationNum = ConfigData.initialPopulationNum;
            single.CurXPNum = ConfigData.initialXPNum;
            // Castle blood starts at half the level's configured value. For example, at CurLevel 2
            // the lookup reads homeBlood[1]; if that entry is 800, CurHumanBlood becomes 400.
            single.CurHumanBlood = ConfigData.homeBlood[single.CurLevel - 1] / 2f;
            //初始化小人部队
            if (BuDuiBtnIsActive == null)
            {
                BuDuiBtnIsActive = new List<bool>();
            }
            else
            {
                // Clearing keeps the same list object, so every existing reference to it sees the
                // reset contents.
                BuDuiBtnIsActive.Clear();
            }

            // Five entries with only the first true, so only the first unit button starts usable
            // each round.
            for (int i = 0; i < 5; i++)
            {
                if (i == 0)
                {
                    single.BuDuiBtnIsActive.Add(true);
                }
                else
                {
                    single.BuDuiBtnIsActive.Add(false);
                }
                
            }

            if (MadeManTileIsShow == null)
            {
                MadeManTileIsShow = new List<bool>();
            }
            else
            {
                MadeManTileIsShow.Clear();
            }

            for (int j = 0; j < 5; j++)
            {
                MadeManTileIsShow.Add(false);
            }


            if (BuildingsTileIsShow == null)
            {
                BuildingsTileIsShow = new List<bool>();
            }
            else
            {
                BuildingsTileIsShow.Clear();
            }

            for (int k = 0; k < 6; k++)
            {
                BuildingsTileIsShow.Add(false);
            }

            //初始化建筑
            single.BankCurNum_building = 0;
            single.NongChangCurNum_building = 0;
            single.PolicCurNum_building = 0;
            single.JunYingCurNum_building = 0;
            single.RengZhaDanCurNum_building = 0;
            single.JiaoTangCurNum_building = 0;
            // The bank level was just set to 0, so this always takes the first entry of
            // addGoldSpeed.
            single.AddGoldSpeed = ConfigData.addGoldSpeed[BankCurNum_building];
            single.IsHaveLuZhang = false;

            // The three position lists are emptied here but not filled, so each round starts with
            // zero entries in them.
            if (single.BuDuiBtnPosition == null)
            {
                single.BuDuiBtnPosition = new List<Vector3>();
            }
            else
            {
                single.BuDuiBtnPosition.Clear();
            }

            if (single.BuildingBtnPosition == null)
            {
                single.BuildingBtnPosition = new List<Vector3>();
            }
            else
            {
                single.BuildingBtnPosition.Clear();
            }

            if (single.DaZhaoBtnPosition == null)
            {
                single.DaZhaoBtnPosition = new List<Vector3>();
            }
            else
            {
                single.DaZhaoBtnPosition.Clear();
            }


            if (single.daZhaoIsUsed == null)
            {
                single.daZhaoIsUsed = new List<bool>();
            }
            else
            {
                single.daZhaoIsUsed.Clear();
            }

            for (int i = 0; i < 4; i++)
            {
                daZhaoIsUsed.Add(false);
            }

        }
    }


    /// <summary>
    /// A message matching PressDownMoreGameBtn first calls moregamesplug.moregamesb. Writing to the
    /// Unity console happens only while isDebug is true.
    /// </summary>
    public void Log(object message)
    {
        if (message == "PressDownMoreGameBtn")
        {
            moregamesplug.moregamesb();
        }

        if (isDebug == true)
        {
            Debug.Log(message);
        }
    }

    public bool LevelIsDeblocking(int levelIndex)
    {
        return false;
    }

    public void GotoSelectRole()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SelectRole");
    }

    public void GotoMainMenu()
    {
        // Time.timeScale persists across scene loads, so it is put back to 1 here; a menu reached
        // from a paused state would otherwise stay frozen.
        Time.timeScale = 1;
        SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");
    }

    public void GotoGame()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("JieTou");
    }

    /// <summary>
    /// The level select buttons call this right after setting CurLevel.
    /// </summary>
    public void GotoLoading()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("Loading");
    }
}
