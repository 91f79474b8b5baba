/*
 * Shows a home's damage state with two sprites: knightHome while intact, and knightHome_po once
 * the human blood ratio drops to 0.2 or below. A sprite counts as hidden when its color is
 * Color.clear, and every check here relies on that. AddHomeBlood tints the visible sprite red,
 * starts a timer and forwards the amount to MessageManager. Update turns the tint back to white
 * after half a second.
 */
using UnityEngine;


public class Home : MonoBehaviour{

    private const float intervalTime = 0.5f;
    public  enum HomeType{HumanHome , ZombieHome};
  

    public HomeType curType;
    private  bool isHurted = false;
    private  float curTime = 0;

	public tk2dSprite  knightHome;
	public tk2dSprite  knightHome_po;

	  #region function
	  
    void Start()
    {
		// On levels 4 and 8, both sprites get sorting order 1 and the home is raised by 0.4 units.
		// Other levels keep the scene's values.
		if(GameManager.Single.CurLevel ==4 || GameManager.Single.CurLevel ==8)
		{
			knightHome.SortingOrder=1;
			knightHome_po.SortingOrder=1;
			transform.position = transform.position + new Vector3(0 , 0.4f ,0);
		}
		// The second sprite starts hidden. The color comparisons in Update and AddHomeBlood depend
		// on clear meaning hidden.
		knightHome_po.color = Color.clear;

    
    }

    void Update()
    {
       if(isHurted)
       {
         curTime = curTime + Time.deltaTime;
         if(curTime>=intervalTime)
         {
			 // Only the currently visible sprite is restored to white, so a hidden sprite stays
			 // clear.
			 if(knightHome.color!=Color.clear)
			 {
             	knightHome.color = Color.white;
			 }
			 else if(knightHome_po.color!=Color.clear)
			 {
			 	 knightHome_po.color = Color.white;
			 }
             isHurted = false;
         }
       }
    }

	public void AddHomeBlood(float num)
    {
        // While a flash is running, further hits neither re-tint nor restart the timer. Rapid hits
        // therefore give a single 0.5 s flash.
        if (!isHurted)
        {
			if(knightHome.color!=Color.clear)
			{
             	knightHome.color = Color.red;
			}
			else if(knightHome_po.color!=Color.clear)
			{
			 	knightHome_po.color = Color.red;
			}
         
             isHurted = true;
             curTime = 0;

        }
		switch(curType)
		{
			case HomeType.HumanHome:
				// Level numbers are 1-based, hence the -1 index. Example: 150 blood out of 1000
				// gives 0.15, which is at most 0.2, so knightHome is hidden and knightHome_po is
				// shown.
				if(((GameManager.Single.CurHumanBlood)/ConfigData.homeBlood[GameManager.Single.CurLevel-1])<=0.2f)
				{
					knightHome.color = Color.clear;
					if(knightHome_po.color==Color.clear)
					{
						knightHome_po.color = Color.white;
					}
				}
				else
				{
					if(knightHome.color==Color.clear)
					{
						knightHome.color = Color.white;
					}
					knightHome_po.color = Color.clear;
				}
				break;
				
			case HomeType.ZombieHome:
				if(((GameManager.Single.CurHumanBlood)/ConfigData.homeBlood[GameManager.Single.CurLevel-1])<=0.2f)
				{
					knightHome.color = Color.clear;
					if(knightHome_po.color==Color.clear)
					{
						knightHome_po.color = Color.white;
					}
				}
				else
				{
					if(knightHome.color==Color.clear)
					{
						knightHome.color = Color.white;
					}
					knightHome_po.color = Color.clear;
				}
				break;
		}
        // The amount is forwarded on every call, including calls made during a flash.
        MessageManager.Single.AddHomeBlood(num);
    }
    #endregion
}
