/*
 * Shows a tip that stays fully visible for continueTime, then fades and destroys itself. On
 * destroy it clears GameManager.BuildingsTileIsShow for its type, so that button can spawn another
 * tip. SetTileText must be called right after spawning to record the type.
 */
using UnityEngine;

public class BuildingsTile : MonoBehaviour 
{
	public tk2dTextMesh tileText;
	public tk2dSprite sp;

	/// <summary>
	/// One timer serves both the hold phase and the fade steps.
	/// </summary>
	private float pastTime;
	private bool isFading = false;
	private int curType;

	//设置提示多长时间
	private float continueTime = 0.5f;
	private float alpha = 1.0f;

	void Start () 
	{
	}

	void Update () 
	{
		// Example: a 0.5 s hold, then 0.05 alpha every 0.1 s takes about 20 steps, so about 2.5 s
		// in all.
		if (!isFading) {
			pastTime += Time.deltaTime;
			if(pastTime >= continueTime) {
				isFading = true;
				pastTime = 0;
			}
		}
		else {
			pastTime += Time.deltaTime;
			if(pastTime >= 0.1f) {
				pastTime = 0;
				alpha -= 0.05f;
				// The text fades in red and the sprite in white.
				tileText.color = new Color(1, 0, 0, alpha);
				sp.color = new Color(1, 1, 1, alpha);
				if (alpha <= 0) {
					GameManager.Single.BuildingsTileIsShow[curType] = false;
					Destroy(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Index 0 picks a locked message by type, 1 the coins message; other indices, or a pattern
	/// other than Resistance or Occupy, leave the text as it is.
	/// </summary>
	public void SetTileText(int type, int index)
	{
		curType = type;

		switch (index) {
		case 0:
			switch(type) {
			case 0:
				tileText.text = "null";
				break;
			case 1:
				tileText.text = "null";
				break;
			case 2:
				tileText.text = "null";
				break;
			case 3:
				if(GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
					tileText.text = "You have to build a POLICE STATION first.";
				}
				else if(GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
					tileText.text = "You have to seize a POLICE STATION first.";
				}
				break;
			case 4:
				if(GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
					tileText.text = "You have to build a ARMORY first.";
				}
				else if(GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
					tileText.text = "You have to seize a ARMORY first.";
				}
				break;
			case 5:
				if(GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
					tileText.text = "You have to build a LABORATORY first.";
				}
				else if(GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
					tileText.text = "You have to seize a LABORATORY first.";
				}
				break;
			}
			break;
		case 1:
			tileText.text = "Don't have enough coins.";
			break;
		}
	}

	public void AddTileMaxBuildingText()
	{
		tileText.text = "There is not enough space to build.";
	}
}
