/*
 * Keeps the HUD text for gold, population, population cap and experience in step with the values
 * held on GameManager. Awake copies the current values into the text meshes, Update adds gold on a
 * timer, and the other methods apply a signed change to one GameManager value and then rewrite its
 * text. Gold is shown both on the HUD and in the shop, so each gold change rewrites both.
 */
using UnityEngine;

public class GameNumController : MonoBehaviour 
{
    float pastTime = 0;
    //目前的金币数量
    public tk2dTextMesh curGoldNum;
    //目前玩家拥有的人口
    public tk2dTextMesh curPopulationNum;
    //目前玩家拥有的人口上限
    public tk2dTextMesh maxPopulationNum;
    //目前玩家拥有的经验值
    public tk2dTextMesh curXPNum;

    //在shop将要显示的金币数量
    public tk2dTextMesh curGoldNum_shop;

	void Awake () 
    {
        curGoldNum_shop.text = GameManager.Single.CurGold.ToString();
        curGoldNum.text = GameManager.Single.CurGold.ToString();
        curPopulationNum.text = GameManager.Single.CurPopulationNum.ToString();
        maxPopulationNum.text = GameManager.Single.MaxPopulationNum.ToString();
        curXPNum.text = GameManager.Single.CurXPNum.ToString();
	}

    void Start()
    {

    }

	void Update () 
    {
        this.UpdateCurGoldNum();
	}

    /// <summary>
    /// 因为例如攻击到怪了会更新经验值
    /// </summary>
    /// <param name="num"></param>
    void UpdateCurXPNum(int num)
    {
        // Changes the stored total first, so the text shows GameManager's value rather than a
        // local copy.
        GameManager.Single.CurXPNum += num;
        curXPNum.text = GameManager.Single.CurXPNum.ToString();
    }

    /// <summary>
    /// 这个方法每隔一段时间增加玩家的金币
    /// </summary>
    void UpdateCurGoldNum()
    {
        pastTime += Time.deltaTime;
        // Resetting to zero drops the overshoot: with AddGoldSpeed 2 and a frame reaching 2.03,
        // the extra 0.03 seconds are lost.
        if (pastTime >= GameManager.Single.AddGoldSpeed)
        {
            pastTime = 0;
            GameManager.Single.CurGold += 50;
            curGoldNum.text = GameManager.Single.CurGold.ToString();
            curGoldNum_shop.text = GameManager.Single.CurGold.ToString();
        }
    }

    /// <summary>
    /// 这个是用来更新当前存在的人口
    /// </summary>
    /// <param name="num"></param>
    void UpdateCurPopulationNum(int num)
    {
        GameManager.Single.CurPopulationNum += num;
        curPopulationNum.text = GameManager.Single.CurPopulationNum.ToString();
    }

    /// <summary>
    /// 这个是更新人口最大值（召唤人口数量上限)
    /// </summary>
    /// <param name="num"></param>
    void UpdateMaxPopulationNum(int num)
    {
        GameManager.Single.MaxPopulationNum += num;
        maxPopulationNum.text = GameManager.Single.MaxPopulationNum.ToString();
    }

    /// <summary>
    /// 购买时用来更新金币数量
    /// </summary>
    /// <param name="num"></param>
    void UpdateCurGoldNum_buy(int num)
    {
        // A purchase passes a negative num as given, so 300 gold with num -120 leaves 180.
        GameManager.Single.CurGold += num;
        curGoldNum.text = GameManager.Single.CurGold.ToString();
        curGoldNum_shop.text = GameManager.Single.CurGold.ToString();
    }
}
