/*
 * Shows a yes/no prompt whose question text is chosen by a numeric type. No sets Time.timeScale
 * back to 1. Yes reveals the Shop object found in Start and plays the OpenDoor02 door animation.
 * Either answer destroys the prompt and clears GameManager's IsShowLXTile flag.
 */
using UnityEngine;

public class BuyLXTile : MonoBehaviour 
{
	public tk2dTextMesh tileChar;

	private GameObject shopObj;

	//提示的种类，SetTileChar的参数
	public class kind
	{
		/// <summary>
		/// These values match branches in SetTileChar, which also handles 3 with no constant here;
		/// any value outside 1 to 5 leaves the text unchanged.
		/// </summary>
		public const int LuZhang = 1;
		public const int Zhang = 2;
		public const int XiuLi = 4;
		public const int Luzhang = 5;
	}

	void Start () 
	{
		shopObj = GameObject.Find ("Shop");
	}

	void Update () 
	{
	
	}

	public void SetTileChar(int type)
	{
		//防守
		if (type == 1) {
			tileChar.text = "Will you hire a repairman to repair your castle?";
		}
		else if (type == 2) {
			tileChar.text = "Will you buy barricades to resist orcs attack?";
		}
		else if (type == 3) {
			tileChar.text = "Do you need more XP?";
		}
		//进攻
		else if (type == 4) {
			tileChar.text = "Will you hire a repairman to repair your camp?";
		}
		else if (type == 5) {
			tileChar.text = "Will you buy barricades to resist knights attack?";
		}
	}

	private void PressNoBtn()
	{
		Time.timeScale = 1;
		Destroy (gameObject);
		GameManager.Single.IsShowLXTile = false;
	}

	private void PressYesBtn()
	{
		shopObj.transform.localScale = Vector3.one;
		GameObject doorObj = GameObject.Find ("OpenDoor02");
		OpenDoor door = doorObj.GetComponent<OpenDoor> ();
		door.PlayDoorAni ();
		Destroy (gameObject);
		GameManager.Single.IsShowLXTile = false;
	}

}
