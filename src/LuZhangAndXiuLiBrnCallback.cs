/*
 * Drives two one-use helpers on the battle screen, a LuZhang and a XiuLiGong, from their buttons.
 * A purchase flag in GameManager.Single gates each use. Using a helper clears its flag and grays
 * its button. Pressing a button without the purchase pauses the game and spawns a BuyLXTile
 * prompt. The XiuLiGong runs as a chain of callbacks: PressXiuLiBtn tweens it right,
 * completeCallBack1 starts the work clip, HandleAnimationCompletedEvent heals the home on each
 * completed clip and after ConfigData.maxXiuLiNum of them tweens it back, and completeCallBack2
 * idles it and clears xiuLiIsWorking so the button works again.
 */
using UnityEngine;
using Holoville.HOTween;

public class LuZhangAndXiuLiBrnCallback : MonoBehaviour
{
    public tk2dSpriteAnimator xiuLiGongAnimate;
    /// <summary>
    /// Counts completed clips during the current XiuLiGong visit; it is reset to zero when the
    /// XiuLiGong leaves.
    /// </summary>
    int curXiuLiNum;
    public GameObject addXiuLiGongPosition;
    public GameObject xiuLiGongTargetPosition;
    XiuLiGong curXiuLiGong;
    public tk2dSprite luZhang;
    public tk2dSlicedSprite xiuLiBtn;
    public tk2dSlicedSprite luZhangBtn;
    public GameObject buyLXTileText;
    /// <summary>
    /// True from the moment the XiuLiGong is sent out until completeCallBack2 runs; meanwhile it
    /// blocks both a second use and the purchase prompt.
    /// </summary>
    protected bool xiuLiIsWorking;
    /// <summary>
    /// Wraps the animator so that assigning CurStatus records the state and also sets facing and
    /// clip; the position is moved by the outer class's tweens, not here.
    /// </summary>
    private class XiuLiGong
    {

