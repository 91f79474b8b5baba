/*
 * Spawns a mixed squad when the skill object starts. It plays the HunHeBuDui sound, then creates
 * five civilians for the current level and three police at the spawner's position. Both spawn
 * loops do the same things for each unit: pick a random row, place the unit at that row's vertical
 * offset with a small sideways jitter, flag its HumanController as part of this squad and set its
 * sprite's sorting order from the row.
 */
using UnityEngine;

public class DaZhao_HunHeBuDui : MonoBehaviour 
{
    public GameObject policePrefab;
    public GameObject boy;
    public GameObject bingRen;
    public GameObject yuanGong01;
    public GameObject gongRen01;

	void Start () 
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.HunHeBuDui);

        InstantiateCommonHuman();
        InstantiatePolice();
	}

	void Update () 
    {
	    
	}

    /// <summary>
    /// 生产共共属性的人
    /// </summary>
    void InstantiateCommonHuman()
    {
        //在这里来生产各个大关卡里面的普通人类
        switch (GameManager.Single.CurLevel)
        {
            // Levels outside 1 to 4 match no case, so no civilians appear, though the police still
            // spawn.
            case 1:
                this.ProductHuman(boy);
                break;
            case 2:
                this.ProductHuman(bingRen);
                break;
            case 3:
                this.ProductHuman(yuanGong01);
                break;
            case 4:
                this.ProductHuman(gongRen01);
                break;
        }
    }

    /// <summary>
    /// 生产
    /// </summary>
    /// <param name="obj"></param>
    void ProductHuman(GameObject obj)
    {
        for (int i = 0; i < 5; ++i)
        {
            //随机一个行
            int row = Random.Range(2, 6);
            // The integer Random.Range leaves out its maximum, so row is 2 to 5, while the float
            // jitter lies within ±0.15 units.
            GameObject human = Instantiate(obj, transform.position + Vector3.up * ConfigData.adjustHumanPosition[row] + Vector3.right * Random.Range(-0.15f, 0.15f), Quaternion.identity) as GameObject;
            HumanController humanController = human.GetComponent<HumanController>();
            humanController.IsHunHeBuDui = true;

            //安排下渲染层级
            tk2dSpriteAnimator animator = human.GetComponent<tk2dSpriteAnimator>();
            // Higher rows get a lower sorting order, so a unit in row 5 draws three layers behind
            // one in row 2.
            animator.Sprite.SortingOrder = (ConfigData.adjustHumanPosition.Length - 1 - row);
        }

    }

    void InstantiatePolice()
    {
        //这里也需要刷出来几个警察
        for (int i = 0; i < 3; ++i)
        {
            //随机一个行
            int row = Random.Range(2, 6);
            GameObject human = Instantiate(policePrefab, transform.position + Vector3.up * ConfigData.adjustHumanPosition[row] + Vector3.right * Random.Range(-0.15f, 0.15f), Quaternion.identity) as GameObject;
            HumanController humanController = human.GetComponent<HumanController>();
            humanController.IsHunHeBuDui = true;

            //安排下渲染层级
            tk2dSpriteAnimator animator = human.GetComponent<tk2dSpriteAnimator>();
            animator.Sprite.SortingOrder = (ConfigData.adjustHumanPosition.Length - 1 - row);
        }
    }

}
