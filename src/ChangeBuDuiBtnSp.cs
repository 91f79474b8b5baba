/*
 * Swaps the sprites on five unit buttons once at start, first by the current game pattern and then
 * by the current level, drawing from two sprite collections.
 */
using UnityEngine;

public class ChangeBuDuiBtnSp : MonoBehaviour 
{
	public tk2dSlicedSprite buDuiBtn01_sp;
	public tk2dSlicedSprite buDuiBtn02_sp;
	public tk2dSlicedSprite buDuiBtn03_sp;
	public tk2dSlicedSprite buDuiBtn04_sp;
	public tk2dSlicedSprite buDuiBtn05_sp;

	public tk2dSpriteCollectionData collectionData;
	public tk2dSpriteCollectionData collectionData_zombie;

	void Start () 
	{
		// Resistance sets buttons 2, 3 and 5 from the first collection, and Occupy sets buttons 1
		// to 4 from the zombie collection; any other pattern leaves them as they are.
		if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
			buDuiBtn02_sp.SetSprite(collectionData, "game_Figure1");
			buDuiBtn03_sp.SetSprite(collectionData, "game_Figure3");
			buDuiBtn05_sp.SetSprite(collectionData, "game_Figure4");
		}
		else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
			buDuiBtn01_sp.SetSprite(collectionData_zombie, "game _orcs2");
			buDuiBtn02_sp.SetSprite(collectionData_zombie, "game _orcs1");
			buDuiBtn03_sp.SetSprite(collectionData_zombie, "game _orcs3");
			buDuiBtn04_sp.SetSprite(collectionData_zombie, "game _orcs");
		}

		// This runs after the pattern block, so its sprites win. Levels 1 to 4 replace buttons 1
		// and 4, overriding Occupy's choices there. Levels 5 to 8 replace button 5, overriding
		// Resistance's choice. Other levels change nothing more.
		switch (GameManager.Single.CurLevel) {
		case 1:
			buDuiBtn01_sp.SetSprite(collectionData, "game_Figure9");
			buDuiBtn04_sp.SetSprite(collectionData, "game_Figure10");
			break;
		case 2:
			buDuiBtn01_sp.SetSprite(collectionData, "game_Figure7");
			buDuiBtn04_sp.SetSprite(collectionData, "game_Figure8");
			break;
		case 3:
			buDuiBtn01_sp.SetSprite(collectionData, "game_Figure6");
			buDuiBtn04_sp.SetSprite(collectionData, "game_Figure5");
			break;
		case 4:
			buDuiBtn01_sp.SetSprite(collectionData, "game_Figure");
			buDuiBtn04_sp.SetSprite(collectionData, "game_Figure2");
			break;
		case 5:
			buDuiBtn05_sp.SetSprite(collectionData_zombie, "game _orcs7");
			break;
		case 6:
			buDuiBtn05_sp.SetSprite(collectionData_zombie, "game _orcs5");
			break;
		case 7:
			buDuiBtn05_sp.SetSprite(collectionData_zombie, "game _orcs6");
			break;
		case 8:
			buDuiBtn05_sp.SetSprite(collectionData_zombie, "game _orcs4");
			break;
		}
	}

	void Update () 
	{
	}
}
