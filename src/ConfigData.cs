using UnityEngine;

/// <summary>
/// 这是一个工具类
/// 
/// 里面定义了一些平时常用的值以便进行统一调用
/// 
/// 一般都是const类型属性 不可修改。
/// 
/// 
/// 
/// 
/// 
/// 平时修改游戏平衡都修改此类
/// </summary>
public class ConfigData
{
    /// <summary>
    /// 初始人口
    /// </summary>
    public const int initialPopulationNum = 5;
    /// <summary>
    /// 初始金钱
    /// </summary>
    public const int initialGoldNum = 500;
    /// <summary>
    /// 初始XP值
    /// </summary>
    public const int initialXPNum = 0;
	/// <summary>
    /// 玩家每增加一次最大人口所花的金钱
    /// </summary>
    public const int addGoldValue = 50;
    
    
    /// <summary>
    /// 人类老家基础生命值
    /// </summary>
    public const float initialHumanBlood = 2500;
    /// <summary>
    /// 地砖移动的敏感度——-越小敏感度越高，有值限制0-1
    /// </summary>
    public const float tileSensitivity = 0.15f;
    /// <summary>
    /// 银行最大数量
    /// </summary>
    public const int bankMaxNum_building = 4;
    /// <summary>
    /// 农场的最大数量
    /// </summary>
    public const int nongChangMaxNum_building = 12;
    /// <summary>
    /// 警察局的最大数量
    /// </summary>
    public const int policMaxNum_building = 1;
    /// <summary>
    /// 军营的最大数量
    /// </summary>
    public const int junYingMaxNum_building = 1;
    /// <summary>
    /// 人类炸弹塔的最大数量
    /// </summary>
    public const int rengZhaDanMaxNum_building = 1;
    /// <summary>
    /// 教堂最大数量
    /// </summary>
    public const int jiaoTangMaxNum_building = 1;
	/// <summary>
    /// 僵尸跳动概率——0-1
    /// </summary>
    public const float zombieJumpProbability = 0.9f;
    /// <summary>
    /// 僵尸跳动间隔时间
    /// </summary>
    public const float zombieJumpIntervalTime = 1f;
    /// <summary>
    /// 每场战斗最大维修次数
    /// </summary>
    public const int maxXiuLiNum = 3;
    /// <summary>
    /// 每次维修回复基地的血量
    /// </summary>
    public const float addHomeBlood4XiuLi = 100;
    /// <summary>
    /// 首次游戏的关键字
    /// </summary>
    public const string FirstGame = "FirstGame";



    /// <summary>
    /// 各兵种的价格
    /// </summary>
    public static int[] buDuiPrice = { 50, 200, 900, 350, 1500 }; 
    /// <summary>
    /// 视野里各建筑的价格
    /// </summary>
    public static int[] buildingPrice = { 500, 250, 1000, 1500, 1200, 1500 };
    /// <summary>
    /// 各个大招所需经验
    /// </summary>
    public static int[] daZhao_XP = { 2000, 3500, 7000, 10000 };
    /// <summary>
    /// 各建筑的增加金钱的速度
    /// </summary>
    public static float[] jiaSu = { 0.5f, 1, 1.2f, 1.5f };
    /// <summary>
    /// 各乡镇的加钱的速度
    /// </summary>
    public static float[] addGoldSpeed = { 3.5f, 3, 2.5f, 2, 1.5f };
    /// <summary>
    /// 两种老家的生命值
    /// </summary>
    public static float[] homeBlood = { 5000, 7000, 9000, 10000, 5000, 7000, 9000, 10000 };
    /// <summary>
    /// 人类单位的调整位置
    /// </summary>
    public static float[] adjustHumanPosition = { -0.2f, -0.15f, -0.1f, -0.05f, 0, 0.05f, 0.1f, 0.15f, 0.2f };
    /// <summary>
    /// 生产人类单位的CD
    /// </summary>
    public static float[] productHumanCD = { 1, 2, 5, 2, 3 };
    /// <summary>
    /// 各地图僵尸的调整位置
    /// </summary>
    public static float[] adjustZombiePosition = { -0.2f, -0.15f, -0.1f, -0.05f, 0, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f, 0.4f };
    /// <summary>
    /// 人类地图刷新的方式
    /// </summary>
    public static float[] adjustHumanPosition_spanwer = { -0.20f, -0.1f, 0, 0.1f, 0.20f };
    /// <summary>
    /// 僵尸生成CD
    /// </summary>
    public static float[] productZombieCD = { 3f, 2f, 5f, 10, 7, 10 };
    /// <summary>
    /// 解除轻松度的积分
    /// </summary>
    public static int[] deblockingLevelScore = { 0, 3000, 5000, 9000 };

    /// <summary>
    /// 人类关卡分数关键字
    /// </summary>
    public static string[] levelScore_human = { "level01Score_human", "level02Score_human", "level03Score_human", "level04Score_human" };
    /// <summary>
    /// 人类关卡是否解锁的关键字
    /// </summary>
    public static string[] levelIsDeblocking_human = { "level01IsDeblocking_human", "level02IsDeblocking_human", "level03IsDeblocking_human", "level04IsDeblocking_human" };
    /// <summary>
    /// 僵尸关卡分数关键字
    /// </summary>
    public static string[] levelScore_zombie = { "level01Score_zombie", "level02Score_zombie", "level03Score_zombie", "level04Score_zombie" };
    /// <summary>
    /// 僵尸关卡是否解锁的关键字
    /// </summary>
    public static string[] levelIsDeblocking_zombie = { "level01IsDeblocking_zombie", "level02IsDeblocking_zombie", "level03IsDeblocking_zombie", "level04IsDeblocking_zombie" };
	/// <summary>
    /// 生产各兵种所需人口
    /// </summary>
    public static int[] productHumanExpendPopulationNum = { 1, 2, 5, 3, 4 };
    /// <summary>
    /// 八个关卡三星分数
    /// </summary>
    public static int[] goalScore = { 3000, 5000, 9000, 12000, 3000, 5000, 9000, 12000};
    /// <summary>
    /// 八个关卡三星关卡时间
    /// </summary>
    public static int[] goalConsumeTime = { 600, 550, 500, 450, 600, 550, 500, 450};

    /// <summary>
    /// One price per entry, so the only valid indices are 0 to 2, and reading index 3 or more
    /// throws IndexOutOfRangeException. Every entry is currently 1000. Unlike the const values
    /// above, this is a public static array. Any code can overwrite an element or replace the whole
    /// array while the game runs, and every later reader sees the new value. Adding an entry here
    /// only raises the valid range; callers that index it must agree on what each position means.
    /// </summary>
    public static int[] BuyThingPrice = { 1000, 1000, 1000 };
 
}
