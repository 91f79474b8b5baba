/// <summary>
/// DaZhaoData.cs
/// 
/// 大招属性数据（单例类）
/// </summary>
public class DaZhaoData
{
    /// <summary>
    /// 大招类型枚举
    /// </summary>
    public enum DaZhaoType
    {
        /// <summary>
        /// 魂合步兵
        /// </summary>
        HunHeBuDui,
        /// <summary>
        /// 焦肉机
        /// </summary>
        JiaoRouJi,
        /// <summary>
        /// 机枪人
        /// </summary>
        JiQiRen,
        /// <summary>
        /// 火箭人
        /// </summary>
        JiQiRen_orc,
        /// <summary>
        /// 反战坦克
        /// </summary>
        FeiJi,
        /// <summary>
        /// 普萨·塞莉亚·阿莱姆
        /// </summary>
        Psz
    }

    /// <summary>
    /// The constructor is private so the only instance is the one Single builds. Single is also the
    /// only place where daZhaoDataList is allocated and filled.
    /// </summary>
    private DaZhaoData() { }

    /// <summary>
    /// 单例类对象
    /// </summary>
    public static DaZhaoData single = null;
    /// <summary>
    /// On the first read, Single creates the instance, allocates the list and parses the XML; every
    /// later read returns that same object. If ReadXML throws, single has already been assigned, so
    /// later reads get an instance whose list holds only the rows parsed before the exception.
    /// </summary>
    public static DaZhaoData Single
    {
        get
        {
            if (single == null)
            {
                single = new DaZhaoData();
                // The list has to exist before ReadXML runs, because ReadXML appends every parsed
                // row to single.daZhaoDataList.
                single.daZhaoDataList = new System.Collections.Generic.List<DaZhaoData_Config>();
                //初始化所有大招的属性信息
                single.ReadXML();
            }
            return single;
        }
    }

    /// <summary>
    /// 根据大招类型枚举获得该种大招的生命值
    /// 
    /// 使用方法：
    /// 
    ///         int hhh = daZhaoData.Single.MaxHP(DaZhaoData.DaZhaoType.HunHeBuDui);
    /// </summary>
    /// <param name="type">大招类型</param>
    /// <returns>生命值</returns>
    public int MaxHP(DaZhaoType type)
    {
        // Each accessor repeats the full lookup: DaZhaoData4Type turns the enum into an XML name,
        // then the list is scanned linearly. If no row carries that name, the lookup yields null
        // and reading the property throws NullReferenceException.
        return single.DaZhaoData4Type(type).MaxHP;
    }
    /// <summary>
    /// 根据大招类型枚举获得该种大招的走路速度
    /// 
    /// 使用方法：
    /// 
    ///         float hhh = daZhaoData.Single.MoveSpeed(DaZhaoData.DaZhaoType.HunHeBuDui);
    /// </summary>
    /// <param name="type">大招类型</param>
    /// <returns>移动速度</returns>
    public float MoveSpeed(DaZhaoType type)
    {
        return single.DaZhaoData4Type(type).MoveSpeed;
    }
	
	/// <summary>
    /// 动画名字
    /// 
    /// 具体内容要看SpirtAnimation里的动画名字，在这里输入
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string AnimationName_walk(DaZhaoType type)
    {
        // The stored string is returned unchanged; nothing here checks that an animation clip with
        // that name exists.
        return single.DaZhaoData4Type(type).AnimationName_walk;
    }
    /// <summary>
    /// 动画名字
    /// 
    /// 具体内容要看SpirtAnimation里的动画名字，在这里输入
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string AnimationName_die(DaZhaoType type)
    {
        return single.DaZhaoData4Type(type).AnimationName_die;
    }
    /// <summary>
    /// 动画名字
    /// 
    /// 具体内容要看SpirtAnimation里的动画名字，在这里输入
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string AnimationName_attack(DaZhaoType type)
    {
        return single.DaZhaoData4Type(type).AnimationName_attack;
    }

    /// <summary>
    /// 根据大招类型枚举获得该种大招的攻击力
    /// 
    /// 使用方法：
    /// 
    ///         float hhh = daZhaoData.Single.AttackPower(DaZhaoData.DaZhaoType.HunHeBuDui);
    /// </summary>
    /// <param name="type">大招类型</param>
    /// <returns>攻击力</returns>
    public int AttackPower(DaZhaoType type)
    {
        return single.DaZhaoData4Type(type).AttatckPower;
    }
    /// <summary>
    /// 根据大招类型枚举获得该种大招的攻击范围
    /// 
    /// 使用方法：
    /// 
    ///         float hhh = daZhaoData.Single.AttackRange(DaZhaoData.DaZhaoType.HunHeBuDui);
    /// </summary>
    /// <param name="type">大招类型</param>
    /// <returns>攻击范围</returns>
    public float AttackRange(DaZhaoType type)
    {
        return single.DaZhaoData4Type(type).AttackRange;
    }