        private tk2dSpriteAnimator xiuLiGongAnimate;
        private XiuLiGongStatus curStatus;
        public enum XiuLiGongStatus { Idle, MoveRight, MoveLeft, Work };
        public enum MoveDir { Left, Right };
        public XiuLiGong(tk2dSpriteAnimator animator)
        {
            this.xiuLiGongAnimate = animator;
        }
        public tk2dSpriteAnimator XiuLiGongAnimate
        {
            get { return this.xiuLiGongAnimate; }
        }
        public XiuLiGongStatus CurStatus
        {
            get { return curStatus; }
            // Every assignment reruns the switch, so setting the same status again restarts its
            // clip.
            set
            {
                curStatus = value;
                switch (curStatus)
                {
                    case XiuLiGongStatus.Idle:
                        xiuLiGongAnimate.Stop();
                        break;
                    case XiuLiGongStatus.MoveLeft:
                        XiuLiGongMove(MoveDir.Left);
                        xiuLiGongAnimate.Play("XiuLiGong_walk");
                        break;
                    case XiuLiGongStatus.MoveRight:
                        XiuLiGongMove(MoveDir.Right);
                        xiuLiGongAnimate.Play("XiuLiGong_walk");
                        break;
                    case XiuLiGongStatus.Work:
                        xiuLiGongAnimate.Play("XiuLiGong_work");
                        break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// Only sets facing: an x scale of -1 mirrors the sprite to face left, and 1 restores it.
        /// </summary>
        private void XiuLiGongMove(MoveDir dir)
        {
            if (dir == MoveDir.Left)
            {
                xiuLiGongAnimate.transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (dir == MoveDir.Right)
            {
                xiuLiGongAnimate.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
	// Use this for initialization
	void Awake () 
    {
        xiuLiIsWorking = false;
        HOTween.Init(true,true,true);
        curXiuLiGong = new XiuLiGong(xiuLiGongAnimate);
        // Both handlers are attached to the one animator, so they fire for any clip it plays or
        // completes, walk and work alike.
        curXiuLiGong.XiuLiGongAnimate.AnimationEventTriggered = HandleAnimationEvent;
        curXiuLiGong.XiuLiGongAnimate.AnimationCompleted = HandleAnimationCompletedEvent;
        // Starts at the spawn marker, idle, with the animation stopped.
        curXiuLiGong.XiuLiGongAnimate.transform.position = addXiuLiGongPosition.transform.position;
        curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.Idle;
        // Buttons for items not bought start gray; ShopBtnCallback turns them white on purchase.
        if (!GameManager.Single.IsBuyLuZhang)
        {
            luZhangBtn.color = Color.gray;
        }
        if (!GameManager.Single.IsBuyXiuLiGong)
        {
            xiuLiBtn.color = Color.gray;
        }
	}
	
    void Start()
    {
        
    }
	
    void Update()
    {
      
    }
    private void PressXiuLiBtn()
    {
        // Both conditions must hold: the item is bought and no visit is in progress.
        if (GameManager.Single.IsBuyXiuLiGong && (!xiuLiIsWorking))
        {
            // Consumes the purchase: the guard required xiuLiIsWorking false and IsBuyXiuLiGong
            // true, so these toggles set them to true and false.
            xiuLiIsWorking = !xiuLiIsWorking;
            GameManager.Single.IsBuyXiuLiGong = !GameManager.Single.IsBuyXiuLiGong;
            xiuLiBtn.color = Color.gray;
            GameManager.Single.Log("你用了修理工！！");
            curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.MoveRight;
            // Walks to xiuLiGongTargetPosition in a linear 2 second tween; on arrival
            // completeCallBack1 switches to the work clip.
            TweenParms xp = new TweenParms().Prop("position", xiuLiGongTargetPosition.transform.position).OnComplete(completeCallBack1).Ease(EaseType.Linear);
            HOTween.To(curXiuLiGong.XiuLiGongAnimate.gameObject.transform, 2, xp);
        }
        else if ((!GameManager.Single.IsShowLXTile) && (!xiuLiIsWorking))
        {
            // Reached only when no prompt is showing and no visit is in progress. Both branches
            // set IsShowLXTile, spawn a BuyLXTile at the origin and freeze time; they differ only
            // in the kind passed for the current pattern.
            if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
            {
                GameManager.Single.IsShowLXTile = true;
                GameManager.Single.Log("你还没有修理工！！");
                GameObject tileChar = Instantiate(buyLXTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCharComponent = tileChar.GetComponent<BuyLXTile>();
                tileCharComponent.SetTileChar(BuyLXTile.kind.LuZhang);
                // Freezes scaled game time while the prompt is up.
                Time.timeScale = 0;
            }
            else 
            {
                GameManager.Single.IsShowLXTile = true;
                GameManager.Single.Log("你还没有修理工！！");
                GameObject tileChar = Instantiate(buyLXTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCharComponent = tileChar.GetComponent<BuyLXTile>();
                tileCharComponent.SetTileChar(BuyLXTile.kind.XiuLi);
                Time.timeScale = 0;
            }
        }
        // Plays on every press, whichever branch ran, or if none did.
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        
    }
    private void PressLuZhangBtn()
    {
        // Usable only when bought and luZhangIsAppear is false; this method sets that flag but
        // never clears it.
        if (GameManager.Single.IsBuyLuZhang && !GameManager.Single.luZhangIsAppear)
        {
            GameManager.Single.IsBuyLuZhang = false;
            GameManager.Single.luZhangIsAppear = true;
            luZhangBtn.color = Color.gray;
            GameManager.Single.Log("你用了路障！！");
            // The LuZhang itself is set up by MessageManager.Single.InitLuZhangBlood.
            MessageManager.Single.InitLuZhangBlood();
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.LuZhang);
        }
        else if ((!GameManager.Single.IsShowLXTile) && (!GameManager.Single.luZhangIsAppear))
        {
            // Mirrors the prompt path of PressXiuLiBtn, but plays the click sound inside each
            // branch instead of after.
            if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance) 
            {
                GameManager.Single.IsShowLXTile = true;
                GameManager.Single.Log("你还没有路障！！");
                GameObject tileChar = Instantiate(buyLXTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCharComponent = tileChar.GetComponent<BuyLXTile>();
                tileCharComponent.SetTileChar(BuyLXTile.kind.Zhang);
                Time.timeScale = 0;
                SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
            }
            else 
            {
                GameManager.Single.IsShowLXTile = true;
                GameManager.Single.Log("你还没有路障！！");
                GameObject tileChar = Instantiate(buyLXTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCharComponent = tileChar.GetComponent<BuyLXTile>();
                tileCharComponent.SetTileChar(BuyLXTile.kind.Luzhang);
                Time.timeScale = 0;
                SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
            }
        } 
        

    }
    // 动画完成回调
    private void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        // Each completed clip counts as one repair and heals the home by
        // ConfigData.addHomeBlood4XiuLi, capped by AddHomeBlood. With a maxXiuLiNum of 3,
        // completions 1 and 2 restart the work clip and the third sends the XiuLiGong back.
        curXiuLiNum++;
        AddHomeBlood(ConfigData.addHomeBlood4XiuLi);
        if (curXiuLiNum < ConfigData.maxXiuLiNum)
        {
            curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.Work;
        }
        else
        {
            curXiuLiNum = 0;
            curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.MoveLeft;
            // The return trip goes to a fixed world position over 4 seconds, twice the outbound
            // time, and completeCallBack2 then ends the visit.
            TweenParms xp2 = new TweenParms().Prop("position", new Vector3(-4.60f, -0.54f, -1.0f)).OnComplete(completeCallBack2).Ease(EaseType.Linear);
            HOTween.To(curXiuLiGong.XiuLiGongAnimate.gameObject.transform, 4, xp2);
        }      
    }
    // 帧事件的回调
    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        // Frames tagged with the event text "work" play the repair sound, keeping the sound in
        // step with the clip.
        if (frame.eventInfo.Equals("work"))
        {
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.XiuLi);
        }
    }
    // 移动动画的回调
    private void completeCallBack1()
    {
        // Runs when the outbound tween finishes; from here HandleAnimationCompletedEvent drives
        // the repeats.
        curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.Work;
    }
    private void completeCallBack2()
    {
        // Clearing the flag here, after the return tween, is what lets PressXiuLiBtn run again.
        xiuLiIsWorking = false;
        curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.Idle;
    }

    private void pressXiuLiBtnEndCallback()
    {
        // Repeats the outbound walk of PressXiuLiBtn without checking or consuming the purchase.
        curXiuLiGong.CurStatus = XiuLiGong.XiuLiGongStatus.MoveRight;
        TweenParms xp = new TweenParms().Prop("position", xiuLiGongTargetPosition.transform.position).OnComplete(completeCallBack1).Ease(EaseType.Linear);
        HOTween.To(curXiuLiGong.XiuLiGongAnimate.gameObject.transform, 2, xp);
    }
    private void pressLuZhangBtnEndCallback()
    {
        MessageManager.Single.InitLuZhangBlood();
    }
    private void AddHomeBlood(float blood)
    {
        // Heals only up to ConfigData.initialHumanBlood: at or above it nothing is added, and
        // otherwise the amount is trimmed to the gap. With a cap of 100, health 95 and blood 10,
        // only 5 is passed on.
        if (GameManager.Single.CurHumanBlood >= ConfigData.initialHumanBlood)
        {
            return;
        }
        if (GameManager.Single.CurHumanBlood + blood >= ConfigData.initialHumanBlood)
        {
            blood = ConfigData.initialHumanBlood - GameManager.Single.CurHumanBlood;
        }
        MessageManager.Single.AddHomeBlood(blood);
    }
}
