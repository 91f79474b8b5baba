/*
 * Handles button presses for both the role-select screen and the main menu, with IsSelectRole
 * telling which screen this instance serves. Each handler plays a click effect and then switches
 * scenes through GameManager, stores the chosen pattern, or drives the settings panel. The
 * settings panel opens by resetting it and its back button above the screen and tweening both down
 * with HOTween. It closes by tweening them back up, and HideSetPanel deactivates the panel only
 * once the outgoing tween completes. The music and sound toggles flip paired on/off sprites and
 * write the matching flag to GameManager.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MainMenuBtnCallback : MonoBehaviour
{
	//管理背景音乐
	public tk2dSprite musicTurnOn;
	public tk2dSprite musicTurnOff;
	//管理游戏音效
	public tk2dSprite soundTurnOn;
	public tk2dSprite soundTurnOff;
	//背景
	public GameObject ui_set;
	//管理身份图标
	public GameObject knightIcon;
	public GameObject orcIcon;

	//是否选择身份
	public bool IsSelectRole;
	public GameObject setBackBtn;
	public GameObject ui_setObj;

	void Start()
	{
		//开启HOTween
		HOTween.Init(true, true, true);

		// On the main menu the icon follows the current pattern: Resistance shows the knight and
		// Occupy shows the orc; any other pattern leaves both icons as they are in the scene.
		if (!IsSelectRole) {
			//更改身份图标
			if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance) {
				knightIcon.SetActive(true);
				orcIcon.SetActive(false);
			} else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy) {
				knightIcon.SetActive(false);
				orcIcon.SetActive(true);
			}
		}
	}

	void Update()
	{
	}

	void PressDownPlayBtn()//开始游戏
	{
		GameManager.Single.Log("PressDownPlayBtn");
		Application.LoadLevel(4);
		SoundManager.Single.PlayMenuEffect();
	}

	void PressDownKnightBtn()//选择骑士身份
	{
		GameManager.Single.CurPattern = GameManager.Pattern.Resistance;
		SoundManager.Single.PlayMenuEffect();
		GameManager.Single.GotoMainMenu();
	}

	void PressDownOrcBtn()//选择兽人身份
	{
		GameManager.Single.CurPattern = GameManager.Pattern.Occupy;
		SoundManager.Single.PlayMenuEffect();
		GameManager.Single.GotoMainMenu();
	}

	void PressDownMoreGameBtn()
	{
		GameManager.Single.Log("PressDownMoreGameBtn");
		SoundManager.Single.PlayMenuEffect();
	}

	void PressDownSetBtn()
	{
		ui_set.SetActive(true);

		//设置按钮的状态
		SetMusic(GameManager.Single.MusicIsTurnOn);
		SetSound(GameManager.Single.SoundIsTurnOn);

		SoundManager.Single.PlayMenuEffect();
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Chain);


		// These start positions are the same ones the close tweens end at, so a reopened panel
		// always slides in from the same off-screen spot.
		ui_setObj.transform.position = new Vector3(0, 4.3f, 0);
		setBackBtn.transform.position = new Vector3(0, 3.6f, -2);
		HOTween.To(ui_setObj.transform, 1, new TweenParms().Prop("position", new Vector3(0, 0.23f, 0), false).Ease(EaseType.EaseOutBack));
		// The back button ends at z -2 on the role-select screen and at z -4 on the main menu; its
		// tween runs 0.1 seconds longer than the panel's.
		if (IsSelectRole) {
			HOTween.To(setBackBtn.transform, 1.1f, new TweenParms().Prop("position", new Vector3(0, -0.5f, -2), false).Ease(EaseType.EaseOutBack));
		} else {
			HOTween.To(setBackBtn.transform, 1.1f, new TweenParms().Prop("position", new Vector3(0, -0.5f, -4), false).Ease(EaseType.EaseOutBack));
		}

	}

	protected void MoveSetBackBtnUp()
	{
		HOTween.To(setBackBtn.transform, 1, new TweenParms().Prop("position", new Vector3(0, 2.1f, 0), false).Ease(EaseType.EaseOutBack));
	}

	void PressDownHowToPlayBtn()
	{
		GameManager.Single.Log("PressDownHowToPlayBtn");
		SoundManager.Single.PlayMenuEffect();
	}

	void PressDownSecenSelectBtn()//返回身份选择界面
	{
		GameManager.Single.Log("PressDownSecenSelectBtn");
		SoundManager.Single.PlayMenuEffect();
	}

	void PressDownCloseBtn_Set()
	{

		// The panel stays active while it slides out and is hidden only in the OnComplete
		// callback; the 0.05 second delay lets the back button start moving first.
		HOTween.To(ui_setObj.transform, 1, new TweenParms().Prop("position", new Vector3(0, 4.3f, 0), false).Ease(EaseType.EaseInBack).Delay(0.05f)
		           .OnComplete(HideSetPanel));
		HOTween.To(setBackBtn.transform, 1, new TweenParms().Prop("position", new Vector3(0, 3.6f, -2), false).Ease(EaseType.EaseInBack));
		SoundManager.Single.PlayMenuEffect();
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Chain);

	}

	protected void HideSetPanel()
	{
		ui_set.SetActive(false);
	}

	void PressDownMusicBtn()
	{
		SoundManager.Single.PlayMenuEffect();
		// The active sprite is the source of the current state: if the on sprite is showing, music
		// is turned off. The menu BGM is paused or resumed only on the main menu, not on the
		// role-select screen.
		if (musicTurnOn.gameObject.activeInHierarchy) {
			musicTurnOn.gameObject.SetActive(false);
			musicTurnOff.gameObject.SetActive(true);
			GameManager.Single.MusicIsTurnOn = false;
			if (!IsSelectRole) {
				SoundManager.Single.PauseMenuBGM();
			}
		} else {
			musicTurnOn.gameObject.SetActive(true);
			musicTurnOff.gameObject.SetActive(false);
			GameManager.Single.MusicIsTurnOn = true;
			if (!IsSelectRole) {
				SoundManager.Single.UnPauseMenuBGM();
			}
		}
	}

	void PressDownSoundBtn()
	{
		SoundManager.Single.PlayMenuEffect();
		if (soundTurnOn.gameObject.activeInHierarchy) {
			soundTurnOn.gameObject.SetActive(false);
			soundTurnOff.gameObject.SetActive(true);
			GameManager.Single.SoundIsTurnOn = false;
		} else {
			soundTurnOn.gameObject.SetActive(true);
			soundTurnOff.gameObject.SetActive(false);
			GameManager.Single.SoundIsTurnOn = true;
		}
	}

	void PressDownBackBtn()
	{
		SoundManager.Single.PlayMenuEffect();
		GameManager.Single.GotoSelectRole();
	}

	//设置音乐
	void SetMusic(bool isTurnOn)
	{
		musicTurnOn.gameObject.SetActive(isTurnOn);
		musicTurnOff.gameObject.SetActive(!isTurnOn);
	}
	//设置音效
	void SetSound(bool isTurnOn)
	{
		soundTurnOn.gameObject.SetActive(isTurnOn);
		soundTurnOff.gameObject.SetActive(!isTurnOn);
	}
}
