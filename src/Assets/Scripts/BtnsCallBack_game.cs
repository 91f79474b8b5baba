/*
 * Handles the in-game HUD buttons. Awake sets the sound icon from GameManager's flags. Pause and
 * shop set Time.timeScale to 0 and show their overlay by scaling it to one. The speed button steps
 * an index through ConfigData.jiaSu.
 */
using UnityEngine;

public class BtnsCallBack_game : MonoBehaviour {

	public GameObject pauseObj;
	public GameObject shopObj; 
	public tk2dTextMesh jiaSuText;
	public tk2dUIItem yiDongBtn;
	public GameObject music_off;
	public GameObject music_on;

	private uint jiasuImgIndex = 1;

	void Awake() {
		// The icon shows "on" if either sound or music is enabled.
		if (GameManager.Single.SoundIsTurnOn || GameManager.Single.MusicIsTurnOn) {
			music_on.SetActive(true);
			music_off.SetActive(false);
		}
		else {
			music_on.SetActive(false);
			music_off.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {
	}

	void PressPauseBtn() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Chain);
		// With timeScale at 0, scaled deltaTime is zero, which freezes gameplay until something
		// restores the scale.
		Time.timeScale = 0;
		pauseObj.transform.localScale = Vector3.one;
		PauseGamenBtnsCallback pauseGameScript = pauseObj.GetComponent<PauseGamenBtnsCallback>();
		pauseGameScript.ShowPause();
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
	}
	
	protected void pressBtnStartCallback() {
		
	}
	protected void pressBtnEndCallback() {
	}

	void pressMusicBtn() {
		SoundManager.Single.PlayMenuEffect ();
		// Either flag being on switches both off; otherwise both go on, so after a press the two
		// flags always match.
		if (GameManager.Single.SoundIsTurnOn || GameManager.Single.MusicIsTurnOn) {
			GameManager.Single.MusicIsTurnOn = false;
			GameManager.Single.SoundIsTurnOn = false;
			music_off.SetActive(true);
			music_on.SetActive(false);
			SoundManager.Single.PauseGameBGM();
		} else {
			GameManager.Single.MusicIsTurnOn = true;	
			GameManager.Single.SoundIsTurnOn = true;
			music_off.SetActive(false);
			music_on.SetActive(true);
			SoundManager.Single.UnPauseGameBGM();
		}
	}

	void pressJiaSuBtn() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		// The index starts at 1 and wraps after 3. Presses therefore show X3, X4, X1, X2 in turn,
		// and ConfigData.jiaSu needs at least four entries.
		jiasuImgIndex ++;
		if (jiasuImgIndex >= 4) {
			jiasuImgIndex = 0;
		}
		jiaSuText.text = "X"+ (jiasuImgIndex + 1);
		Time.timeScale = ConfigData.jiaSu[jiasuImgIndex];
	}

	void PressShopBtn() {
		SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
		Time.timeScale = 0;
		shopObj.transform.localScale = Vector3.one;
		// Looked up by name on every press, so an object named "OpenDoor02" with an OpenDoor
		// component must exist in the scene.
		GameObject doorObj = GameObject.Find ("OpenDoor02");
		OpenDoor od = doorObj.GetComponent<OpenDoor> ();
		od.PlayDoorAni ();
	}
}
