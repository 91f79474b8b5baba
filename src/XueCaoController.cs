/*
 * Keeps two blood bars in step with GameManager.CurHumanBlood as a fraction of the current level's
 * homeBlood. The human bar shows that ratio and the zombie bar shows its complement. UpdateXueCao
 * applies a signed change and then checks for the end of the game. A ratio at or above 1 shows the
 * win UI and pauses time, and a ratio at or below 0 pauses time and shows the lose panel.
 */
using UnityEngine;

public class XueCaoController : MonoBehaviour {

    public tk2dUIProgressBar humanBar;
    public tk2dUIProgressBar zombieBar;
	public GameObject winObj;
	public GameObject loseObj;
	void Start () {
        // Example: 300 out of 1000 gives the human bar 0.3 and the zombie bar 0.7.
        float bloodRatio = GameManager.Single.CurHumanBlood / ConfigData.homeBlood[GameManager.Single.CurLevel - 1];
        humanBar.Value = bloodRatio;
        zombieBar.Value = 1 - bloodRatio;
      
    }
	
	void Update () {
	   
	}


    void UpdateXueCao(float blood)
    {
        // A positive amount raises the human bar and lowers the zombie bar.
        GameManager.Single.CurHumanBlood = GameManager.Single.CurHumanBlood + blood;
        float bloodRatio = GameManager.Single.CurHumanBlood / ConfigData.homeBlood[GameManager.Single.CurLevel - 1];
        humanBar.Value = bloodRatio;
        zombieBar.Value = 1 - bloodRatio;
		if(humanBar.Value>=1)
		{	
			// The win UI is spawned only if neither clone name exists, so repeated calls don't
			// stack windows. Time is paused either way.
			if(GameObject.Find("UI_GameWin(Clone)") ==null &&  GameObject.Find("UI_GameWin_orcs(Clone)") ==null )
			{
			    SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.GameWin);
			    Instantiate(winObj, Vector3.zero, Quaternion.identity);
			}
			Time.timeScale = 0;
		}else if(humanBar.Value <= 0)
		{
			Debug.LogError("失败了");
			Time.timeScale = 0;
			// Sets the lose panel's scale to one and then calls its ShowLose.
			loseObj.transform.localScale = Vector3.one;
			SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.GameLose);
			GameManager.Single.IsLose = true;
			//调用GameLose界面的回调方法
			GameLoseBtnsCallback gameLoseBtnsCb = loseObj.GetComponent<GameLoseBtnsCallback>();
			gameLoseBtnsCb.ShowLose();
		}
    }

}
