/*
 * Controls a generic walking unit whose stats and clip names come from DaZhaoData for the curType
 * set on the component. It starts in WALK, moves right on each physics step while walking, and on
 * frames tagged "attack" sends DropBlood with AttackPower to every Zombie-layer collider within
 * AttackRange ahead. Nothing in this class changes the status after Awake, so ATTACK and DIE must
 * be set through CurStatus by other code. A completed clip destroys the sprite's object.
 */
using UnityEngine;

public class DaZhaoController : MonoBehaviour 
{
    public enum DaZhaoStatus
    {
        None,
        WALK,
        ATTACK,
        DIE,
    }

    //最大血量
    public int MaxHP { get; set; }
    //当前血量
    public int CurHP { get; set; }
    //移动速度
    public float MoveSpeed { get; set; }
    //攻击范围
    public float AttackRange { get; set; }
    //攻击力
    public int AttackPower { get; set; }

    //基本信息
    public DaZhaoData.DaZhaoType curType;

    //动作切换器
    public tk2dSpriteAnimator animaticSprite; 

    //目前状态
    DaZhaoStatus curStatus;
    /// <summary>
    /// Each assignment of WALK, ATTACK or DIE plays that clip for curType, while None only stores
    /// the value.
    /// </summary>
    public DaZhaoStatus CurStatus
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
                    case DaZhaoStatus.WALK:
                        animaticSprite.Play(DaZhaoData.Single.AnimationName_walk(curType));
                        break;
                        //攻击
                    case DaZhaoStatus.ATTACK:
                        animaticSprite.Play(DaZhaoData.Single.AnimationName_attack(curType));
                        break;
                        //死亡
                    case DaZhaoStatus.DIE:
                        //播放
                        DestroyObject(gameObject.GetComponent<Collider2D>());
                        animaticSprite.Play(DaZhaoData.Single.AnimationName_die(curType));
                        break;
                }
            }
        }
    }

    void Awake()
    {
        // This plays the walk clip for curType at once, because the serialized curType is already
        // set.
        CurStatus = DaZhaoStatus.WALK;
        MaxHP = DaZhaoData.Single.MaxHP(curType);
        CurHP = MaxHP;
        MoveSpeed = DaZhaoData.Single.MoveSpeed(curType);
        AttackRange = DaZhaoData.Single.AttackRange(curType);
        AttackPower = DaZhaoData.Single.AttackPower(curType);

        //注册动作事件
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
        //注册动画完成事件
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent;
    }

	void Start () 
    {
        
	}
	
	void Update () 
    {
        
	}

    void FixedUpdate()
    {
        if (CurStatus == DaZhaoStatus.WALK)
        {
            // Only WALK moves the unit, at MoveSpeed units per second along world right, because
            // Translate defaults to local space.
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
        }
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if (frame.eventInfo.Equals("attack"))
        {
            // LinecastAll collects every Zombie-layer collider on the line, so one attack frame
            // damages all of them.
            RaycastHit2D[] info = Physics2D.LinecastAll(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
            foreach (var item in info)
            {
                item.collider.gameObject.SendMessage("DropBlood", AttackPower);
            }
        }
    }

    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        GameManager.Single.Log("我我我我我我我我我");
        // Runs for any completed clip on this animator and destroys the GameObject that holds the
        // animator.
        Destroy(animaticSprite.gameObject);
    }

}
