/*
 * Spawns zombies on a timer from an XML schedule chosen by the current level. Start loads the
 * table into spawnDataList through ReadXML and XMLData_text and arms the first delay. Update then
 * runs SpawnZombie every frame, which counts the delay down, calls Spawner with the entry's name
 * and advances. After the last entry, the schedule replays from the fourth entry a limited number
 * of times, tracked by zombieIndexTemp, and after that repeats only the final entry.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 生成僵尸.
/// </summary>
public class ZomBieSpawner : MonoBehaviour
{

    /// <summary>
    /// Schedule rows in XML order; zombieInddex walks through them and none are removed.
    /// </summary>
    List<SpawnData> spawnDataList;

    // 等待时间
    float waitTime;

    /// <summary>
    /// Current row. It equals zombieCount right after the last row spawns, which triggers the wrap
    /// in SpawnZombie.
    /// </summary>
    int zombieInddex;

    int zombieCount;

    /// <summary>
    /// Slots by position: 0 to 3 are boss01 to boss04, 4 dog, 5 hou, 6 ziBao, 7 zombie01. Each
    /// prefab needs a child with the same name as its key, because Spawner searches for that child.
    /// </summary>
    public GameObject[] zombiePrefabs;

    /// <summary>
    /// One XML row. WaitTime is the number of seconds counted down from the previous spawn.
    /// </summary>
    class SpawnData
    {
        public int Wave { get; set; }
        public string ZombieName{get; set; }
        public float WaitTime { get; set; }
    }

    /// <summary>
    /// Wrap counter. It starts at 2 and grows by one on each wrap, and it decides when replays of
    /// the middle of the schedule stop.
    /// </summary>
    int zombieIndexTemp;
    void Awake()
    {
        zombieIndexTemp = 2;
        spawnDataList = new List<SpawnData>();

        waitTime = 0;

        zombieInddex = 0;

        zombieCount = 0;
    }

    void Start()
    {
        // Entry 0 is read right after loading, so an empty table throws here.
        ReadXML();

        SpawnData sd = spawnDataList[zombieInddex];
        this.waitTime = sd.WaitTime;
        zombieCount = spawnDataList.Count;

    }

    void Update()
    {
        SpawnZombie();
    }
    /// <summary>
    /// 物理引擎更新
    /// </summary>
    void FixedUpdate()
    {
    }


    void ReadXML()
    {
        XMLParser parser = new XMLParser();

        XMLNode node = parser.Parse(XMLData_text());

        XMLNodeList nodes = node.GetNodeList("ROOT>0>table");

        int count = nodes.Count;
        for (int i = 0; i < count; ++i)
        {
            string wave = node.GetValue("ROOT>0>table>" + i + ">@wave");
            // The path reads attribute zombiename, in all lower case, on the i-th table element
            // under the first ROOT node.
            string zombiename = node.GetValue("ROOT>0>table>" + i + ">@zombiename");
            string wait = node.GetValue("ROOT>0>table>" + i + ">@wait");

            SpawnData data = new SpawnData();

            data.Wave = int.Parse(wave);
            data.ZombieName = zombiename;
            // Invariant culture makes decimal points parse the same on any device locale.
            // int.Parse above uses the current culture and throws on a missing value.
            data.WaitTime = float.Parse(wait, System.Globalization.CultureInfo.InvariantCulture);

            spawnDataList.Add(data);
        }
    }

    /// <summary>
    /// 生成僵尸
    /// </summary>
    void SpawnZombie()
    {
        // Wrap logic, traced with 10 rows. Each wrap raises zombieIndexTemp, to 3 on the first.
        // While it stays below 9 (the count minus 1), the index resets to row 3, so rows 3 to 9
        // replay; that holds for six wraps. On the seventh wrap the counter reaches 9, the index
        // goes to row 9, and that row alone spawns on every later wrap. With four or fewer rows
        // the counter reaches the count minus 1 on the first wrap, so only the last row repeats.
        if (zombieInddex > zombieCount - 1)
        {
            // 如果已经超过或达到list总数,那么清空，第5个动画生成，为尸群，尸群数设置在prefab中
            zombieIndexTemp++;
            if (zombieIndexTemp >= zombieCount - 1)
            {
                zombieInddex = zombieCount - 1;
            }
            else
            {
                zombieInddex = zombieIndexTemp;
                zombieInddex = 3;
            } 
            // Rearms the countdown with the chosen row's own delay.
            waitTime = spawnDataList[zombieInddex].WaitTime;
            
        }
        // Counts down in seconds from Time.deltaTime; at most one zombie spawns per frame.
        waitTime -= Time.deltaTime;
        if (waitTime <= 0)
        {
            // 可以生成僵尸
            Spawner(spawnDataList[zombieInddex].ZombieName);

            // 下一个数据
            zombieInddex++;

            // 取list中下一等待时间,并填充等待时间
            if (zombieInddex < zombieCount)
            {
                // No delay is loaded for the row past the end; the wrap at the top of the next
                // frame supplies it.
                SpawnData sd = spawnDataList[zombieInddex];
                waitTime = sd.WaitTime;
            }
        }
    }

    /// <summary>
    /// 根据类型构建僵尸
    /// </summary>
    /// <param name="zombieName">Zombie name.</param>
    void Spawner(string zombieName)
    {

        // sindex drives both the lookup into ConfigData.adjustZombiePosition and the sorting
        // order. Integer Random.Range excludes its upper bound, so the ranges below reach at most
        // 11, and the offset array needs twelve entries.
        int sindex = 0;//spine的动后显示层索引 排布顺序为同一个z轴数

        // 僵尸boss01
        if (zombieName.Equals("boss01"))
        {
            // Each boss plays the boss sound, takes sindex 8 or 9, moves up by that offset and
            // gets sorting order 13 minus sindex, which is 5 or 4.
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
            // 随机数
            sindex = UnityEngine.Random.Range(8, 10);
            GameObject boss01 = Instantiate(zombiePrefabs[0], transform.position + Vector3.up * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            // FindChild looks for a direct child with this exact name. If the prefab lacks it, the
            // lookup yields null and the GetComponent call throws.
            tk2dSpriteAnimator anim = boss01.gameObject.transform.FindChild("boss01").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 僵尸boss02
        else if (zombieName.Equals("boss02"))
        {
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
            // 随机数
            sindex = UnityEngine.Random.Range(8, 10);
            GameObject boss02 = Instantiate(zombiePrefabs[1], transform.position + Vector3.up * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = boss02.gameObject.transform.FindChild("boss02").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 僵尸boss03
        else if (zombieName.Equals("boss03"))
        {
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
            // 随机数
            sindex = UnityEngine.Random.Range(8, 10);
            GameObject boss03 = Instantiate(zombiePrefabs[2], transform.position + Vector3.up * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = boss03.gameObject.transform.FindChild("boss03").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 僵尸boss04
        else if (zombieName.Equals("boss04"))
        {
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
            // 随机数
            sindex = UnityEngine.Random.Range(8, 10);
            GameObject boss04 = Instantiate(zombiePrefabs[3], transform.position + Vector3.up * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = boss04.gameObject.transform.FindChild("boss04").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 13 - sindex;
        }
        // 狗
        else if (zombieName.Equals("dog"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(4, 12);
            // dog takes sindex 4 to 11 and moves down, and its sorting order equals sindex. A dog
            // can therefore sort in front of or behind a boss.
            GameObject dog = Instantiate(zombiePrefabs[4], transform.position + Vector3.down * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = dog.gameObject.transform.FindChild("dog").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 猴
        else if (zombieName.Equals("hou"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(2, 10);
            // hou and zombie01 take sindex 2 to 9, move down by the offset and get a sorting order
            // equal to sindex.
            GameObject hou = Instantiate(zombiePrefabs[5], transform.position + Vector3.down * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = hou.gameObject.transform.FindChild("hou").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        // 自爆
        else if (zombieName.Equals("ziBao"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(4, 6);
            // ziBao moves right by the offset plus one unit instead of vertically. It takes sindex
            // 4 or 5 and always sorts at 4.
            GameObject ziBao = Instantiate(zombiePrefabs[6], transform.position + Vector3.right * ConfigData.adjustZombiePosition[sindex] + Vector3.right * 1, Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = ziBao.gameObject.transform.FindChild("ziBao").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = 4;
        }
        // 僵尸zombie01
        else if (zombieName.Equals("zombie01"))
        {
            // 随机数
            sindex = UnityEngine.Random.Range(2, 10);
            GameObject zombie01 = Instantiate(zombiePrefabs[7], transform.position + Vector3.down * ConfigData.adjustZombiePosition[sindex], Quaternion.identity) as GameObject;

            tk2dSpriteAnimator anim = zombie01.gameObject.transform.FindChild("zombie01").GetComponent<tk2dSpriteAnimator>();
            anim.Sprite.SortingOrder = sindex;
        }
        
    }

    /// <summary>
    /// Returns a random offset per zombie name: bosses 0.2 to 0.3 up, dog 0 to 0.4 down, and hou
    /// and zombie01 -0.1 to 0.3 down, which allows up to 0.1 up. ziBao gets 0 to 1 to the right.
    /// Float Random.Range includes both ends, and any unknown name gets the zero vector.
    /// </summary>
    Vector3 AdjustZombiePosition(string zombieName)
    {
        Vector3 vec = new Vector3(0, 0f, 0);

        // 僵尸boss01
        if (zombieName.Equals("boss01"))
        {
            vec = Vector3.up * UnityEngine.Random.Range(0.2f, 0.3f);
              
        }
        // 僵尸boss02
        else if (zombieName.Equals("boss02"))
        {
            vec = Vector3.up * UnityEngine.Random.Range(0.2f, 0.3f);
        }
        // 僵尸boss03
        else if (zombieName.Equals("boss03"))
        {
            vec = Vector3.up * UnityEngine.Random.Range(0.2f, 0.3f);
        }
        // 僵尸boss04
        else if (zombieName.Equals("boss04"))
        {
            vec = Vector3.up * UnityEngine.Random.Range(0.2f, 0.3f);
        }
        // 狗
        else if (zombieName.Equals("dog"))
        {
            vec = Vector3.down * UnityEngine.Random.Range(0f, 0.4f);
        }
        // 猴
        else if (zombieName.Equals("hou"))
        {
            vec = Vector3.down * UnityEngine.Random.Range(-0.1f, 0.3f);
        }
        // 自爆
        else if (zombieName.Equals("ziBao"))
        {
            vec = Vector3.right * UnityEngine.Random.Range(0f, 1f);
        }
        // 僵尸zombie01
        else if (zombieName.Equals("zombie01"))
        {
            vec = Vector3.down * UnityEngine.Random.Range(-0.1f, 0.3f);
        }
        return vec;
    }
    /// <summary>
    /// 需求：根据选择的关卡，来载入对应僵尸xml文档
    /// </summary>
    /// <returns>The data text.</returns>
    string XMLData_text()
    {

        TextAsset file = null;

        // Levels 1 to 4 all load the Level1 resource. Any other level leaves file null, and the
        // return line then throws.
        switch (GameManager.Single.CurLevel)
        {

            case 1:
                file = Resources.Load("Level1", typeof(TextAsset)) as TextAsset;
                break;

            case 2:
                file = Resources.Load("Level1", typeof(TextAsset)) as TextAsset;
                break;
            case 3:
                file = Resources.Load("Level1", typeof(TextAsset)) as TextAsset;
                break;
            case 4:
                file = Resources.Load("Level1", typeof(TextAsset)) as TextAsset;
                break;
        }

        return file.text;
    }



}
