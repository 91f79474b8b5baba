/*
 * Restores normal time scale, then one second later asynchronously loads the scene for the current
 * pattern.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{

	void Start()
	{
		//更改时间倒速
		Time.timeScale = 1.0f;
		Invoke("LoadGame", 1.0f);
	}

	void Update()
	{
	}

	void LoadGame()
	{
		//判断玩家当前选择的身份
		if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
			GameManager.Single.Log("进入游戏");
			Application.LoadLevelAsync(3);
		} else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
			GameManager.Single.Log("进入游戏");
			Application.LoadLevelAsync(4);
		}
	}
}
