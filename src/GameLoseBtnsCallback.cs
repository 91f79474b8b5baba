/*
 * Runs the lose screen. ShowLose spawns a resource, lifts four labels to y 4, then drops them into
 * place one after another, with each tween's completion starting the next. The tweens use
 * time-scale-independent updates, so they still play when timeScale is 0. Each button handler
 * plays a click sound and then changes scene through GameManager, calls moregamesplug.moregamesb,
 * or opens the shop by scaling it up and playing a door animation.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameLoseBtnsCallback : MonoBehaviour {

    public GameObject moreGamesChar;
    public GameObject tryGainChar;
    public GameObject shopChar;
    public GameObject mainmenuChar;

    /// <summary>
    /// Resting positions for the four labels, set in Awake. ShowLose keeps their x and z and starts
    /// them from y 4.
    /// </summary>
    private Vector3 moreGamesCharRealityPosition;
    private Vector3 tryGainCharRealityPosition;
    private Vector3 shopCharRealityPosition;
    private Vector3 mainmenuCharRealityPosition;
    public GameObject shopObj;//显示商店用
	void Awake () {

        // Initializes HOTween before this class creates any tween.
        HOTween.Init(true, true, true);
        moreGamesCharRealityPosition = new Vector3(0, -1.8f, 0);
        tryGainCharRealityPosition = new Vector3(0, -0.15f, 0);
        // The shop label rests at x 5000, far from the x of 0 used by the other three labels.
        shopCharRealityPosition = new Vector3(5000, -0.7f, 0);
        mainmenuCharRealityPosition = new Vector3(0, -1.25f, 0);
	}
	
	void Start () {

	}
	

	void Update () {
	
	}
    /// <summary>
    /// Here GotoMainMenu runs before the click sound; the other handlers play the sound first.
    /// </summary>
    private void PressMainMenuBtn()
    {
        GameManager.Single.GotoMainMenu();
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }

    private void PressMoreGamesBtn()
    {
        moregamesplug.moregamesb();
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }

    private void PressTryBtn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        GameManager.Single.GotoLoading();
    }

    private void PressStoreBtn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        GameManager.Single.Log("shop shop");

        // Showing the shop means scaling it to one. GameObject.Find needs an active object named
        // OpenDoor02 in the scene, or go is null.
        shopObj.transform.localScale = Vector3.one;//显示商店
        GameObject go = GameObject.Find("OpenDoor02");
        OpenDoor openDoor = go.GetComponent<OpenDoor>();
        openDoor.PlayDoorAni();
    }

    /// <summary>
    /// Tweens obj to the given position over dt seconds with an overshooting ease-out, unaffected
    /// by timeScale.
    /// </summary>
    private void DropAction(GameObject obj, Vector3 positon, float dt)
    {
        TweenParms parms = new TweenParms();
        parms.Prop("position", positon);
        parms.Ease(EaseType.EaseOutBack);
        parms.UpdateType(UpdateType.TimeScaleIndependentUpdate);

        HOTween.To(obj.transform, dt, parms);
    }

    public void ShowLose()
    {
        // Loads the resource named housead and spawns a copy each time ShowLose runs.
        Instantiate(Resources.Load("housead"));

        //清零
        moreGamesChar.transform.position = new Vector3(moreGamesCharRealityPosition.x, 4, moreGamesCharRealityPosition.z);
        tryGainChar.transform.position = new Vector3(tryGainCharRealityPosition.x, 4, tryGainCharRealityPosition.z);
        shopChar.transform.position = new Vector3(shopCharRealityPosition.x, 4, shopCharRealityPosition.z);
        mainmenuChar.transform.position = new Vector3(mainmenuCharRealityPosition.x, 4, mainmenuCharRealityPosition.z);

        //行动
        HOTween.To(tryGainChar.transform, 0.6f, new TweenParms().Prop("position", tryGainCharRealityPosition).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(Action01));
    }

    /// <summary>
    /// Second step of the chain: the shop label jumps to where the try label landed, then tweens
    /// for 0.5 s to its own resting position. Action02 and Action03 repeat this pattern, so the
    /// order is try, shop, main menu, more games.
    /// </summary>
    protected void Action01()
    {
        shopChar.transform.position = tryGainChar.transform.position;
        HOTween.To(shopChar.transform, 0.5f, new TweenParms().Prop("position", shopCharRealityPosition).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(Action02));
    }

    protected void Action02()
    {
        mainmenuChar.transform.position = shopChar.transform.position;
        HOTween.To(mainmenuChar.transform, 0.5f, new TweenParms().Prop("position", mainmenuCharRealityPosition).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(Action03));
    }

    protected void Action03()
    {
        // Last step; with no OnComplete, the chain stops here.
        moreGamesChar.transform.position = mainmenuChar.transform.position;
        HOTween.To(moreGamesChar.transform, 0.5f, new TweenParms().Prop("position", moreGamesCharRealityPosition).UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }
}