    /// <summary>
    /// 读取XML文件，读取所有大招英雄的属性配置信息
    /// 
    /// 把把XML文件转换成单例类内的数据结构
    /// </summary>
    private void ReadXML()
    {
        // A new parser is built on every call; ReadXML itself runs once, from the first Single
        // access.
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(XMLData_text());

        // This counts the table elements under the first ROOT element. Each row is then addressed
        // again from the root by its index i, and the name after @ picks the value read for that
        // row.
        XMLNodeList nodeList = node.GetNodeList("ROOT>0>table");
        int count = nodeList.Count;
        for (int i = 0; i < count; i++)
        {
            string daZhaoName = node.GetValue("ROOT>0>table>" + i + ">@daZhaoName");
            string maxHP = node.GetValue("ROOT>0>table>" + i + ">@maxHP");
            string moveSpeed = node.GetValue("ROOT>0>table>" + i + ">@moveSpeed");
 
            string animationName_walk = node.GetValue("ROOT>0>table>" + i + ">@animationName_walk");
            string animationName_die = node.GetValue("ROOT>0>table>" + i + ">@animationName_die");
            string animationName_attack = node.GetValue("ROOT>0>table>" + i + ">@animationName_attack");

            string attackPower = node.GetValue("ROOT>0>table>" + i + ">@attackPower");
            string attackRange = node.GetValue("ROOT>0>table>" + i + ">@attackRange");

            DaZhaoData_Config data = new DaZhaoData_Config();
            data.DaZhaoName = daZhaoName;
            // int.Parse throws on any value that is not a whole number, such as "120.5", and that
            // aborts the rest of the load.
            data.MaxHP = int.Parse(maxHP);
            // Floats are parsed with the invariant culture, so "1.5" reads as one and a half even
            // where the device locale uses a comma decimal separator.
            data.MoveSpeed = float.Parse(moveSpeed, System.Globalization.CultureInfo.InvariantCulture);

            data.AnimationName_walk = animationName_walk;
            data.AnimationName_die = animationName_die;
            data.AnimationName_attack = animationName_attack;

            data.AttatckPower = int.Parse(attackPower);
            data.AttackRange = float.Parse(attackRange, System.Globalization.CultureInfo.InvariantCulture);

            // Rows are appended in file order with no duplicate check. If two rows share a
            // daZhaoName, lookups return the first of them.
            single.daZhaoDataList.Add(data);
        }
    }
    /// <summary>
    /// 读取大招数据xml文本
    /// </summary>
    /// <returns></returns>
    private string XMLData_text()
    {
        // This loads the text asset named DaZhaoData from a Resources folder. Resources.Load
        // returns null when no such asset exists, and reading .text then throws.
        UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)UnityEngine.Resources.Load("DaZhaoData", typeof(UnityEngine.TextAsset));
        return textAsset.text;
    }

    private DaZhaoData_Config DaZhaoData4Type(DaZhaoType type)
    {
        DaZhaoData_Config result = null;
        // Each enum value maps to the exact daZhaoName string the XML must contain. Equals is
        // case-sensitive, so "JiQiRen_orc" would not match "jiQiRen_orc". A new enum value needs
        // its own case here, or result stays null.
        switch (type)
        {
            case DaZhaoType.HunHeBuDui:
                result = DaZhaoData4DaZhaoName("hunHeBuDui");
                break;
            case DaZhaoType.JiaoRouJi:
                result = DaZhaoData4DaZhaoName("jiaoRouJi");
                break;
            case DaZhaoType.JiQiRen:
                result = DaZhaoData4DaZhaoName("jiQiRen");
                break;
			case DaZhaoType.JiQiRen_orc:
                result = DaZhaoData4DaZhaoName("jiQiRen_orc");
                break;
            case DaZhaoType.FeiJi:
                result = DaZhaoData4DaZhaoName("feiJi");
                break;
            case DaZhaoType.Psz:
                result = DaZhaoData4DaZhaoName("psz");
                break;
        }
        return result;
    }

    /// <summary>
    /// This is a linear, case-sensitive search that returns the first row whose name matches, or
    /// null when none does.
    /// </summary>
    private DaZhaoData_Config DaZhaoData4DaZhaoName(string name)
    {
        foreach (DaZhaoData_Config data in daZhaoDataList)
        {
            if (data.DaZhaoName.Equals(name))
            {
                return data;
            }
        }
        return null;
    }

	/// <summary>
	/// 大招属性的信息配置类
	/// </summary>
    private class DaZhaoData_Config
    {
        /// <summary>
        /// 大招名字
        /// </summary>
        public string DaZhaoName { set; get; }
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
    }

    /// <summary>
    /// 存放所有大招英雄属性信息配置类的泛型列表
    /// </summary>
    private System.Collections.Generic.List<DaZhaoData_Config> daZhaoDataList;
}
