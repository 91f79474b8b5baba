using UnityEngine;
using System;

public class YiDongBtnCallback : MonoBehaviour
{
	public tk2dUIItem yiDongBtn;
	private bool flag;
	private float yiDongBtnX;
	private float yiDongBtnY;
	public GameObject[] humanAndBuildingExplains;
	private bool isDirection;

	void Start()
	{
		yiDongBtnY = Camera.main.WorldToScreenPoint(yiDongBtn.transform.position).y;
		yiDongBtnX = Camera.main.WorldToScreenPoint(yiDongBtn.transform.position).x;
		isDirection = false;
	}

	void Update()
	{
		if (flag) {
			if (BuDuiBtnPosition4Index(yiDongBtn.transform.position) != -1) {
				GameManager.Single.Log("BuDuiBtnPosition4Index" + BuDuiBtnPosition4Index(yiDongBtn.transform.position));
			} else if (BuildingBtnPosition4Index(yiDongBtn.transform.position) != -1) {
				GameManager.Single.Log("BuildingBtnPosition4Index" + BuildingBtnPosition4Index(yiDongBtn.transform.position));
			} else {
				isDirection = false;
				foreach (GameObject game in humanAndBuildingExplains) {
					game.SetActive(false);
				}
			}

			yiDongBtn.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, yiDongBtnY, 9.0f));
		}


	}

	void PressYiDongBtnDown()
	{

		GameManager.Single.Log("Down");
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		flag = true;
		if (IsInvoking("aaa")) {
			CancelInvoke("aaa");
			Debug.LogError("取消了，取消了，取消了");
		}

	}

	void PressYiDongBtnUp()
	{
		GameManager.Single.Log("U牌");
		flag = false;
		if (isDirection) {
			Invoke("aaa", 2.0f);
		} else {
			yiDongBtn.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(yiDongBtnX, yiDongBtnY, 9.0f));
			foreach (GameObject game in humanAndBuildingExplains) {
				game.SetActive(false);
			}
		}
	}

	int BuDuiBtnPosition4Index(Vector3 position)
	{
		int count = GameManager.Single.BuDuiBtnPosition.Count;
		for (int i = 0; i < count; i++) {
			if (yiDongBtn.transform.position.x + 0.15f > GameManager.Single.BuDuiBtnPosition[i].x) {
				if (yiDongBtn.transform.position.x - 0.15f < GameManager.Single.BuDuiBtnPosition[i].x) {
					humanAndBuildingExplains[i].SetActive(true);
					isDirection = true;
					if (i == 0) {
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
		int count1 = GameManager.Single.BuDuiBtnPosition.Count;
		GameManager.Single.Log(count);
		GameManager.Single.Log(count1);
		for (int i = 0; i < count; i++) {
			if (yiDongBtn.transform.position.x + 0.15f > GameManager.Single.BuildingBtnPosition[i].x) {
				if (yiDongBtn.transform.position.x - 0.15f < GameManager.Single.BuildingBtnPosition[i].x) {
					isDirection = true;
					humanAndBuildingExplains[count1 + i].SetActive(true);
					humanAndBuildingExplains[count1 + i].transform.position = new Vector3(GameManager.Single.BuildingBtnPosition[i].x - 0.4f, -1, -1);

					return i + count1;
				}
			}
		}
		return -1;
	}

	void aaa()
	{
		yiDongBtn.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(yiDongBtnX, yiDongBtnY, 9.0f));
		foreach (GameObject game in humanAndBuildingExplains) {
			game.SetActive(false);
		}
	}
}
