/*
 * Runs the pause panel. ShowPause drops its four labels in from above one after another, and the
 * button callbacks resume, reload, return to the main menu or open the more-games plug-in. Each
 * label's drop starts from where the previous one landed, chained through OnComplete from Action01
 * to Action03. The tweens use a time-scale-independent update, so they still play while
 * Time.timeScale is 0.
 */
using UnityEngine;
using Holoville.HOTween;

public class PauseGamenBtnsCallback : MonoBehaviour
{
    public GameObject pauseObj;
    public GameObject moreGamesChar;
    public GameObject continueChar;
    public GameObject resumeChar;
    public GameObject mainmenuChar;
    private Vector3 moreGamesCharRealityPosition;
    private Vector3 continueCharRealityPosition;
    private Vector3 resumeCharRealityPosition;
    private Vector3 mainmenuCharRealityPosition;
    void Awake()
    {
        HOTween.Init(true, true, true);
        // Resting positions the labels drop to; ShowPause and the Action methods read them.
        moreGamesCharRealityPosition = new Vector3(0, -1.9f, 0);
        continueCharRealityPosition = new Vector3(0, -0.15f, 0);
        resumeCharRealityPosition = new Vector3(0, -0.75f, 0);
        mainmenuCharRealityPosition = new Vector3(0, -1.3f, 0);

    }
    void Start()
    {
       

    }
    void Update()
    {
        
    }
    
    // 按下重置按键的回调函数
    void PressResetBtnCallback()
    {
        GameManager.Single.GotoLoading();
    }
    void PressContinueBtnCallback()
    {
        // Hides the panel by scaling it to zero rather than deactivating it.
        pauseObj.transform.localScale = Vector3.zero;
        //暂停的关键
        Time.timeScale = 1.0f;
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }
    // 按下主菜单按键的回调函数
    void PressMainMenuBtnCallback()
    {
        GameManager.Single.GotoMainMenu();
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }
    // 按下链接GOOGLE PLAY商店按键的回调函数
    void PressMoreGameBtnCallback()
    {
        moregamesplug.moregamesb();
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }
    // 按下关闭按键的回调函数
    void PressCloseBtnCallback()
    {
        pauseObj.transform.localScale = Vector3.zero;
        Time.timeScale = 1.0f;
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }
    private void DropAction(GameObject obj, Vector3 positon, float dt)
    {
        // The false argument makes the target an absolute position, and the time-scale-independent
        // update lets the elastic drop run during pause.
        TweenParms tp = new TweenParms().Prop("position", positon  , false).Ease(EaseType.EaseInOutElastic).UpdateType(UpdateType.TimeScaleIndependentUpdate);
        HOTween.To(obj.transform, dt, tp);

        
    }
    public void ShowPause()
    {
        //先把位置放到正确的初始状态
        //设置位置
        moreGamesChar.transform.position = new Vector3(moreGamesCharRealityPosition.x, 4, moreGamesCharRealityPosition.z);
        continueChar.transform.position = new Vector3(continueCharRealityPosition.x, 4, continueCharRealityPosition.z);
        resumeChar.transform.position = new Vector3(resumeCharRealityPosition.x, 4, resumeCharRealityPosition.z);
        mainmenuChar.transform.position = new Vector3(mainmenuCharRealityPosition.x, 4, mainmenuCharRealityPosition.z);
        // Only continueChar starts now; the OnComplete of its 0.4 second drop starts the next
        // label.
        HOTween.To(continueChar.transform, 0.4f, new TweenParms().Prop("position", continueCharRealityPosition , false).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(Action01));
    }
    protected void Action01()
    {
        // Starts from where continueChar landed, so resumeChar seems to slide out below it, from y
        // -0.15 to -0.75.
        resumeChar.transform.position = continueChar.transform.position;
        HOTween.To(resumeChar.transform, 0.3f, new TweenParms().Prop("position", resumeCharRealityPosition , false).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(Action02));
    }
    protected void Action02()
    {
        // Same hand-off from -0.75 down to -1.3; Action03 then moves moreGamesChar from -1.3 to
        // -1.9 with no further callback.
        mainmenuChar.transform.position = resumeChar.transform.position;
        HOTween.To(mainmenuChar.transform, 0.3f, new TweenParms().Prop("position", mainmenuCharRealityPosition , false).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(Action03));
    }
    protected void Action03()
    {
        moreGamesChar.transform.position = mainmenuChar.transform.position;
        HOTween.To(moreGamesChar.transform, 0.3f, new TweenParms().Prop("position", moreGamesCharRealityPosition , false).UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }
}
