/*
 * Lets the player drag a button sideways at its starting screen height and shows the explanation
 * for whichever unit or building button it is over. While dragging, Update checks unit positions
 * first and then building positions. In humanAndBuildingExplains the unit explanations come first
 * and the building explanations follow them. Releasing over a match keeps the explanation for two
 * seconds; otherwise the button snaps back at once. Pressing again cancels a pending hide.
 */
using UnityEngine;
using System;

public class YiDongBtnCallback : MonoBehaviour
{
	public tk2dUIItem yiDongBtn;
	private bool isDragging;
	private float yiDongBtnX;
	private float yiDongBtnY;
	public GameObject[] humanAndBuildingExplains;
	private bool isDirection;

	void Start()
	{
		// The starting screen position is kept so dragging can hold y fixed and a release can send
		// the button back.
		yiDongBtnY = Camera.main.WorldToScreenPoint(yiDongBtn.transform.position).y;
		yiDongBtnX = Camera.main.WorldToScreenPoint(yiDongBtn.transform.position).x;
		isDirection = false;
	}

	void Update()
	{
		if (isDragging) {
			if (BuDuiBtnPosition4Index(yiDongBtn.transform.position) != -1) {
				GameManager.Single.Log("BuDuiBtnPosition4Index" + BuDuiBtnPosition4Index(yiDongBtn.transform.position));
			} else if (BuildingBtnPosition4Index(yiDongBtn.transform.position) != -1) {
				GameManager.Single.Log("BuildingBtnPosition4Index" + BuildingBtnPosition4Index(yiDongBtn.transform.position));
			} else {
				isDirection = false;
				foreach (GameObject explain in humanAndBuildingExplains) {
					explain.SetActive(false);
				}
			}

			// Only the mouse x is used; z 9 is the distance from the camera at which the screen
			// point is converted to world space.
			yiDongBtn.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, yiDongBtnY, 9.0f));
		}


	}

	void PressYiDongBtnDown()
	{

		GameManager.Single.Log("Down");
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		isDragging = true;
		if (IsInvoking("HideExplains")) {
			CancelInvoke("HideExplains");
			Debug.LogError("取消了，取消了，取消了");
		}

	}

	void PressYiDongBtnUp()
	{
		GameManager.Single.Log("U牌");
		isDragging = false;
		if (isDirection) {
			Invoke("HideExplains", 2.0f);
		} else {
			yiDongBtn.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(yiDongBtnX, yiDongBtnY, 9.0f));
			foreach (GameObject explain in humanAndBuildingExplains) {
				explain.SetActive(false);
			}
		}
	}

	int BuDuiBtnPosition4Index(Vector3 position)
	{
		int count = GameManager.Single.BuDuiBtnPosition.Count;
		for (int i = 0; i < count; i++) {
			// A match needs the button x to be strictly within tileSensitivity of the target x on
			// either side; the first match in list order wins.
			if (yiDongBtn.transform.position.x + ConfigData.tileSensitivity > GameManager.Single.BuDuiBtnPosition[i].x) {
				if (yiDongBtn.transform.position.x - ConfigData.tileSensitivity < GameManager.Single.BuDuiBtnPosition[i].x) {
					humanAndBuildingExplains[i].SetActive(true);
					isDirection = true;
					if (i == 0) {
						// The first explanation is placed 0.5 to the right of its button, and the
						// others 0.4 to the left.
						humanAndBuildingExplains[i].transform.position = new Vector3(GameManager.Single.BuDuiBtnPosition[i].x + 0.5f, -1, -1);
					} else {
						humanAndBuildingExplains[i].transform.position = new Vector3(GameManager.Single.BuDuiBtnPosition[i].x - 0.4f, -1, -1);
					}

					return i;
				}
			}
		}
		return -1;
	}

	int BuildingBtnPosition4Index(Vector3 position)
	{
		int count = GameManager.Single.BuildingBtnPosition.Count;
		int buDuiCount = GameManager.Single.BuDuiBtnPosition.Count;
		GameManager.Single.Log(count);
		GameManager.Single.Log(buDuiCount);
		for (int i = 0; i < count; i++) {
			if (yiDongBtn.transform.position.x + ConfigData.tileSensitivity > GameManager.Single.BuildingBtnPosition[i].x) {
				if (yiDongBtn.transform.position.x - ConfigData.tileSensitivity < GameManager.Single.BuildingBtnPosition[i].x) {
					isDirection = true;
					// Building explanations are offset by the unit count, so with 3 unit buttons
					// building 0 uses explanation 3 and the method returns 3.
					humanAndBuildingExplains[buDuiCount + i].SetActive(true);
					humanAndBuildingExplains[buDuiCount + i].transform.position = new Vector3(GameManager.Single.BuildingBtnPosition[i].x - 0.4f, -1, -1);

					return i + buDuiCount;
				}
			}
		}
		return -1;
	}

	void HideExplains()
	{
		yiDongBtn.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(yiDongBtnX, yiDongBtnY, 9.0f));
		foreach (GameObject explain in humanAndBuildingExplains) {
			explain.SetActive(false);
		}
	}
}
