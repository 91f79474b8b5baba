/*
 * Runs a row of five unit-purchase buttons: Update tints each button white or gray every frame
 * from gold, population and an unlock flag, and the press handlers only act on white buttons. A
 * valid press disables the button, shows and starts its RectMaskEffect cooldown, and sends the
 * population cost and negative gold price through MessageManager. When a mask's effect ends, its
 * registered end callback calls both spawners, each of which acts only in its own game pattern,
 * then re-enables the button. Pressing a gray button instead pops up a text tile naming the first
 * failed condition. Awake indexes maskEffects 0 to 4, so at least five masks must be assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuDuiBtnsCallback : MonoBehaviour {

	public List<tk2dUIItem> items;
	public List<RectMaskEffect> maskEffects;
	public GameObject addHumanPoint;
	public GameObject[] humanPrefabs;
	public GameObject[] zombiePrefabs;

	/// <summary>
	/// Count of ConfigData.adjustHumanPosition, used both as the range for a random row and to
	/// invert that row into a sorting order.
	/// </summary>
	private int adjustHumanPositionLength;
	/// <summary>
	/// Filled in Awake with true for the first two buttons and false for the rest.
	/// </summary>
	private List<bool> buDuiIsActives = new List<bool>();

	public GameObject madeManTileText;

	void Awake() {
		// 游戏开始，预制体调整层级
		adjustHumanPositionLength = ConfigData.adjustHumanPosition.Length;

		// Masks stay hidden until a press activates one.
		foreach (RectMaskEffect re in maskEffects) {
			re.gameObject.SetActive(false);
		}
		// 蒙板的结束回调
		maskEffects [0].RegisterEndCallback (pressBudui01BtnEndCallback);
		maskEffects [1].RegisterEndCallback (pressBudui02BtnEndCallback);
		maskEffects [2].RegisterEndCallback (pressBudui03BtnEndCallback);
		maskEffects [3].RegisterEndCallback (pressBudui04BtnEndCallback);
		maskEffects [4].RegisterEndCallback (pressBudui05BtnEndCallback);
		
		// 蒙板的开始回调
		maskEffects [0].RegisterPreStartCallback (pressBuduiBtnStartCallback);
		maskEffects [1].RegisterPreStartCallback (pressBuduiBtnStartCallback);
		maskEffects [2].RegisterPreStartCallback (pressBuduiBtnStartCallback);
		maskEffects [3].RegisterPreStartCallback (pressBuduiBtnStartCallback);
		maskEffects [4].RegisterPreStartCallback (pressBuduiBtnStartCallback);

		// Besides the flags, each button's starting world position is appended to
		// GameManager.Single.BuDuiBtnPosition in item order.
		for (int j = items.Count, i = 0; i < j; i ++) {
			if(i <= 1) {
				buDuiIsActives.Add (true);
			}
			else {
				buDuiIsActives.Add ((false));
			}

			// 保存初始化按钮的位置
			GameManager.Single.BuDuiBtnPosition.Add (items[i].transform.position);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// The press handlers read the tint set here instead of rechecking gold and population
		// themselves.
		DetectionBtnIsActive ();
	}

	/// <summary>
	/// Same shape for all five buttons: population is added by the unit's cost while gold is added
	/// as the negated price.
	/// </summary>
	public void pressBuDui01Btn() {
		SoundManager.Single.PlayGameEffect (SoundManager.GameEffectType.ClickBtn);
		if (GetBtnIsActive(0)) {
			items[0].enabled = false;
			maskEffects[0].gameObject.SetActive(true);
			maskEffects[0].StartEffect(ConfigData.productHumanCD[0]);  
			MessageManager.Single.AddCurPopulationNum_message(ConfigData.productHumanExpendPopulationNum[0]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buDuiPrice[0]);
		}
		else {
			AddMadeManTile(0);
		}
	}
	public void pressBuDui02Btn() {
		SoundManager.Single.PlayGameEffect (SoundManager.GameEffectType.ClickBtn);
		if (GetBtnIsActive(1)) {
			items[1].enabled = false;
			maskEffects[1].gameObject.SetActive(true);
			maskEffects[1].StartEffect(ConfigData.productHumanCD[1]);
			MessageManager.Single.AddCurPopulationNum_message(ConfigData.productHumanExpendPopulationNum[1]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buDuiPrice[1]);
		}
		else {
			AddMadeManTile(1);
		}
	}
	public void pressBuDui03Btn() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if (GetBtnIsActive(2)) {
			items[2].enabled = false;
			maskEffects[2].gameObject.SetActive(true);
			maskEffects[2].StartEffect(ConfigData.productHumanCD[2]);
			MessageManager.Single.AddCurPopulationNum_message(ConfigData.productHumanExpendPopulationNum[2]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buDuiPrice[2]);
		}
		else {
			AddMadeManTile(2);
		}
	}
	public void pressBuDui04Btn() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if (GetBtnIsActive(3)) {
			items[3].enabled = false;
			maskEffects[3].gameObject.SetActive(true);
			maskEffects[3].StartEffect(ConfigData.productHumanCD[3]);
			MessageManager.Single.AddCurPopulationNum_message(ConfigData.productHumanExpendPopulationNum[3]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buDuiPrice[3]);
		}
		else {
			AddMadeManTile(3);
		}
	}
	public void pressBuDui05Btn() {
		SoundManager.Single.PlayGameEffect (SoundManager.GameEffectType.ClickBtn);
		if (GetBtnIsActive (4)) {
			items [4].enabled = false;
			maskEffects [4].gameObject.SetActive (true);
			maskEffects [4].StartEffect (ConfigData.productHumanCD [4]);
			MessageManager.Single.AddCurPopulationNum_message(ConfigData.productHumanExpendPopulationNum[4]);
			MessageManager.Single.AddCurGoldNum_message(-ConfigData.buDuiPrice[4]);
		}
		else {
			AddMadeManTile(4);
		}

	}

	/// <summary>
	/// Both spawners are called; HumanSpawner acts only in Resistance and ProductZombie only in
	/// Occupy, so each pattern spawns its own side. The button is re-enabled only after the
	/// cooldown ends.
	/// </summary>
	void pressBudui01BtnEndCallback() {
		HumanSpawner (0);
		ProductZombie (0);
		items[0].enabled = true;
	}
	void pressBudui02BtnEndCallback() {
		HumanSpawner (1);
		ProductZombie (1);
		items[1].enabled = true;
	}
	void pressBudui03BtnEndCallback() {
		HumanSpawner (2);
		ProductZombie (2);
		items[2].enabled = true;
	}
	void pressBudui04BtnEndCallback() {
		HumanSpawner (3);
		ProductZombie(3);
		items[3].enabled = true;
	}
	void pressBudui05BtnEndCallback() {
		HumanSpawner (4);
		ProductZombie(4);
		items[4].enabled = true;
	}

	/// <summary>
	/// A button goes gray if gold is below its price, if current population plus its cost would
	/// exceed the maximum, or if its unlock flag is false. Example: max 20, current 17, cost 3
	/// gives 20, which is not greater, so the button stays white; at current 18 it turns gray.
	/// </summary>
	void DetectionBtnIsActive() {
		if (items != null) {
			for (int j = items.Count, i = 0; i < j; i ++) {
				if(GameManager.Single.CurGold < ConfigData.buDuiPrice[i] || GameManager.Single.CurPopulationNum + ConfigData.productHumanExpendPopulationNum[i] > GameManager.Single.MaxPopulationNum || !GameManager.Single.BuDuiBtnIsActive[i]) {
					items[i].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color = Color.gray;
				}
				else {
					items[i].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color = Color.white;
				}


			}
		}
	}

	// 判断该按钮是否能使用
	bool GetBtnIsActive(int index) {
		// Exact color comparison, so any tint other than pure white, including gray, counts as
		// unusable.
		if(items[index].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color == Color.white) {
			return true;
		}
		else {
			return false;
		}
	}
	/// <summary>
	/// Returns a code for the first failing condition, checked in this order: 1 locked, 2 not
	/// enough gold, 3 over the population cap, 0 when none fails.
	/// </summary>
	int GetBtnIsActive_test(int index) {
		if(!GameManager.Single.BuDuiBtnIsActive[index]) {
			return 1;
		}
		else if(GameManager.Single.CurGold < ConfigData.buDuiPrice[index]){
			return 2;
		}
		else if(GameManager.Single.CurPopulationNum + ConfigData.productHumanExpendPopulationNum[index] > GameManager.Single.MaxPopulationNum){
			return 3;
		}
		return 0;
	}

	/// <summary>
	/// Every index from 0 to 4 gets the same random vertical offset in [-0.2, 0.2]; any other index
	/// yields the zero vector.
	/// </summary>
	Vector3 AdjustHumanPosition(int index) {
		Vector3 v = new Vector3(0,0,0);
		switch (index) {
		case 0:
			v = Vector3.up * Random.Range(-0.2f, 0.2f);
			break;
		case 1:
			v = Vector3.up * Random.Range(-0.2f, 0.2f);
			break;
		case 2:
			v = Vector3.up * Random.Range(-0.2f, 0.2f);
			break;
		case 3:
			v = Vector3.up * Random.Range(-0.2f, 0.2f);
			break;
        case 4:
			v = Vector3.up * Random.Range(-0.2f, 0.2f);
			break;
		}
		return v;
	}

	/// <summary>
	/// Buttons 0 and 3 choose their prefab by CurLevel (level 2 gives 5 for button 0 and 6 for
	/// button 3); buttons 1, 2 and 4 use their own index.
	/// </summary>
	void HumanSpawner(int index) {
		if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
			int humanPrefabIndex = -1;
			switch (index) {
			case 0:
				switch(GameManager.Single.CurLevel) {
				case 1: humanPrefabIndex = 0; break;
				case 2: humanPrefabIndex = 5; break;
				case 3: humanPrefabIndex = 7; break;
				case 4: humanPrefabIndex = 9; break;
				}
				break;
			case 1:
				humanPrefabIndex = index;
				break;
			case 2:
				humanPrefabIndex = index;
				break;
			case 3:
				switch(GameManager.Single.CurLevel) {
				case 1: humanPrefabIndex = 3; break;
				case 2: humanPrefabIndex = 6; break;
				case 3: humanPrefabIndex = 8; break;
				case 4: humanPrefabIndex = 10; break;
				}
				break;
			case 4:
				// Invoke looks the method up by name, so renaming MuShiAppearSound silently stops
				// the sound, which plays three seconds after spawning.
				Invoke("MuShiAppearSound", 3);
				humanPrefabIndex = index;
				break;
			}
			// The random row sets both the vertical offset and the sorting order, inverted so that
			// higher rows draw behind lower ones. With five rows, row 0 gets order 4 and row 4
			// gets order 0.
			int randomDepth = Random.Range(0, adjustHumanPositionLength);
			GameObject obj = Instantiate(humanPrefabs[humanPrefabIndex],
			                   addHumanPoint.gameObject.transform.position + Vector3.up * ConfigData.adjustHumanPosition[randomDepth] , 
			                   Quaternion.identity) as GameObject;
			tk2dSpriteAnimator anim = obj.GetComponent<tk2dSpriteAnimator>();
			anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
		}
	}

	void MuShiAppearSound() {
		SoundManager.Single.PlayGameEffect (SoundManager.GameEffectType.MuShiAppear);
	}

	/// <summary>
	/// Buttons 0 to 3 map straight to zombie prefabs 0 to 3; button 4 picks a boss prefab 4 to 7
	/// for levels 5 to 8.
	/// </summary>
	void ProductZombie(int index) {
		if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
			int zombiePrefabIndex = -1;
			if(index == 4) {
				switch(GameManager.Single.CurLevel) {
				case 5: zombiePrefabIndex = 4; break;
				case 6: zombiePrefabIndex = 5; break;
				case 7: zombiePrefabIndex = 6; break;
				case 8: zombiePrefabIndex = 7; break;
				}
			}
			else {
				zombiePrefabIndex = index;
			}
			// The +3 shifts only the sorting order: the position subtracts it back to index the
			// same row table, while the order becomes (length - 1) - row - 3. With five rows a
			// zombie on row 0 gets order 1, three below a human on that row. Zombies also sit 0.2
			// higher.
			int randomDepth = Random.Range(0, adjustHumanPositionLength) + 3;
			GameObject obj = Instantiate(zombiePrefabs[zombiePrefabIndex],
                                         addHumanPoint.gameObject.transform.position + Vector3.up * ConfigData.adjustHumanPosition[randomDepth - 3] + Vector3.up * 0.2f, 
			                             Quaternion.identity) as GameObject;
			tk2dSpriteAnimator anim =null;
			// The animator sits on a differently named child in each prefab, so the child is
			// looked up by name per case; boss prefabs 4 to 7 also play the BossAppear sound.
			switch(zombiePrefabIndex) {
			case 0:
				anim = obj.gameObject.transform.FindChild("zombie01").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 1:
				anim = obj.gameObject.transform.FindChild("dog").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 2:
				anim = obj.gameObject.transform.FindChild("hou").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 3:
				anim = obj.gameObject.transform.FindChild("ziBao").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 4:
				SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
				anim = obj.gameObject.transform.FindChild("boss01").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 5:
				SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
				anim = obj.gameObject.transform.FindChild("boss02").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 6:
				SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
				anim = obj.gameObject.transform.FindChild("boss03").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			case 7:
				SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BossAppear);
				anim = obj.gameObject.transform.FindChild("boss04").GetComponent<tk2dSpriteAnimator>();
				anim.Sprite.SortingOrder = (adjustHumanPositionLength - 1 ) - randomDepth;
				break;
			}
		}
	}

	/// <summary>
	/// Runs only if MadeManTileIsShow for this button is not already set, and sets it, so repeated
	/// gray presses add no further tiles while the flag stays true.
	/// </summary>
	void AddMadeManTile(int type) {
		if (!GameManager.Single.MadeManTileIsShow [type]) {
			GameManager.Single.MadeManTileIsShow[type] = true;

			GameObject textObj = null;
			if(type == 0) {
				// The tile spawns 1.5 units above and 0.4 left of the button.
				textObj = Instantiate(madeManTileText, items[type].transform.position + Vector3.up * 1.5f + Vector3.left * 0.4f, Quaternion.identity) as GameObject;
			}
			else {
				textObj = Instantiate(madeManTileText, items[type].transform.position + Vector3.up * 1.5f + Vector3.left * 0.4f, Quaternion.identity) as GameObject;
			}
			MadeManTile madeManTileCS = textObj.GetComponent<MadeManTile>();
			// Test codes 1 to 3 become tile text indices 0 to 2; code 0, meaning nothing failed,
			// only logs an empty string.
			switch(GetBtnIsActive_test(type)) {
			case 0:
				GameManager.Single.Log(string.Empty);
				break;
			case 1:
				madeManTileCS.SetTileText(type, 0);
				break;
			case 2:
				madeManTileCS.SetTileText(type, 1);
				break;
			case 3:
				madeManTileCS.SetTileText(type, 2);
				break;
			}
		}
	}

	/// <summary>
	/// Registered as the start callback on all five masks in Awake, so any pre-start behavior added
	/// here applies to every button.
	/// </summary>
	void pressBuduiBtnStartCallback() {

	}

}
