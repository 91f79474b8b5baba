/*
 * Drives two slide-out panels, daZhaoObj and LXObj. PressArrowBtn_daZhao and PressArrowBtn_LX
 * toggle them with short HOTween moves. Update retracts an open panel after holdTime seconds,
 * using open-time counters kept on GameManager. While a panel is closed, Update blinks its sprite
 * if something is available: XP past a threshold, or a purchase flag.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ArrowbtnCallback : MonoBehaviour {

	public GameObject daZhaoObj;
	public GameObject LXObj;

	private bool daZhaoArrowBtnIsShow;
	private bool LXArrowBtnIsShow;
	/// <summary>
	/// Seconds a panel may stay open before Update retracts it.
	/// </summary>
	private float holdTime             = 5f;

	public tk2dSprite xp_sp;
	public tk2dSprite lx_sp;

	/// <summary>
	/// Half of one blink: every 0.5 s the sprite flips between clear and white, so a full blink
	/// takes 1 s.
	/// </summary>
	private float fadeTime             = 0.5f;
	/// <summary>
	/// Blink timer for xp_sp; curFadeTime01 is the separate one for lx_sp.
	/// </summary>
	private float curFadeTime          = 0f;
	private float curFadeTime01        = 0f;

	void Start () {
		curFadeTime = 0f;
		curFadeTime01 = 0f;
		HOTween.Init(true, true, true);
		GameManager.Single.ArrowBtnDownTime_daZhao = 0f;
		GameManager.Single.ArrowBtnDownTime_LX = 0f;
		daZhaoArrowBtnIsShow = false;
		LXArrowBtnIsShow = false;
	}

	void Update () {
		// The open time keeps adding up; once it reaches 5 s it is zeroed and the panel slides
		// back up.
		if (daZhaoArrowBtnIsShow) {
			GameManager.Single.ArrowBtnDownTime_daZhao += Time.deltaTime;
			if(GameManager.Single.ArrowBtnDownTime_daZhao >= holdTime) {
				GameManager.Single.ArrowBtnDownTime_daZhao = 0f;
				ArrowBtnUp_daZhao();
			}
		}
		if (LXArrowBtnIsShow) {
			GameManager.Single.ArrowBtnDownTime_LX += Time.deltaTime;
			if(GameManager.Single.ArrowBtnDownTime_LX >= holdTime) {
				GameManager.Single.ArrowBtnDownTime_LX = 0f;
				ArrowBtnUp_LX();
			}
		}

		// If the panel is open or no threshold is met, the sprite is forced back to white so it
		// never stays hidden.
		if (!daZhaoArrowBtnIsShow && DetectionXPNum()) {
			curFadeTime += Time.deltaTime;
			if(curFadeTime >= fadeTime) {
				curFadeTime = 0f;
				if(xp_sp.color == Color.clear) {
					xp_sp.color = Color.white;
				}
				else {
					xp_sp.color = Color.clear;
				}
			}
		}
		else {
			xp_sp.color = Color.white;
		}

		// Same blink for lx_sp, triggered by either purchase flag.
		if (!LXArrowBtnIsShow && (GameManager.Single.IsBuyLuZhang || GameManager.Single.IsBuyXiuLiGong)) {
			curFadeTime01 += Time.deltaTime;
			if(curFadeTime01 >= fadeTime) {
				curFadeTime01 = 0f;
				if(lx_sp.color == Color.clear) {
					lx_sp.color = Color.white;
				}
				else {
					lx_sp.color = Color.clear;
				}
			}
		}
		else {
			lx_sp.color = Color.white;
		}
	}

	/// <summary>
	/// Both closing paths zero the open-time counter, so each opening starts counting from zero.
	/// </summary>
	void PressArrowBtn_daZhao() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if (daZhaoArrowBtnIsShow) {
			GameManager.Single.ArrowBtnDownTime_daZhao = 0f;
			ArrowBtnUp_daZhao();
		}
		else {
			ArrowBtnDown_daZhao();
		}
	}

	void PressArrowBtn_LX() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		if (LXArrowBtnIsShow) {
			GameManager.Single.ArrowBtnDownTime_LX = 0f;
			ArrowBtnUp_LX();
		}
		else {
			ArrowBtnDown_LX();
		}
	}

	/// <summary>
	/// Slides the panel to y 2.6 over 0.3 s; false makes the vector an absolute target rather than
	/// an offset.
	/// </summary>
	void ArrowBtnUp_daZhao() {
		daZhaoArrowBtnIsShow = false;
		Vector3 v = new Vector3(daZhaoObj.transform.position.x, 2.6f, daZhaoObj.transform.position.z);
		HOTween.To(daZhaoObj.transform, 0.3f, new TweenParms().Prop("localPosition", v, false));
	}
	void ArrowBtnDown_daZhao() {
		daZhaoArrowBtnIsShow = true;
		Vector3 v = new Vector3(daZhaoObj.transform.position.x, 0.215f, daZhaoObj.transform.position.z);
		HOTween.To(daZhaoObj.transform, 0.3f, new TweenParms().Prop("localPosition", v, false));
	}

	/// <summary>
	/// The LX panel retracts to y 1.8 and moves faster, over 0.2 s.
	/// </summary>
	void ArrowBtnUp_LX() {
		LXArrowBtnIsShow = false;
		Vector3 v = new Vector3 (LXObj.transform.position.x, 1.8f, LXObj.transform.position.z);
		HOTween.To (LXObj.transform, 0.2f, new TweenParms ().Prop ("localPosition", v, false));
	}

	void ArrowBtnDown_LX() {
		LXArrowBtnIsShow = true;
		Vector3 v = new Vector3 (LXObj.transform.position.x, 0.215f, LXObj.transform.position.z);
		HOTween.To (LXObj.transform, 0.2f, new TweenParms ().Prop ("localPosition", v, false));
	}

	/// <summary>
	/// True once CurXPNum reaches any threshold. For example, with thresholds {100, 200} and 150 XP
	/// it returns at 100. An empty list gives false.
	/// </summary>
	bool DetectionXPNum() {
		foreach (int xp in ConfigData.daZhao_XP) {
			if(GameManager.Single.CurXPNum >= xp) {
				return true;
			}
		}

		return false;
	}
}
