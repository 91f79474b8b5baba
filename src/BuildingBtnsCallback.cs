/*
 * Runs six build buttons. Each frame, Update colors every button white or gray from the player's
 * gold and an unlock flag. A press reads that color back, checks the building's count against its
 * cap, then adds to the count, takes the price, disables the button and starts a cooldown mask.
 * When that mask ends, the matching end callback turns the button back on, shows the building
 * object, and may unlock later buttons or set GameManager flags. A refused press spawns a fading
 * tip instead. Awake must run first, since it registers the callbacks and sets the unlock flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingBtnsCallback : MonoBehaviour 
{
	public List<tk2dUIItem> items;
	public List<RectMaskEffect> maskEffects;

	public GameObject[] banks;
	private int bankIndex;

	public GameObject[] nongChangs;
	private int nongChangIndex;

	public GameObject police;
	public GameObject junYing;
	public GameObject rengZhaDan;
	public GameObject jiaoTang;

	private List<bool> buildingIsActives = new List<bool>();
	public List<GameObject> allXiaoGouGou;

	public GameObject buildingsTileText;

	void Awake()
	{
		// On levels 4 and 8 the bank objects are raised 0.4 units and the nongChang objects 0.5
		// units before any of them are shown.
		if (GameManager.Single.CurLevel == 4 || GameManager.Single.CurLevel == 8) {
			foreach (GameObject bank in banks) {
				bank.transform.position += Vector3.up * 0.4f;
			}
			
			foreach(GameObject nongChang in nongChangs) {
				nongChang.transform.position += Vector3.up * 0.5f;
			}
		}

		// Both indices start at 1, so the first finished build shows banks[1] or nongChangs[1];
		// this class never activates element 0.
		bankIndex = 1;
		nongChangIndex = 1;
		
		// All masks start hidden; ActiveBtnMask shows one only while its cooldown runs.
		foreach (RectMaskEffect maskEffect in maskEffects) {
			maskEffect.gameObject.SetActive(false);
		}

		// Callbacks are matched by position, so maskEffects[k] must belong to items[k], and both
		// lists need at least six entries.
		maskEffects[0].RegisterEndCallback(pressBuilding01BtnEndCallback);
		maskEffects[1].RegisterEndCallback(pressBuilding02BtnEndCallback);
		maskEffects[2].RegisterEndCallback(pressBuilding03BtnEndCallback);
		maskEffects[3].RegisterEndCallback(pressBuilding04BtnEndCallback);
		maskEffects[4].RegisterEndCallback(pressBuilding05BtnEndCallback);
		maskEffects[5].RegisterEndCallback(pressBuilding06BtnEndCallback);
		
		maskEffects[0].RegisterPreStartCallback(pressBuildingBtnStartCallback);
		maskEffects[1].RegisterPreStartCallback(pressBuildingBtnStartCallback);
		maskEffects[2].RegisterPreStartCallback(pressBuildingBtnStartCallback);
		maskEffects[3].RegisterPreStartCallback(pressBuildingBtnStartCallback);
		maskEffects[4].RegisterPreStartCallback(pressBuildingBtnStartCallback);
		maskEffects[5].RegisterPreStartCallback(pressBuildingBtnStartCallback);
		
		// Buttons 0 to 2 start unlocked and 3 to 5 start locked until end callbacks 03 and 04
		// unlock them; each button position is appended to GameManager.BuildingBtnPosition.
		for (int i = 0, j = items.Count; i < j; i++) {
			if (i <= 2)
				buildingIsActives.Add(true);
			else
				buildingIsActives.Add(false);
			GameManager.Single.BuildingBtnPosition.Add(items[i].transform.position);
		}
	}
	
	void Start () 
	{
	
	}

	void Update ()
	{
		// Recoloring every frame keeps the sprite color current, and the press handlers treat that
		// color as the button's state.
		DetectionBtnIsActive();	
	}


	/// <summary>
	/// Example: with too little gold the button is gray, so GetBtnIsActive(0) is false; below the
	/// cap this ends in AddBuildingsTile(0) and a coins tip, while at the cap the max tip wins
	/// whatever the gold. The count rises at press time, so builds still cooling down already count
	/// toward the cap.
	/// </summary>
	public void pressBuilding01()
	{
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if(GetBtnIsActive(0) && GameManager.Single.BankCurNum_building < ConfigData.bankMaxNum_building) {
			GameManager.Single.BankCurNum_building++;
			ActiveBtnMask(items[0], maskEffects[0], ConfigData.productZombieCD[0]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buildingPrice[0]);
		}
		else if(GameManager.Single.BankCurNum_building >= ConfigData.bankMaxNum_building) {
			AddMaxBuildingTile(0);
		}
		else
			AddBuildingsTile(0);
	}
	
	public void pressBuilding02()
	{
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if(GetBtnIsActive(1)  && GameManager.Single.NongChangCurNum_building < ConfigData.nongChangMaxNum_building) {
			GameManager.Single.NongChangCurNum_building++;
			ActiveBtnMask(items[1], maskEffects[1], ConfigData.productZombieCD[1]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buildingPrice[1]);
		}
		else if(GameManager.Single.NongChangCurNum_building >= ConfigData.nongChangMaxNum_building) {
			AddMaxBuildingTile(1);
		}
		else
			AddBuildingsTile(1);
	}
	public void pressBuilding03()
	{
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if(GetBtnIsActive(2) && GameManager.Single.PolicCurNum_building < ConfigData.policMaxNum_building) {
			GameManager.Single.PolicCurNum_building++;
			ActiveBtnMask(items[2], maskEffects[2], ConfigData.productZombieCD[2]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buildingPrice[2]);
		}
		else if(GameManager.Single.PolicCurNum_building >= ConfigData.policMaxNum_building) {
			AddMaxBuildingTile(2);
		}
		else
			AddBuildingsTile(2);
	}
	public void pressBuilding04()
	{
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if(GetBtnIsActive(3) && GameManager.Single.JunYingCurNum_building < ConfigData.junYingMaxNum_building) {
			// The unlock flag is checked again here, so a press that passes the color and cap
			// checks while the flag is false does nothing and shows no tip.
			if(buildingIsActives[3]) {
				GameManager.Single.JunYingCurNum_building++;
				ActiveBtnMask(items[3], maskEffects[3], ConfigData.productZombieCD[3]);
				MessageManager.Single.AddCurGoldNum_message(-ConfigData.buildingPrice[3]);
			}
		}
		else if(GameManager.Single.JunYingCurNum_building >= ConfigData.junYingMaxNum_building) {
			AddMaxBuildingTile(3);
		}
		else
			AddBuildingsTile(3);
	}
	public void pressBuilding05()
	{
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if(GetBtnIsActive(4) && GameManager.Single.RengZhaDanCurNum_building < ConfigData.rengZhaDanMaxNum_building) {
			if(buildingIsActives[4]) {
				GameManager.Single.RengZhaDanCurNum_building++;
				ActiveBtnMask(items[4], maskEffects[4], ConfigData.productZombieCD[4]);
				MessageManager.Single.AddCurGoldNum_message(-ConfigData.buildingPrice[4]);
			}
		}	
		else if(GameManager.Single.RengZhaDanCurNum_building >= ConfigData.rengZhaDanMaxNum_building) {
			AddMaxBuildingTile(4);
		}
		else
			AddBuildingsTile(4);
	}
	public void pressBuilding06()
	{
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if(GetBtnIsActive(5) && GameManager.Single.JiaoTangCurNum_building < ConfigData.jiaoTangMaxNum_building) {
			if(buildingIsActives[5]) {
				GameManager.Single.JiaoTangCurNum_building++;
				ActiveBtnMask(items[5], maskEffects[5], ConfigData.productZombieCD[5]);
				MessageManager.Single.AddCurGoldNum_message(-ConfigData.buildingPrice[5]);
			}
		}
		else if(GameManager.Single.JiaoTangCurNum_building >= ConfigData.jiaoTangMaxNum_building) {
			AddMaxBuildingTile(5);
		}
		else
			AddBuildingsTile(5);
	}














//私有方法
	private void DetectionBtnIsActive()
	{
		// A button is gray when gold is below its price or it is locked, and white otherwise;
		// buildingPrice needs one entry per item.
		if (items != null) {
			for (int i = 0, j = items.Count; i < j; i++) {
				if(GameManager.Single.CurGold < ConfigData.buildingPrice[i] || !buildingIsActives[i]) {
					items[i].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color = Color.gray;
				}
				else {
					items[i].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color = Color.white;
				}
			}
		}
	}

	/// <summary>
	/// Active means the ButtonGraphic sprite is exactly Color.white, that is, the color set by the
	/// last Update.
	/// </summary>
	private bool GetBtnIsActive(int index)
	{
		if(items[index].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color == Color.white) {
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Returns 1 for locked, 2 for too little gold and 0 otherwise; locked wins when both hold.
	/// </summary>
	private int GetBtnIsActive_test(int index)
	{
		if (!buildingIsActives [index]) {
			return 1;
		} else if (GameManager.Single.CurGold < ConfigData.buildingPrice [index]) {
			return 2;
		} else
			return 0;
	}

	/// <summary>
	/// Disabling the tk2dUIItem blocks further presses until the matching end callback enables it
	/// again; time_cd is passed to StartEffect.
	/// </summary>
	private void ActiveBtnMask(tk2dUIItem item, RectMaskEffect rectMask, float time_cd)
	{
		item.enabled = false;
		rectMask.gameObject.SetActive(true);
		rectMask.StartEffect(time_cd);
	}



















	/// <summary>
	/// Shows the next bank, then sets AddGoldSpeed from addGoldSpeed indexed by the current count;
	/// for example, after the second bank the count is 2, so addGoldSpeed[2] is read. Once the
	/// count reaches the cap, allXiaoGouGou[0] is activated.
	/// </summary>
	private void pressBuilding01BtnEndCallback()
	{
		items[0].enabled = true;
		ShowBuilding(banks[bankIndex]);
		bankIndex++;
		GameManager.Single.AddGoldSpeed = ConfigData.addGoldSpeed[GameManager.Single.BankCurNum_building];
		if(GameManager.Single.BankCurNum_building >= ConfigData.bankMaxNum_building && !allXiaoGouGou[0].gameObject.activeInHierarchy){
			allXiaoGouGou[0].gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each finished nongChang raises max population by 5 through MessageManager; allXiaoGouGou[1]
	/// appears at the cap.
	/// </summary>
	private void pressBuilding02BtnEndCallback()
	{
		items[1].enabled = true;
		ShowBuilding(nongChangs[nongChangIndex]);
		nongChangIndex++;
		MessageManager.Single.AddMaxPopulationNum_message(5);

		GameManager.Single.Log(GameManager.Single.NongChangCurNum_building);
		if (GameManager.Single.NongChangCurNum_building >= ConfigData.nongChangMaxNum_building && !allXiaoGouGou[1].gameObject.activeInHierarchy) {
			allXiaoGouGou[1].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets BuDuiBtnIsActive[1] and unlocks buttons 3 and 4; police is a single object, so later
	/// completions leave it shown.
	/// </summary>
	private void pressBuilding03BtnEndCallback()
	{
		if (!GameManager.Single.BuDuiBtnIsActive [1]) {
			GameManager.Single.BuDuiBtnIsActive [1] = true;
		}

		items[2].enabled = true;
		ShowBuilding(police);

		if(GameManager.Single.PolicCurNum_building >= ConfigData.policMaxNum_building && !allXiaoGouGou[2].gameObject.activeInHierarchy) {
			allXiaoGouGou[2].gameObject.SetActive(true);
		}

		if(!buildingIsActives[3]) {
			buildingIsActives[3] = true;
		}

		if(!buildingIsActives[4]){
			buildingIsActives[4] = true;
		}
	}

	/// <summary>
	/// Sets BuDuiBtnIsActive[2] and unlocks button 5, the last locked one.
	/// </summary>
	private void pressBuilding04BtnEndCallback()
	{
		if (!GameManager.Single.BuDuiBtnIsActive [2]) {
			GameManager.Single.BuDuiBtnIsActive [2] = true;
		}

		items[3].enabled = true;
		ShowBuilding(junYing);

		if(GameManager.Single.JunYingCurNum_building >= ConfigData.junYingMaxNum_building && !allXiaoGouGou[3].gameObject.activeInHierarchy) {
			allXiaoGouGou[3].gameObject.SetActive(true);
		}

		if(!buildingIsActives[5]) {
			buildingIsActives[5] = true;
		}
	}
	
	/// <summary>
	/// Sets BuDuiBtnIsActive[3] and unlocks no further button.
	/// </summary>
	private void pressBuilding05BtnEndCallback()
	{
		if (!GameManager.Single.BuDuiBtnIsActive [3]) {
			GameManager.Single.BuDuiBtnIsActive [3] = true;
		}

		items[4].enabled = true;
		ShowBuilding(rengZhaDan);

		if(GameManager.Single.RengZhaDanCurNum_building >= ConfigData.rengZhaDanMaxNum_building && !allXiaoGouGou[4].gameObject.activeInHierarchy) {
			allXiaoGouGou[4].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets BuDuiBtnIsActive[4]; allXiaoGouGou[5] appears once jiaoTang reaches its cap.
	/// </summary>
	private void pressBuilding06BtnEndCallback()
	{
		if (!GameManager.Single.BuDuiBtnIsActive [4]) {
			GameManager.Single.BuDuiBtnIsActive [4] = true;
		}

		items[5].enabled = true;
		ShowBuilding(jiaoTang);

		if(GameManager.Single.JiaoTangCurNum_building >= ConfigData.jiaoTangMaxNum_building && !allXiaoGouGou[5].gameObject.activeInHierarchy) {
			allXiaoGouGou[5].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only activates; nothing in this class hides a shown building.
	/// </summary>
	private void ShowBuilding(GameObject building)
	{
		if(!building.gameObject.activeInHierarchy) {
			building.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// BuildingsTileIsShow[type] allows one tip per button until that tip fades and clears the
	/// flag. The tip spawns 1.2 up and 0.4 left of the button, and result 0 sets no text.
	/// </summary>
	private void AddBuildingsTile(int type)
	{
		if(!GameManager.Single.BuildingsTileIsShow[type]) {
			GameManager.Single.BuildingsTileIsShow[type] = true;
			GameObject buildingsTile = Instantiate(buildingsTileText, items[type].transform.position + Vector3.up * 1.2f + Vector3.left * 0.4f, Quaternion.identity) as GameObject;
			BuildingsTile buildingsTileObj = buildingsTile.GetComponent<BuildingsTile>();

			switch(GetBtnIsActive_test(type)) {
			case 0:
				GameManager.Single.Log("");
				break;
			case 1:
				buildingsTileObj.SetTileText(type, 0);
				break;
			case 2:
				buildingsTileObj.SetTileText(type, 1);
				break;
			}
		}
	}

	/// <summary>
	/// Index -1 matches no case in SetTileText, so that call only records the type before the max
	/// text replaces the prefab text; this tip sits 1.5 up.
	/// </summary>
	private void AddMaxBuildingTile(int type)
	{
		if (!GameManager.Single.BuildingsTileIsShow [type]) {
			GameManager.Single.BuildingsTileIsShow [type] = true;
			GameObject buildingsTile = Instantiate(buildingsTileText, items[type].transform.position + Vector3.up * 1.5f + Vector3.left * 0.4f, Quaternion.identity) as GameObject;
			BuildingsTile buildingsTileObj = buildingsTile.GetComponent<BuildingsTile>();
			buildingsTileObj.SetTileText(type, -1);
			buildingsTileObj.AddTileMaxBuildingText();
		}
	}

	/// <summary>
	/// Registered as the pre-start callback of all six masks, but does nothing.
	/// </summary>
	private void pressBuildingBtnStartCallback()
	{
		
	}
}
