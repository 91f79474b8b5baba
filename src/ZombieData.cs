/*
 * Holds per-type zombie stats, loaded once from the ZombieData XML resource. The Single property
 * creates the one instance on first use, gives it an empty list and fills it through ReadXML.
 * Every stat accessor maps a ZombieType to its XML name through ZombieData4Type and finds that row
 * with ZombieData4ZombieName. Because the accessors go through Single, the data loads on first use
 * whichever method is called.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// 僵尸类：
///         局部变量：
///                 僵尸类型，用枚举表示
///                 单件
///                 放僵尸数据的集合
///         属性:
///                 人的外面只暴露属性
/// </summary>
public class ZombieData {

    /// <summary>
    /// Rows in XML order, filled once by ReadXML and searched linearly by name.
    /// </summary>
    List<ZombieData_Config> zombieDataList;

    /// <summary>
    /// ZombieData4Type maps each value to the lower-camel name used as zombieName in the XML;
    /// ZiBao, for example, maps to ziBao.
    /// </summary>
    public enum ZombieType
    {
        Boss01 = 0,
        Boss02,
        Boss03,
        Boss04,
        Dog,
        Hou,
        ZiBao,
        Zombie01
    }

    /// <summary>
    /// 僵尸类枚举对应僵尸数据结构类
    /// </summary>
    class ZombieData_Config
    {

        /// <summary>
        /// ZombieName is the lookup key; the other properties are the stats returned by the public
        /// accessors.
        /// </summary>
        public string ZombieName { get; set; }
        public int MaxHP { get; set; }
        public float MoveSpeed { get; set; }
        public string AnimationName_attack { get; set; }
        public string AnimationName_walk { get; set; }
        public string AnimationName_die { get; set; }
        public int AttatckPower { get; set; }
        public float AttackRange { get; set; }
        public int DropXPValue { get; set; }
    }

	private static ZombieData single = null;
	public static ZombieData Single {
		get {
			// single is assigned before ReadXML runs, so the Single calls inside ReadXML return
			// this same instance instead of creating and loading another.
			if (single == null) {
				single = new ZombieData();
				single.zombieDataList = new List<ZombieData_Config>();
				single.ReadXML ();
			}
			return single;
		}
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
    private ZombieData()
    {
    }

    /// <summary>
    /// 各种僵尸数据为:
    /// x的最大血量.
    /// x的运动速度.
    /// x的攻击动画名字字符串.
    /// x的行走动画名字字符串.
    /// x的死亡动画名字字符串.
    /// x的攻击力
    /// x的攻击范围
    /// x死后掉落你的xp数努
    /// </summary>
    /// <returns>
    /// .</returns>
    /// <param name="type">Type.</param>
    public int MaxHP(ZombieType type)
    {
		// Throws NullReferenceException when no row matches the type's name, because the lookup
		// then returns null. Every other accessor below behaves the same way.
		return ZombieData.Single.ZombieData4Type(type).MaxHP;
    }

    public float MoveSpeed(ZombieType type)
    {
		return ZombieData.Single.ZombieData4Type(type).MoveSpeed;
    }

    public string AnimationName_walk(ZombieType type)
    {
		return ZombieData.Single.ZombieData4Type(type).AnimationName_walk;
    }

    public string AnimationName_die(ZombieType type)
    {
		return ZombieData.Single.ZombieData4Type(type).AnimationName_die;
    }
    public string AnimationName_attack(ZombieType type)
    {
		return ZombieData.Single.ZombieData4Type(type).AnimationName_attack;
    }
    public int AttackPower(ZombieType type)
    {
		// The config property is spelled AttatckPower, while the XML attribute it comes from is
		// attackPower.
		return ZombieData.Single.ZombieData4Type(type).AttatckPower;
    }
    public float AttackRange(ZombieType type)
    {
		return ZombieData.Single.ZombieData4Type(type).AttackRange;
    }
    public int DropXPValue(ZombieType type)
    {
		return ZombieData.Single.ZombieData4Type(type).DropXPValue;
    }

    /// <summary>
    /// 载入XML数据
    /// </summary>
    void ReadXML()
    {
        // Rows are appended in document order; if two rows share a name, the lookup later returns
        // the first one.
        XMLParser parser = new XMLParser();

        XMLNode node = parser.Parse(XMLData_text());

        XMLNodeList nodes = node.GetNodeList("ROOT>0>table");
        int count = nodes.Count;
        for (int i = 0; i < count; ++i)
        {
            string zombieName = node.GetValue("ROOT>0>table>" + i + ">@zombieName");
            string maxHP = node.GetValue("ROOT>0>table>" + i + ">@maxHP");
            string moveSpeed = node.GetValue("ROOT>0>table>" + i + ">@moveSpeed");
            string animationName_walk = node.GetValue("ROOT>0>table>" + i + ">@animationName_walk");
            string animationName_die = node.GetValue("ROOT>0>table>" + i + ">@animationName_die");
            string animationName_attack = node.GetValue("ROOT>0>table>" + i + ">@animationName_attack");
            string attackPower = node.GetValue("ROOT>0>table>" + i + ">@attackPower");
            string attackRange = node.GetValue("ROOT>0>table>" + i + ">@attackRange");
            string dropXPValue = node.GetValue("ROOT>0>table>" + i + ">@dropXPValue");

            ZombieData_Config data = new ZombieData_Config();
            data.ZombieName=zombieName;
            data.MaxHP=int.Parse(maxHP);
            // Invariant culture lets a value such as 1.5 parse on comma-decimal locales. The int
            // fields use the current culture and throw on bad text, which stops the load partway
            // through.
            data.MoveSpeed=float.Parse(moveSpeed, System.Globalization.CultureInfo.InvariantCulture);
            data.AnimationName_walk=animationName_walk;
            data.AnimationName_die=animationName_die;
            data.AnimationName_attack=animationName_attack;
            data.AttatckPower=int.Parse(attackPower);
            data.AttackRange=float.Parse(attackRange, System.Globalization.CultureInfo.InvariantCulture);
            data.DropXPValue=int.Parse(dropXPValue);

			// Adds through Single, which at this point is the instance still being built.
			ZombieData.Single.zombieDataList.Add(data);
        }
    }


        string XMLData_text()
    {

        // Loads the ZombieData asset from a Resources folder. If the asset is missing, Load
        // returns null and the next line throws.
        TextAsset file = Resources.Load("ZombieData", typeof(TextAsset)) as TextAsset;

        return file.text;
    }



        /// <summary>
        /// Translates the enum value to its XML name; a value with no matching case returns null.
        /// </summary>
        ZombieData_Config ZombieData4Type(ZombieType type)
    {

        ZombieData_Config dataType = null;

        switch (type)
        {
            case ZombieType.Boss01:
                {

                    dataType = ZombieData4ZombieName("boss01");
                }
                break;
            case ZombieType.Boss02:
                {
                    dataType = ZombieData4ZombieName("boss02");
                }
                break;
            case ZombieType.Boss03:
                {
                    dataType = ZombieData4ZombieName("boss03");
                }
                break;
            case ZombieType.Boss04:
                {
                    dataType = ZombieData4ZombieName("boss04");
                }
                break;
            case ZombieType.Dog:
                {
                    dataType = ZombieData4ZombieName("dog");
                }
                break;
            case ZombieType.Hou:
                {
                    dataType = ZombieData4ZombieName("hou");
                }
                break;
            case ZombieType.ZiBao:
                {
                    dataType = ZombieData4ZombieName("ziBao");
                }
                break;
            case ZombieType.Zombie01:
                {
                    dataType = ZombieData4ZombieName("zombie01");
                }
                break;

        }

        return dataType;
    }

    /// <summary>
    /// Linear search with case-sensitive string equality; the first match wins, and the result is
    /// null if none matches.
    /// </summary>
    ZombieData_Config ZombieData4ZombieName(string name)
    {

        foreach(ZombieData_Config data in zombieDataList)
            {
                if(data.ZombieName.Equals(name))
            {
                    return data;
                }
            }

        return null;
    }



}
