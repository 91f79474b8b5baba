/*
 * Tracks an obstacle's blood. initBlood places it at (-1.1, -0.8) with 500 blood and shows the
 * intact sprite. DropBlood adds its argument, switches to luZhang_po at 200 or below, and at 0 or
 * below moves the obstacle to y = -3 and clears both GameManager flags.
 */
using UnityEngine;

public class LuZhang : MonoBehaviour {

	private int blood = 0;

	public tk2dSprite luZhang;

	 Vector3 initPosition;

	 public tk2dSprite luZhang_po;

	void Start ()
    {
	     initPosition = luZhang.gameObject.transform.position;
		 luZhang_po.color = Color.clear;
    }
	
	
	void Update ()
    {
	}

	public void DropBlood(int num)
	{
		// Both checks use the value after the change. Example: 500 with -320 gives 180, so the
		// damaged sprite is shown.
		if(blood + num<=200)
		{
			luZhang.color = Color.clear;
			luZhang_po.color = Color.white;
		}
		if(blood + num <=0)
		{
			GameManager.Single.luZhangIsAppear = false;
			GameManager.Single.IsHaveLuZhang = false;
            luZhang.gameObject.transform.position = new Vector3(-1.1f , -3 , -1);

		}
		blood = blood + num;
	
	}


	public void initBlood()
	{
		GameManager.Single.IsHaveLuZhang = true;
		luZhang.color = Color.white;
		luZhang_po.color = Color.clear;
		luZhang.gameObject.transform.position =  new Vector3(-1.1f , -0.8f , -1);
		blood = 500;
	}
}
