/// <summary>
/// HumanData.cs
/// 
/// 人物属性数据（单例类）
/// </summary>
public class HumanData
{
    /// <summary>
    /// 人物类型枚举
    /// </summary>
    public enum HumanType
    {
        /// <summary>
        /// 冰人
        /// </summary>
        BingRen,
        /// <summary>
        /// 博士
        /// </summary>
        BoShi,
        /// <summary>
        /// 男孩
        /// </summary>
        Boy,
        /// <summary>
        /// 工人男
        /// </summary>
        GongRen01,
        /// <summary>
        /// 工人女
        /// </summary>
        GongRen02,
        /// <summary>
        /// 九贵老人
        /// </summary>
        JiuGui,
        /// <summary>
        /// 木师——“海豚勇”冒牌货
        /// </summary>
        MuShi,
        /// <summary>
        /// 警察
        /// </summary>
        Police,
        /// <summary>
        /// 源工男
        /// </summary>
        YuanGong01,
        /// <summary>
        /// 源工女
        /// </summary>
        YuanGong02,
        /// <summary>
        /// Tank is looked up under the XML name "tank" in HumanData4Type. Any value added after it
        /// needs its own case there, or every accessor for it reads from null.
        /// </summary>
        Tank
    }

    /// <summary>
    /// The constructor is private, so instances come only from Single, which also creates
    /// humanDataList before parsing.
    /// </summary>
    private HumanData() { }

    /// <summary>
    /// 单例类对象
    /// </summary>
    private static HumanData single = null;
    /// <summary>
    /// The instance is created on first access and reused afterwards. Unlike DaZhaoData, the
    /// backing field is private, so code outside the class can neither replace nor clear the cached
    /// instance.
    /// </summary>
    public static HumanData Single
    {
        get
        {
            if (single == null)
            {
                single = new HumanData();
                // ReadXML appends to single.humanDataList, so the list must be allocated first;
                // swapping these two lines would throw NullReferenceException on the first Add.
                single.humanDataList = new System.Collections.Generic.List<HumanData_Config>();
                //初始化所有人物的属性信息
                single.ReadXML();
            }
            // If ReadXML threw during the first access, single is already non-null here. Every
            // later access then returns the partly loaded instance without parsing again.
            return single;
        }
    }

    /// <summary>
    /// 根据人物类型枚举获得该种人物的生命值
    /// 
    /// 使用方法：
    /// 
    ///         int hhh = HumanData.Single.MaxHP(HumanData.HumanType.BingRen);
    /// </summary>
    /// <param name="type">人物类型</param>
    /// <returns>生命值</returns>
    public int MaxHP(HumanType type)
    {
        // Every public accessor resolves the row again through HumanData4Type and
        // HumanData4HumanName. A type whose mapped name is missing from the XML makes the lookup
        // return null, and the property read then throws NullReferenceException.
        return single.HumanData4Type(type).MaxHP;
    }
    /// <summary>
    /// 根据人物类型枚举获得该种人物的走路速度
    /// 
    /// 使用方法：
    /// 
    ///         float hhh = HumanData.Single.MoveSpeed(HumanData.HumanType.BingRen);
    /// </summary>
    /// <param name="type">人物类型</param>
    /// <returns>移动速度</returns>
    public float MoveSpeed(HumanType type)
    {
        return single.HumanData4Type(type).MoveSpeed;
    }

    /// <summary>
    /// 动画名字
    /// 
    /// 具体内容要看SpirtAnimation里的动画名字，在这里输入
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string AnimationName_walk(HumanType type)
    {
        // The clip name comes straight from the animationName_walk attribute; it is neither
        // validated nor defaulted.
        return single.HumanData4Type(type).AnimationName_walk;
    }
    /// <summary>
    /// 动画名字
    /// 
    /// 具体内容要看SpirtAnimation里的动画名字，在这里输入
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string AnimationName_die(HumanType type)
    {
        return single.HumanData4Type(type).AnimationName_die;
    }
    /// <summary>
    /// 动画名字
    /// 
    /// 具体内容要看SpirtAnimation里的动画名字，在这里输入
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string AnimationName_attack(HumanType type)
    {
        return single.HumanData4Type(type).AnimationName_attack;
    }

