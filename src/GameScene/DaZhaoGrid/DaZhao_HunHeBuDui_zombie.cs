/*
 * Spawns a mixed wave at this object's position when it starts: four zombies, three dogs and one
 * ziBao unit, after the HunHeBuDui sound plays. Each spawn picks a random row, is lifted by that
 * row's offset in ConfigData.adjustHumanPosition and shifted a little sideways. It gets
 * IsHunHeBuDui set on its ZombieController_Occupy and a sorting order taken from its row. The
 * three spawn methods differ only in prefab, count and the child name they look up.
 */
using UnityEngine;

public class DaZhao_HunHeBuDui_zombie : MonoBehaviour 
{
    public GameObject zombiePrefab;
    public GameObject dogPrefab;
    public GameObject ziBao;
	// Use this for initialization
	void Start () 
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.HunHeBuDui);

        InstantiateZombie();
        InstantiateCommonDog();
        InstantiateZiBao();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}


    void InstantiateZombie()
    {
        for (int i = 0; i < 4; ++i)
        {
            //随机一个行
            int row = Random.Range(2, 6);
            // The sideways offset of up to 0.15 units either way spreads out units that share a
            // row.
            GameObject zombie = Instantiate(zombiePrefab, transform.position + Vector3.up * ConfigData.adjustHumanPosition[row] + Vector3.right * Random.Range(-0.15f, 0.15f), Quaternion.identity) as GameObject;
            // GetComponentInChildren searches the root and its children; if no
            // ZombieController_Occupy is found, the cast yields null and the next line throws.
            ZombieController_Occupy zombieController = zombie.GetComponentInChildren(typeof(ZombieController_Occupy)) as ZombieController_Occupy;
            zombieController.IsHunHeBuDui = true;
            
            Debug.LogError(zombieController.IsHunHeBuDui);

            //安排下渲染层级
            tk2dSpriteAnimator animator = zombie.gameObject.transform.FindChild("zombie01").GetComponent<tk2dSpriteAnimator>();
            // Larger row indices get lower orders: row 2 gives Length - 3 and row 5 gives Length -
            // 6, so rows with smaller indices draw in front.
            animator.Sprite.SortingOrder = (ConfigData.adjustHumanPosition.Length - 1 - row);
        }

    }

    void InstantiateCommonDog()
    {
        for (int i = 0; i < 3; ++i)
        {
            //随机一个行
            int row = Random.Range(2, 6);
            GameObject dog = Instantiate(dogPrefab, transform.position + Vector3.up * ConfigData.adjustHumanPosition[row] + Vector3.right * Random.Range(-0.15f, 0.15f), Quaternion.identity) as GameObject;
            ZombieController_Occupy zombieController = dog.GetComponentInChildren(typeof(ZombieController_Occupy)) as ZombieController_Occupy;
            zombieController.IsHunHeBuDui = true;

            //安排下渲染层级
            tk2dSpriteAnimator animator = dog.gameObject.transform.FindChild("dog").GetComponent<tk2dSpriteAnimator>();
            animator.Sprite.SortingOrder = (ConfigData.adjustHumanPosition.Length - 1 - row);
        }
    }


    void InstantiateZiBao()
    {
        //随机一个行
        int row = Random.Range(2, 6);
        GameObject ziBaoZombie = Instantiate(ziBao, transform.position + Vector3.up * ConfigData.adjustHumanPosition[row] + Vector3.right * Random.Range(-0.15f, 0.15f), Quaternion.identity) as GameObject;
        ZombieController_Occupy zombieController = ziBaoZombie.GetComponentInChildren(typeof(ZombieController_Occupy)) as ZombieController_Occupy;
        zombieController.IsHunHeBuDui = true;

        //安排下渲染层级
        tk2dSpriteAnimator animator = ziBaoZombie.gameObject.transform.FindChild("ziBao").GetComponent<tk2dSpriteAnimator>();
        // The same row-based ordering is used as for the zombies and dogs, so the ziBao layers
        // correctly among them.
        animator.Sprite.SortingOrder = (ConfigData.adjustHumanPosition.Length - 1 - row);
    }


}
