/*
 * Shows a shop notice that holds for 0.5 seconds and then fades, lowering alpha by 0.05 every 0.1
 * seconds and destroying itself at zero. The timers use unscaled time, so the notice still fades
 * when Time.timeScale is changed. Callers choose the message through one of the SetTileChar
 * methods, using the codes in charString.
 */
using UnityEngine;

public class ShopTile : MonoBehaviour
{
	public tk2dTextMesh tileChar;//文本
	public tk2dSprite sp;
	float pastTime;//过去的时间
	bool isFading;
	float continueTime = 0.5f;
	float alpha = 1.0f;//alpha值
	int curType;

	//提示的种类
	public class charString
	{
		public const int LuZhangChar = 1;
		public const int XiuLiChar = 2;
		public const int xepuString = 3;
	}

	void Start()
	{
	}

	void Update()
	{
		if (!isFading) {
			pastTime += Time.unscaledDeltaTime;
			GameManager.Single.Log(Time.fixedDeltaTime);
			if (pastTime >= continueTime) {
				isFading = true;
				pastTime = 0f;
			}
		} else {
			pastTime += Time.unscaledDeltaTime;
			if (pastTime >= 0.1f) {
				//刷新时间
				pastTime = 0;
				//更改透明度
				alpha -= 0.05f;
				// The text keeps a red tint and the sprite stays white; only alpha changes between
				// steps.
				tileChar.color = new Color(1, 0, 0, alpha);
				sp.color = new Color(1, 1, 1, alpha);
				//如果透明度等于0，删除该游戏对象
				if (alpha <= 0) {
					Destroy(this.gameObject);
				}
			}
		}
	}

	void FixedUpdate()
	{
	}

	//选择类型
	public void SetTileChar(int type)
	{
		//根据枚举类型选择性的跟换
		if (type == 1) {
			tileChar.text = "You just can hire one engineer every time.";
		} else if (type == 2) {
			tileChar.text = "You have successfully bought barricades.";
		}
	}

	//够钱的类型
	public void SetTileChar_haveEnoughGold(int type)
	{
		switch (type) {
		case charString.LuZhangChar:
			tileChar.text = "Barricades will be available for you on Gameplay screen.";
			break;
		case charString.XiuLiChar:
			tileChar.text = "Engineer will be available for you in on Gameplay screen.";
			break;
		case charString.xepuString:
			tileChar.text = "1000XP have been in your XP Bar.";
			break;
		}
	}
	//不够钱的类型
	public void SetTileChar_notEnoughGold()
	{
		tileChar.text = "Don't have enough coins! There are below many coin packages available to buy.";
	}

	public void SetTileChar_alreadyHave(int type)
	{
		// As in the method above, a code outside charString leaves the previous text in place.
		switch (type) {
		case charString.LuZhangChar:
			tileChar.text = "You have successfully bought barricades.";
			break;
		case charString.XiuLiChar:
			tileChar.text = "You just can hire one engineer every time.";
			break;
		case charString.xepuString:
			tileChar.text = string.Empty;
			break;
		}
	}
}
