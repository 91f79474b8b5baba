using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class LevelData : MonoBehaviour {

    public uint levelIndex = 0;

    /// <summary>
    /// Null until assigned; reading Count or an index before then throws.
    /// </summary>
    public List<uint> addZombieNumList = null;

    public List<float> addZombieIntervalTimeList = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// 设置指定的关卡数据.
    /// </summary>
    /// <param name="levelIndex">Level index.</param>
    private void setLevelData(uint levelIndex)
    {

        // Indices outside 1 to 4, including the default 0, match no case.
        switch (levelIndex)
        {

            case 1:
                break;

            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
        }




    }


    /// <summary>
    /// 原来僵尸类型.
    /// </summary>
    private enum ZombieType
    {
        /// <summary>
        /// Later members count up from zero, so Zombie06 is 5.
        /// </summary>
        Zombie01 = 0,
        Zombie02,
        Zombie03,
        Zombie04,
        Zombie05,
        Zombie06
        
    }

	
}
