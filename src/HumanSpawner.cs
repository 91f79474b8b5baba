/*
 * Spawns human characters on a timer from a level-specific XML table. Start loads the table into
 * spawnDataList through ReadXML and XMLData_text and arms the first delay. Update then calls
 * SpawnerHuman every frame, which counts down the current entry's wait time, spawns it through
 * Spawner and moves to the next entry. The index, the countdown and the entry count are state
 * shared by Start and SpawnerHuman, and Unity runs Start before the first Update. Once every entry
 * has spawned, the schedule restarts at the fourth entry and loops from there for as long as the
 * component runs.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 加载人类武器生成器.
/// </summary>
public class HumanSpawner : MonoBehaviour
{

    /// <summary>
    /// Spawn schedule in XML row order; humanInddex walks through it and no entries are ever
    /// removed.
    /// </summary>
    List<SpawnData> spawnDataList;

    // 等待时间
    float waitTime;

    /// <summary>
    /// Index of the entry whose countdown is running; it equals humanCount right after the last
    /// spawn, which SpawnerHuman treats as the signal to wrap.
    /// </summary>
    int humanInddex;

    /// <summary>
    /// Cached entry count, set in Start after the table is loaded and zero before that.
    /// </summary>
    int humanCount;

    /// <summary>
    /// Spawner matches names to prefabs by fixed position: 0 bingRen, 1 boShi, 2 boy, 3 gongRen01,
    /// 4 gongRen02, 5 jiuGui, 6 muShi, 7 police, 8 yuanGong01, 9 yuanGong02, 10 tank. The inspector
    /// array therefore needs eleven entries in that order.
    /// </summary>
    public GameObject[] humanPrefabs;

    /// <summary>
    /// One XML row: the name chooses the prefab in Spawner, and WaitTime is the delay in seconds
    /// before this row spawns, counted from the previous spawn.
    /// </summary>
    class SpawnData
    {
        public int Wave { get; set; }
        public string HumanName{get; set; }
        public float WaitTime { get; set; }
    }

    /// <summary>
    /// Creates the list in Awake so that it exists before Start fills it.
    /// </summary>
    void Awake()
    {
        spawnDataList = new List<SpawnData>();

        waitTime = 0;

        humanInddex = 0;

        humanCount = 0;
    }

    void Start()
    {
        // The table must load first, because the next line reads entry 0; an empty table throws
        // there.
        ReadXML();

        SpawnData sd = spawnDataList[humanInddex];
        // Arms the countdown for the first entry, so its delay runs from scene start.
        this.waitTime = sd.WaitTime;
        humanCount = spawnDataList.Count;

    }

    void Update()
    {
        // One countdown step per rendered frame, so timing follows Time.deltaTime.
        SpawnerHuman();
    }
    /// <summary>
    /// 物理引擎更新
    /// </summary>
    void FixedUpdate()
    {
    }


    /// <summary>
    /// Parses the level's XML text and appends one SpawnData per table element, in document order.
    /// </summary>
    void ReadXML()
    {
        XMLParser parser = new XMLParser();

        XMLNode node = parser.Parse(XMLData_text());

        // The node list is used only for its count; the values are fetched below by index path
        // from the root node.
        XMLNodeList nodes = node.GetNodeList("ROOT>0>table");

        int count = nodes.Count;
        for (int i = 0; i < count; ++i)
        {
            // The path addresses attribute wave on the i-th table element under the first ROOT
            // node.
            string wave = node.GetValue("ROOT>0>table>" + i + ">@wave");
            string humanName = node.GetValue("ROOT>0>table>" + i + ">@humanName");
            string wait = node.GetValue("ROOT>0>table>" + i + ">@wait");

            SpawnData data = new SpawnData();

            // int.Parse uses the current culture and throws on a missing or non-numeric attribute,
            // which stops loading at that row.
            data.Wave = int.Parse(wave);
            data.HumanName = humanName;
            // Invariant culture keeps a value such as 1.5 readable on devices whose locale writes
            // decimals with a comma.
            data.WaitTime = float.Parse(wait, System.Globalization.CultureInfo.InvariantCulture);

            spawnDataList.Add(data);
        }
    }

    /// <summary>
    /// 生成人类
    /// </summary>
    void SpawnerHuman()
    {
        // Wrap check, true once the index has moved past the last entry. It resets to entry 3, the
        // fourth row, and rearms that row's delay. With 6 entries the order runs 0 to 5, then 3,
        // 4, 5, 3, 4, 5 and so on, so the table needs at least four rows.
        if (humanInddex > humanCount - 1)
        {
            // 如果已经超过或达到list总数,那么清,第4个生成
            humanInddex = 3;
            waitTime = spawnDataList[humanInddex].WaitTime;
        }
        // Countdown in seconds. A long frame can push it below zero, and that surplus is dropped
        // when the next delay is loaded.
        waitTime -= Time.deltaTime;
        // At most one spawn per frame, even if several short delays have already elapsed.
        if (waitTime <= 0)
        {
            // 可以生成人物
            Spawner(spawnDataList[humanInddex].HumanName);

            // 下一个数据
            humanInddex++;

            // 取list中下一等待时间,并填充等待时间
            if (humanInddex < humanCount)
            {
                // After the last entry spawns, no delay is loaded here; the wrap check at the top
                // of the next frame loads entry 3's delay instead.
                SpawnData sd = spawnDataList[humanInddex];
                waitTime = sd.WaitTime;
            }
        }
    }

    /// <summary>
    /// 根据类型构建人类
    /// </summary>
    /// <param name="humanName">Human name.</param>
    void Spawner(string humanName)
    {

        // sindex picks both a vertical offset from ConfigData.adjustHumanPosition_spanwer and the
        // sprite's sorting order, so the two stay paired.
        int sindex = 0;//spine的动后显示层索引 排布顺序为同一个z轴数

        // 兵人
        if (humanName.Equals("bingRen"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            // Integer Random.Range excludes its upper bound, so sindex is 0 to 3 and the offset
            // array needs four entries. This name moves up by the offset and gets sorting order 13
            // minus sindex, which is 10 to 13; boShi, boy and gongRen01 work the same way.
            GameObject bingren = Instantiate(humanPrefabs[0], transform.position + Vector3.up * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = bingren.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;


        }

        // 博士
        else if (humanName.Equals("boShi"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject boshi = Instantiate(humanPrefabs[1], transform.position + Vector3.up * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = boshi.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 小男孩
        else if (humanName.Equals("boy"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject boy = Instantiate(humanPrefabs[2], transform.position + Vector3.up * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = boy.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 工人1
        else if (humanName.Equals("gongRen01"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject gongren01 = Instantiate(humanPrefabs[3], transform.position + Vector3.up * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = gongren01.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 工人2
        else if (humanName.Equals("gongRen02"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            // From gongRen02 on, the offset is applied downward and the sorting order equals
            // sindex, 0 to 3, which is lower than the 10 to 13 of the upward group.
            GameObject gongren02 = Instantiate(humanPrefabs[4], transform.position + Vector3.down * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = gongren02.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 酒鬼
        else if (humanName.Equals("jiuGui"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject jiugui = Instantiate(humanPrefabs[5], transform.position + Vector3.down * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = jiugui.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 牧师
        else if (humanName.Equals("muShi"))
        {
            // muShi is the only name that plays an appearance sound before spawning.
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.MuShiAppear);

            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            // muShi is shifted right instead of vertically, by the offset plus one unit. With an
            // offset of 0.5, for example, it lands 1.5 units right of the spawner.
            GameObject muShi = Instantiate(humanPrefabs[6], transform.position + Vector3.right * ConfigData.adjustHumanPosition_spanwer[sindex] + Vector3.right * 1, Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = muShi.GetComponent<tk2dSpriteAnimator>();
            // Fixed order 4, whatever the random index is.
            anim.Sprite.SortingOrder = 4;
        }
        // 警察叔叔
        else if (humanName.Equals("police"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject police = Instantiate(humanPrefabs[7], transform.position + Vector3.down * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = police.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 员工1
        else if (humanName.Equals("yuanGong01"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject yuangong01 = Instantiate(humanPrefabs[8], transform.position + Vector3.down * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = yuangong01.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 员工2
        else if (humanName.Equals("yuanGong02"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            GameObject yuangong02 = Instantiate(humanPrefabs[9], transform.position + Vector3.down * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = yuangong02.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 坦克怪
        else if (humanName.Equals("tank"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(0, 4);
            // This is the last case. A schedule name that matches no branch, including one that
            // differs only in letter case, falls through and spawns nothing.
            GameObject tank = Instantiate(humanPrefabs[10], transform.position + Vector3.down * ConfigData.adjustHumanPosition_spanwer[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = tank.GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        
    }




    /// <summary>
    /// Returns the raw XML for the current level. Only levels 5 to 8 select an asset, and all four
    /// load the same Level5 resource; any other level leaves file null, so the return line throws.
    /// </summary>
    string XMLData_text()
    {
        /* 需求：根据选择的关卡，来载入对应人类武器xml文档
         * */
        TextAsset file = null;

        switch (GameManager.Single.CurLevel)
        {
            case 5:
                file = Resources.Load("Level5", typeof(TextAsset)) as TextAsset;
                break;
            case 6:
                file = Resources.Load("Level5", typeof(TextAsset)) as TextAsset;
                break;
            case 7:
                file = Resources.Load("Level5", typeof(TextAsset)) as TextAsset;
                break;
            case 8:
                file = Resources.Load("Level5", typeof(TextAsset)) as TextAsset;
                break;
        }

        return file.text;
    }



}
