/*
 * Runs a zombie's behaviour each physics step in one of two modes. Normally it walks left and
 * switches to ATTACK when LuZhang, Human or HumanHome colliders lie within AttackRange. Once
 * DropBlood receives the switch value, it turns, walks right and targets the Zombie and ZombieHome
 * layers instead. Stats come from ZombieData.Single by curType in Awake, and each CurStatus
 * assignment picks the tk2d clip. DropBlood tints the sprite red and moves to DIE at zero HP, and
 * animation frame events deliver attacks and end jumps.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
public class ZombieController : MonoBehaviour
{
    /// <summary>
    /// Seconds the red hit tint lasts before Update restores white.
    /// </summary>
    private const float intervalTime = 0.5f;
    public GameObject obj;
    public tk2dSpriteAnimator animaticSprite;
    public enum ZombieStatus
    {
        None,
        WALK,
        ATTACK,
        JUMP,
        DIE,
    };
    //当前僵尸类型
    public ZombieData.ZombieType curType;
    //最大HP
    private int maxHP;
    public int MaxHP
    {
        get
        {
            return maxHP;
        }
        set
        {
            maxHP = value;
        }
    }
    //当前HP
    private int curHP;
    public int CurHP
    {
        get
        {
            return curHP;
        }
        set
        {
            curHP = value;
        }
    }
    //移动速度
    private float moveSpeed;
    public float MoveSpeed
    {
        get
        {
            return moveSpeed;
        }
        set
        {
            moveSpeed = value;
        }
    }
    //攻击范围
    private float attackRange;
    public float AttackRange
    {
        get
        {
            return attackRange;
        }
        set
        {
            attackRange = value;
        }
    }
    //攻击力
    private int attackPower;
    public int AttackPower
    {
        get
        {
            return attackPower;
        }
        set
        {
            attackPower = value;
        }
    }
    private ZombieStatus curStatus;
    public ZombieStatus CurStatus
    {
        get
        {
            return curStatus;
        }
        // Every assignment calls Play for the new status. FixedUpdate assigns WALK or ATTACK each
        // step, so the same clip is requested repeatedly while a status holds. With no
        // animaticSprite, only the value is stored.
        set
        {
            curStatus = value;
            if (animaticSprite != null)
            {
                switch (curStatus)
                {
                    case ZombieStatus.WALK:
                        if (CurStatus != ZombieStatus.DIE)
                        {
                            animaticSprite.Play(ZombieData.Single.AnimationName_walk(curType));
                        }
                        break;
                    case ZombieStatus.ATTACK:
                        animaticSprite.Play(ZombieData.Single.AnimationName_attack(curType));
                        break;
                    case ZombieStatus.DIE:
                        // With the collider gone, this zombie drops out of other objects'
                        // linecasts. The completion callback wired in Awake then destroys obj when
                        // the clip completes.
                        DestroyObject(gameObject.GetComponent<Collider2D>());
                        animaticSprite.Play(ZombieData.Single.AnimationName_die(curType));
                        break;
                    // Only ZiBao and Hou have jump clips; for other types JUMP changes the status
                    // but not the clip.
                    case ZombieStatus.JUMP:
                        if (curType == ZombieData.ZombieType.ZiBao)
                        {
                            animaticSprite.Play("Bat_zibao");
                        }
                        else if (curType == ZombieData.ZombieType.Hou)
                        {
                            animaticSprite.Play("Werwolf_jump");
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// isAttacked and curTime time the red tint: the timer starts at the first hit, and hits during
    /// the tint do not restart it.
    /// </summary>
    private bool isAttacked;
    private float curTime;

    /// <summary>
    /// zombieIsJump blocks a new jump while one is in progress. zombieJumpIntervalTime counts
    /// walking time since the last jump ended and is compared with
    /// ConfigData.zombieJumpIntervalTime.
    /// </summary>
    private bool zombieIsJump;
    private float zombieJumpIntervalTime;


    public GameObject baoZha;

    /// <summary>
    /// Set by DropBlood's switch value and never cleared here; FixedUpdate and the attack event
    /// branch on it.
    /// </summary>
    private bool isBetray;

    void Awake()
    {
        // ZiBao starts in JUMP, so Logic_normal neither walks nor attacks until ZombieJumpComplete
        // sets WALK.
        if (curType == ZombieData.ZombieType.ZiBao)
        {
            CurStatus = ZombieStatus.JUMP;
            zombieIsJump = true;
            // The curved path moves the sprite child, not this transform. It runs from the child's
            // start, through a point 1.5 left and 2 up, to a point 5 left of the start, over 1.5
            // seconds.
            Vector3[] path = new Vector3[3];
            Vector3 posA = animaticSprite.gameObject.transform.position;
            path[0] = posA;
            path[1] = posA + Vector3.left * 1.5f + Vector3.up * 2;
            path[2] = posA + Vector3.left * 5f;
            TweenParms tweenParms = new TweenParms();
            tweenParms.Prop("position",
            new PlugVector3Path(path, PathType.Curved)
             .LockPosition(Axis.W)
            );
            tweenParms.Loops(1);
            tweenParms.OnComplete(ZombieJumpComplete);
            HOTween.To(animaticSprite.gameObject.transform, 1.5f, tweenParms);
        }
        else
        {
            CurStatus = ZombieStatus.WALK;
        }
        // Stats are loaded after the tween is created; ZombieJumpComplete reads AttackRange and
        // AttackPower only when the tween ends, by which time they are set.
        MaxHP = ZombieData.Single.MaxHP(curType);
        CurHP = MaxHP;
        MoveSpeed = ZombieData.Single.MoveSpeed(curType);
        AttackRange = ZombieData.Single.AttackRange(curType);
        AttackPower = ZombieData.Single.AttackPower(curType);

        // Any clip completing on animaticSprite runs the destroy handler, and frame events go to
        // HandleAnimationEvent.
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent_die;
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
    }

    // Use this for initialization
    void Start()
    {
        HOTween.Init(true, true, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Restores the normal colour once intervalTime (0.5 s) has passed since the hit that
        // started the tint.
        if (isAttacked)
        {
            curTime += Time.deltaTime;
            if (curTime >= intervalTime)
            {
                animaticSprite.Sprite.color = Color.white;
                isAttacked = false;
            }
        }
    }

    void FixedUpdate()
    {
        if (isBetray)
        {
            Logic_betray();
        }
        else
        {
            Logic_normal();
        }
    }

    /// <summary>
    /// A value of exactly 891005 is handled as a signal, not as damage: it mirrors the sprite,
    /// moves the sprite child to layer 10 and switches to betray mode. Any other value is
    /// subtracted from CurHP.
    /// </summary>
    public void DropBlood(int bloodNums)
    {
        if (bloodNums == 891005)
        {
            animaticSprite.gameObject.transform.localScale = new Vector3(-1, 1, 1f);
            animaticSprite.gameObject.layer = 10;
            isBetray = true;
        }
        else
        {
            GameManager.Single.Log("我我我我我我我我我受到了攻击");
            if (!isAttacked)
            {
                animaticSprite.Sprite.color = Color.red;
                isAttacked = true;
                curTime = 0;
            }

            // The killing hit does not lower CurHP. Instead it plays the death sound, enters DIE
            // and awards DropXPValue once, because the DIE check stops repeats. Example: CurHP 10
            // and bloodNums 10 give 0, so the zombie dies. Later hits fall through to the
            // subtraction.
            if (CurHP - bloodNums <= 0 && curStatus != ZombieStatus.DIE)
            {
                SoundManager.Single.PlaySoundDie_zombie(curType);

                CurStatus = ZombieStatus.DIE;
                MessageManager.Single.AddXPNum_message(ZombieData.Single.DropXPValue(curType));
            }
            else
            {
                CurHP = CurHP - bloodNums;
            }
        }
    }

    /// <summary>
    /// The frame event strings drive gameplay: "attack" plays the attack sound and hits targets in
    /// the current mode's direction, and "jumpend" finishes a leap.
    /// </summary>
    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        GameManager.Single.Log(clip.name);
        GameManager.Single.Log(frame.eventInfo);
        if (frame.eventInfo.Equals("attack"))
        {
            SoundManager.Single.PlaySoundAttack_zombie(curType);

            if (isBetray)
            {
                Attack_betray();
            }
            else
            {
                Attack_normal();
            }
        }
        if (frame.eventInfo.Equals("jumpend"))
        {
            // At the end of the jump clip the root moves 1.7 units left. Walking resumes unless
            // the zombie is dying, and the jump cooldown restarts from zero.
            transform.position += Vector3.left * 1.7f;
            if (curStatus != ZombieStatus.DIE)
            {
                CurStatus = ZombieStatus.WALK;
            }
            zombieIsJump = false;
            zombieJumpIntervalTime = 0;
        }
    }

    private void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
    }

    private void HandleAnimationCompletedEvent_die(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        Destroy(obj);
    }

    private void HandleAnimationCompletedEvent_jump(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
    }

    /// <summary>
    /// HOTween calls this when the ZiBao leap ends. The blast line is centred on this transform and
    /// spans AttackRange: with AttackRange 2 it runs from x+1 to x-1, and every Human collider on
    /// it gets DropBlood(AttackPower). Afterwards the zombie walks on with range 0.2 and power 15.
    /// </summary>
    private void ZombieJumpComplete()
    {
        if (curType == ZombieData.ZombieType.ZiBao && curStatus != ZombieStatus.DIE)
        {
            RaycastHit2D[] hits = Physics2D.LinecastAll(this.transform.position + Vector3.right * AttackRange * 0.5f, this.transform.position + Vector3.right * AttackRange * 0.5f + Vector3.left * AttackRange, 1 << LayerMask.NameToLayer("Human"));
            foreach (RaycastHit2D hit in hits)
            {
                Debug.LogError("自爆了自爆了");
                Debug.LogError(AttackPower);
                hit.collider.gameObject.SendMessage("DropBlood", this.AttackPower);
            }
            // The explosion spawns at the sprite child's position, where the tween left it, not at
            // this transform.
            Instantiate(baoZha, animaticSprite.gameObject.transform.position, Quaternion.identity);
            AttackRange = 0.2f;
            AttackPower = 15;
            CurStatus = ZombieStatus.WALK;
            GameManager.Single.Log("zibao is jumped!!");
        }
        else if (curType == ZombieData.ZombieType.Hou)
        {
            // Hou leaps are moved and resumed by the "jumpend" frame event; this branch only
            // clears the jump flag and cooldown.
            zombieIsJump = false;
            zombieJumpIntervalTime = 0;
            GameManager.Single.Log("zombie is jumped!!");
        }
    }

    //非反转计算
    private void Logic_normal()
    {
        // Three single linecasts, each running opposite to transform.right for AttackRange, choose
        // ATTACK if any of the three layers is hit. DIE and JUMP are left unchanged, so death and
        // leaps are not interrupted.
        if (curStatus != ZombieStatus.DIE && curStatus != ZombieStatus.JUMP)
        {
            bool hitLuZhang = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("LuZhang"));
            bool HitHuman = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("Human"));
            bool HitHuman_Home = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("HumanHome"));
            if (hitLuZhang || HitHuman || HitHuman_Home)
            {
                CurStatus = ZombieStatus.ATTACK;
            }
            else
            {
                CurStatus = ZombieStatus.WALK;
            }
        }
        if (curType == ZombieData.ZombieType.ZiBao)
        {
            Debug.DrawLine(transform.position + Vector3.right * AttackRange * 0.5f, transform.position + Vector3.right * AttackRange * 0.5f + Vector3.left * AttackRange, Color.red);
        }
        else
        {
            Debug.DrawLine(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, Color.red);
        }

        // The status is read after the checks above, so a zombie that has just switched to ATTACK
        // stops moving this step.
        if (CurStatus == ZombieStatus.WALK)
        {
            zombieJumpIntervalTime += Time.deltaTime;
            // Once the cooldown passes, Hou rolls for a jump on every walking step until a jump
            // starts; only the jumpend handler resets the cooldown.
            if (curType == ZombieData.ZombieType.Hou && !zombieIsJump && zombieJumpIntervalTime >= ConfigData.zombieJumpIntervalTime && !isBetray)
            {
                bool isjump = false;
                GameManager.Single.Log("你你你你你" + Mathf.Abs(animaticSprite.gameObject.transform.position.x - (-3.3f)));
                // A jump needs the sprite at least 3.1 away from x = -3.3. At x = -0.1 the
                // distance is 3.2, so a jump may start; at x = -1 it is 2.3, and the zombie just
                // walks.
                if (Mathf.Abs(animaticSprite.gameObject.transform.position.x - (-3.3f)) >= 3.1)
                {
                    isjump = true;
                }
                GameManager.Single.Log(zombieJumpIntervalTime);
                float ran = UnityEngine.Random.Range(0f, 1f);
                // A step that starts a jump does not move the zombie, while a failed roll walks as
                // usual.
                if (ran <= ConfigData.zombieJumpProbability && isjump)
                {
                    zombieIsJump = true;
                    CurStatus = ZombieStatus.JUMP;
                }
                else
                {
                    this.transform.Translate(Vector3.left * Time.deltaTime * this.MoveSpeed);
                }
            }
            else
            {
                this.transform.Translate(Vector3.left * Time.deltaTime * this.MoveSpeed);
            }
        }
    }

    //反转计算
    private void Logic_betray()
    {
        // In betray mode the casts point along +transform.right, the opposite of normal mode, and
        // only the Zombie and ZombieHome layers count.
        bool hitZombie = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
        bool hitZombieHome = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));
        if (CurStatus != ZombieStatus.DIE)
        {
            if (hitZombie || hitZombieHome)
            {
                CurStatus = ZombieStatus.ATTACK;
            }
            else
            {
                CurStatus = ZombieStatus.WALK;
            }
        }
        Debug.DrawLine(this.transform.position, this.transform.position + this.transform.right * this.AttackRange, Color.red);
        if (CurStatus == ZombieStatus.WALK)
        {
            this.transform.Translate(Vector3.right * Time.deltaTime * this.MoveSpeed);
            // Reaching x >= 4 removes the zombie and credits AttackPower times 6 to home blood,
            // e.g. power 15 adds 90.
            if (this.transform.position.x >= 4f)
            {
                MessageManager.Single.AddHomeBlood(AttackPower * 6f);
                Destroy(obj);
            }
        }
    }

    //正常的攻击情况
    private void Attack_normal()
    {
        // Targets are tried in the order LuZhang, Human, HumanHome. The first layer with any
        // collider on the line takes the hit, and the rest are skipped.
        bool haveAttack = false;
        RaycastHit2D[] hits = Physics2D.LinecastAll(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("LuZhang"));
        foreach (RaycastHit2D hit in hits)
        {
            // LuZhang colliders receive the negated power (power 10 sends -10), while Human
            // colliders below receive +10.
            hit.collider.gameObject.SendMessage("DropBlood", -this.AttackPower);
            if (!haveAttack)
            {
                haveAttack = true;
            }
        }

        if (haveAttack == true)
        {
            return;
        }

        hits = Physics2D.LinecastAll(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("Human"));
        foreach (RaycastHit2D hit in hits)
        {
            hit.collider.gameObject.SendMessage("DropBlood", this.AttackPower);
            if (!haveAttack)
            {
                haveAttack = true;
            }
        }

        if (haveAttack == true)
        {
            return;
        }

        // Only the first HumanHome hit is used, and its AddHomeBlood gets a negative float.
        RaycastHit2D hit_Home = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("HumanHome"));
        if (hit_Home)
        {
            hit_Home.collider.gameObject.SendMessage("AddHomeBlood", -(float)this.AttackPower);
        }
    }

    //反转之后的攻击情况
    private void Attack_betray()
    {
        // Every Zombie collider in front gets DropBlood(AttackPower), the same positive damage
        // that DropBlood here subtracts from HP. Only when none is hit does the first ZombieHome
        // get AddHomeBlood with a positive AttackPower.
        bool haveAttack = false;
        RaycastHit2D[] hits = Physics2D.LinecastAll(this.transform.position, this.transform.position + this.transform.right * this.AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
        foreach (RaycastHit2D hit in hits)
        {
            hit.collider.gameObject.SendMessage("DropBlood", this.AttackPower);
            haveAttack = true;
        }

        if (haveAttack == true)
        {
            return;
        }

        RaycastHit2D hit_Home = Physics2D.Linecast(this.transform.position, this.transform.position + this.transform.right * this.AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));
        if (hit_Home)
        {
            hit_Home.collider.gameObject.SendMessage("AddHomeBlood", (float)this.AttackPower);
        }
    }
}
