/*
 * Runs the enemy counterpart of the friendly robot, with stats and clips from the JiQiRen_orc
 * entry of DaZhaoData. It walks right and switches to ATTACK whenever a Human-layer collider lies
 * within AttackRange ahead. On clip frames tagged "attack" it sends DropBlood to every Human on
 * the line or, failing that, AddHomeBlood to a ZombieHome collider. Hits flash it red for 0.3 s.
 * At zero HP it loses its collider and plays the die clip, and completion destroys the sprite
 * object. Past x = 5.2 it adds 180 to home blood and is destroyed.
 */
using UnityEngine;

public class DaZhao_JiQiRen_zombie : MonoBehaviour 
{
    private const float intervalTime = 0.3f;//受攻击颜色显示的间隔时间

    public enum JiQiRenStatus
    {
        None,
        WALK,
        ATTACK,
        DIE,
    }

    //动作切换器
    public tk2dSpriteAnimator animaticSprite; 

    //最大血量
    public int MaxHP { get; set; }
    //当前血量
    public int CurHP { get; set; }
    //移动速度
    public float MoveSpeed { get; set; }
    //攻击范围
    public float AttackRange { get; set; }
    //攻击力
    public int AttatckPower { get; set; }

    /// <summary>
    /// DropBlood sets this flag and Update clears it after intervalTime has passed; curTime counts
    /// the time since the flash began.
    /// </summary>
    bool isAttacked = false;
    float curTime = 0;

    //目前状态
    JiQiRenStatus curStatus;
    /// <summary>
    /// Setting WALK, ATTACK or DIE plays that status's JiQiRen_orc clip, while None only stores it.
    /// Nothing plays while animaticSprite is unassigned.
    /// </summary>
    public JiQiRenStatus CurStatus
    {
        get
        {
            return curStatus;
        }
        set
        {
            curStatus = value;
            if (animaticSprite != null)
            {
                switch (curStatus)
                {
                        //行走
                    case JiQiRenStatus.WALK:
                        animaticSprite.Play(DaZhaoData.Single.AnimationName_walk(DaZhaoData.DaZhaoType.JiQiRen_orc));
                        break;
                        //攻击
                    case JiQiRenStatus.ATTACK:
                        animaticSprite.Play(DaZhaoData.Single.AnimationName_attack(DaZhaoData.DaZhaoType.JiQiRen_orc));
                        break;
                        //死亡
                    case JiQiRenStatus.DIE:
                        //播放
                        DestroyObject(gameObject.GetComponent<Collider2D>());
                        animaticSprite.Play(DaZhaoData.Single.AnimationName_die(DaZhaoData.DaZhaoType.JiQiRen_orc));
                        break;
                }
            }
        }
    }

    void Awake()
    {
        // This is set before the stats load; the setter needs only animaticSprite and the clip
        // names.
        CurStatus = JiQiRenStatus.WALK;
        MaxHP = DaZhaoData.Single.MaxHP(DaZhaoData.DaZhaoType.JiQiRen_orc);
        CurHP = MaxHP;
        MoveSpeed = DaZhaoData.Single.MoveSpeed(DaZhaoData.DaZhaoType.JiQiRen_orc);
        AttackRange = DaZhaoData.Single.AttackRange(DaZhaoData.DaZhaoType.JiQiRen_orc);
        AttatckPower = DaZhaoData.Single.AttackPower(DaZhaoData.DaZhaoType.JiQiRen_orc);

        //注册动作事件
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
        //注册动画完成事件
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent;
    }

    void Start()
    {

    }

    void Update()
    {
        if (isAttacked)
        {
            curTime += Time.deltaTime;
            // Only the first hit starts the timer, so the red clears about 0.3 s after that hit
            // even if more hits follow.
            if (curTime >= intervalTime)
            {
                animaticSprite.Sprite.color = Color.white;
                isAttacked = false;
            }
        }
        //如果进入基地就扣基地的血
        if (transform.position.x > 5.2f)
        {
            MessageManager.Single.AddHomeBlood(180f);
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        //设置触发器
        //第二个参数为射线末尾点
        bool istap = Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange,
                1 << LayerMask.NameToLayer("Human"));

        // After DIE the status is left alone, so the die clip finishes and its completion handler
        // runs.
        if (CurStatus != JiQiRenStatus.DIE)
        {
            if (istap)
            {
                CurStatus = JiQiRenStatus.ATTACK;
            }
            else
            {
                CurStatus = JiQiRenStatus.WALK;
            }
        }

        //绘制射线 
        Debug.DrawLine(transform.position, transform.position + transform.right * AttackRange, Color.red);
        // The robot advances only while walking, and stops in place during ATTACK and DIE.
        if (CurStatus == JiQiRenStatus.WALK)
        {
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
        }
    }

    public void DropBlood(int bloodNums)
    {
        if (!isAttacked)
        {
            //受伤，就把颜色改掉
            animaticSprite.Sprite.color = Color.red;
            isAttacked = true;
            curTime = 0;
        }

        //判断血量
        if (CurHP - bloodNums <= 0)
        {
            GameManager.Single.Log("机器人死亡了");
            CurStatus = JiQiRenStatus.DIE;
        }
        else
        {
            GameManager.Single.Log("机器人受伤了");
            CurHP = CurHP - bloodNums;
        }

    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        bool beginAttack = false;

        if (frame.eventInfo.Equals("attack"))
        {
            // Every Human on the line takes AttackPower from a single attack frame.
            RaycastHit2D[] info = Physics2D.LinecastAll(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Human"));
            foreach (var item in info)
            {
                item.collider.gameObject.SendMessage("DropBlood", AttatckPower);
                beginAttack = true;
            }

            // If any Human was hit, the home is skipped for this frame.
            if (beginAttack)
            {
                return;
            }

            // ATTACK is entered only on a Human hit, so this runs only when no Human is on the
            // line by the time the event frame fires.
            RaycastHit2D homeInfo = Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));

            if (homeInfo)
            {
                homeInfo.collider.gameObject.SendMessage("AddHomeBlood", (float)AttatckPower);
            }

        }
    }

    /// <summary>
    /// Fires when a clip on this animator completes and destroys the animator's GameObject.
    /// </summary>
    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        GameManager.Single.Log("我我我我我我我我我");
        Destroy(animaticSprite.gameObject);
    }

}