    /// <summary>
    /// 根据人物类型枚举获得该种人物的攻击力
    /// 
    /// 使用方法：
    /// 
    ///         float hhh = HumanData.Single.AttackPower(HumanData.HumanType.JiuGui);
    /// </summary>
    /// <param name="type">人物类型</param>
    /// <returns>攻击力</returns>
    public int AttackPower(HumanType type)
    {
        return single.HumanData4Type(type).AttatckPower;
    }
    /// <summary>
    /// 根据人物类型枚举获得该种人物的攻击范围
    /// 
    /// 使用方法：
    /// 
    ///         float hhh = HumanData.Single.AttackRange(HumanData.HumanType.JiuGui);
    /// </summary>
    /// <param name="type">人物类型</param>
    /// <returns>攻击范围</returns>
    public float AttackRange(HumanType type)
    {
        return single.HumanData4Type(type).AttackRange;
    }
    /// <summary>
    /// 根据人物类型枚举获得该种人物的掉落XP值
    /// 
    /// 使用方法：
    /// 
    ///         int value = HumanData.Single.DropXPValue(HumanData.HumanType.JiuGui);
    /// </summary>
    /// <param name="type">人物类型</param>
    /// <returns>掉XP落值</returns>
    public int DropXPValue(HumanType type)
    {
        // This reads the XP value parsed from the dropXPValue attribute; like the other fields, it
        // is fixed after the first load.
        return single.HumanData4Type(type).DropXPValue;
    }
	
	
    /// <summary>
    /// 读取XML文件，读取所有人物英雄的属性配置信息
    /// 
    /// 把把XML文件转换成单例类内的数据结构
    /// </summary>
    private void ReadXML()
    {
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(XMLData_text());

        // The row count comes from the table elements under the first ROOT element. Each attribute
        // is then fetched by a full path built from the row index; for example, row 2's hit points
        // are read from "ROOT>0>table>2>@maxHP".
        XMLNodeList nodeList = node.GetNodeList("ROOT>0>table");
        int count = nodeList.Count;
        for (int i = 0; i < count; i++)
        {
            string humanName = node.GetValue("ROOT>0>table>" + i + ">@humanName");
            string maxHP = node.GetValue("ROOT>0>table>" + i + ">@maxHP");
            string moveSpeed = node.GetValue("ROOT>0>table>" + i + ">@moveSpeed");

            string animationName_walk = node.GetValue("ROOT>0>table>" + i + ">@animationName_walk");
            string animationName_die = node.GetValue("ROOT>0>table>" + i + ">@animationName_die");
            string animationName_attack = node.GetValue("ROOT>0>table>" + i + ">@animationName_attack");

            string attackPower = node.GetValue("ROOT>0>table>" + i + ">@attackPower");
            string attackRange = node.GetValue("ROOT>0>table>" + i + ">@attackRange");

            // Compared with the DaZhaoData rows, this is the one extra column, and it is parsed as
            // an integer below.
            string dropXPValue = node.GetValue("ROOT>0>table>" + i + ">@dropXPValue");

            HumanData_Config data = new HumanData_Config();
            data.HumanName = humanName;
            // The integer columns maxHP, attackPower and dropXPValue go through int.Parse, which
            // throws on decimals or non-numeric text and stops the rest of the rows from loading.
            data.MaxHP = int.Parse(maxHP);
            // InvariantCulture keeps the dot as the decimal separator whatever the device locale
            // is, so "0.8" never becomes eight.
            data.MoveSpeed = float.Parse(moveSpeed, System.Globalization.CultureInfo.InvariantCulture);

            data.AnimationName_walk = animationName_walk;
            data.AnimationName_die = animationName_die;
            data.AnimationName_attack = animationName_attack;

            data.AttatckPower = int.Parse(attackPower);
            data.AttackRange = float.Parse(attackRange, System.Globalization.CultureInfo.InvariantCulture);

            data.DropXPValue = int.Parse(dropXPValue);

            // Rows are stored in file order. A second row with the same humanName is kept but
            // never returned, because the lookup stops at the first match.
            single.humanDataList.Add(data);
        }
    }
    /// <summary>
    /// 读取人物数据xml文本
    /// </summary>
    /// <returns></returns>
    private string XMLData_text()
    {
        // This loads the HumanData text asset from a Resources folder. A missing asset makes
        // Resources.Load return null and the .text read throw.
        UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)UnityEngine.Resources.Load("HumanData", typeof(UnityEngine.TextAsset));
        return textAsset.text;
    }

    private HumanData_Config HumanData4Type(HumanType type)
    {
        HumanData_Config result = null;
        // Each HumanType maps to a lower-camel-case name that must equal a humanName attribute
        // exactly, since the comparison is case-sensitive. For example, GongRen02 looks for
        // "gongRen02".
        switch (type)
        {
            case HumanType.BingRen:
                result = HumanData4HumanName("bingRen");
                break;
            case HumanType.BoShi:
                result = HumanData4HumanName("boShi");
                break;
            case HumanType.Boy:
                result = HumanData4HumanName("boy");
                break;
            case HumanType.GongRen01:
                result = HumanData4HumanName("gongRen01");
                break;
            case HumanType.GongRen02:
                result = HumanData4HumanName("gongRen02");
                break;
            case HumanType.JiuGui:
                result = HumanData4HumanName("jiuGui");
                break;
            case HumanType.MuShi:
                result = HumanData4HumanName("muShi");
                break;
            case HumanType.Police:
                result = HumanData4HumanName("police");
                break;
            case HumanType.YuanGong01:
                result = HumanData4HumanName("yuanGong01");
                break;
            case HumanType.YuanGong02:
                result = HumanData4HumanName("yuanGong02");
                break;
			case HumanType.Tank:
                result = HumanData4HumanName("tank");
                break;
        }
        return result;
    }
    /// <summary>
    /// The search is a linear scan that returns the first matching row, or null when none matches.
    /// </summary>
    private HumanData_Config HumanData4HumanName(string name)
    {
        foreach (HumanData_Config data in humanDataList)
        {
            if (data.HumanName.Equals(name))
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// 人物属性的信息配置类
    /// </summary>
    private class HumanData_Config
    {
        /// <summary>
        /// 人物名字
        /// </summary>
        public string HumanName { set; get; }
        /// <summary>
        /// 生命值
        /// </summary>
        public int MaxHP { set; get; }
        /// <summary>
        /// 移动速度
        /// </summary>
        public float MoveSpeed { set; get; }
        /// <summary>
        /// 攻击动画名字
        /// </summary>
        public string AnimationName_attack { set; get; }
        /// <summary>
        /// 移动动画名字
        /// </summary>
        public string AnimationName_walk { set; get; }
        /// <summary>
        /// 死亡动画名字
        /// </summary>
        public string AnimationName_die { set; get; }

        /// <summary>
        /// 攻击力
        /// </summary>
        public int AttatckPower { set; get; }
        /// <summary>
        /// 攻击范围
        /// </summary>
        public float AttackRange { set; get; }

        /// <summary>
        /// This value is filled from the dropXPValue attribute and read through DropXPValue.
        /// </summary>
        public int DropXPValue { set; get; }
    }

    /// <summary>
    /// 存放所有人物英雄属性信息配置类的泛型列表
    /// </summary>
    private System.Collections.Generic.List<HumanData_Config> humanDataList;
}
