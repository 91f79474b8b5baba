/*
 * Holds a zombie's stats and status and drives its tk2d animations. Awake loads max HP, speed,
 * attack range and power for curType from ZombieData.Single and starts the zombie in WALK. Setting
 * CurStatus plays the matching clip, and DIE also removes the Collider2D and swaps the visible
 * animator from animaticSprite to die_animation. An "attack" frame event damages the first target
 * layer found along a line behind transform.right, and HandleAnimationCompletedEvent_die destroys
 * obj.
 */
using System;
using UnityEngine;
public class ZombieBase : MonoBehaviour
{
    public GameObject obj;
    public tk2dSpriteAnimator die_animation;
    public tk2dSpriteAnimator animaticSprite;
    /// <summary>
    /// WALK, ATTACK and DIE each select a clip in the CurStatus setter; None plays nothing.
    /// </summary>
    public enum ZombieStatus {
		None,
		WALK,
		ATTACK,
        DIE,
    };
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

    protected ZombieStatus curStatus;
    public ZombieStatus CurStatus
    {
        get
        {
            return curStatus;
        }
        // Each assignment replays the clip for the new status, even when it equals the old one.
        // When animaticSprite is null only the value is stored, so DIE then removes no collider
        // either.
        set
        {
            curStatus = value;
            if (animaticSprite != null)
            {
                switch (CurStatus)
                {
                    case ZombieStatus.None:
                        break;
                    case ZombieStatus.WALK:
                        animaticSprite.Play(ZombieData.Single.AnimationName_walk(curType));
                        break;
                    case ZombieStatus.ATTACK:
                        animaticSprite.Play(ZombieData.Single.AnimationName_attack(curType));
                        break;
                    case ZombieStatus.DIE:
                        // With the collider gone, this zombie no longer shows up in linecasts or
                        // physics contacts while the death clip plays.
                        DestroyObject(gameObject.GetComponent<Collider2D>());
                        IsDie(true);
                        // The clip plays on die_animation, which IsDie has just activated;
                        // animaticSprite's object is now inactive.
                        die_animation.Play(ZombieData.Single.AnimationName_die(curType));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// This is the ZombieData key for every stat and clip name, and Awake reads whatever value it
    /// holds at that moment.
    /// </summary>
    protected ZombieData.ZombieType curType;

    /// <summary>
    /// CurStatus is set before the stats, so the walk clip starts before HP, speed and range are
    /// loaded.
    /// </summary>
    void Awake()
    {
        //初始化僵尸角色状态
        CurStatus = ZombieStatus.WALK;

        MaxHP = ZombieData.Single.MaxHP(curType);
        CurHP = MaxHP;
        MoveSpeed = ZombieData.Single.MoveSpeed(curType);
        AttackRange = ZombieData.Single.AttackRange(curType);
        AttackPower = ZombieData.Single.AttackPower(curType);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows exactly one of the two animators: true hides the live sprite and shows the death
    /// sprite, and false does the reverse.
    /// </summary>
    protected void IsDie(bool isDie)
    {
        animaticSprite.gameObject.SetActive(!isDie);
        die_animation.gameObject.SetActive(isDie);
    }

    /// <summary>
    /// Only frames whose eventInfo is "attack" do anything. Targets are tried in the order LuZhang,
    /// Human, HumanHome along a line of length AttackRange pointing opposite to transform.right.
    /// The first layer with any hit takes the damage, and the later layers are skipped.
    /// </summary>
    protected void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {	
		tk2dSpriteAnimationFrame frame = clip.GetFrame( frameNo );
		bool haveAttack = false;
		
		if( frame.eventInfo.Equals("attack") )
		{
			// Every LuZhang collider on the line gets DropBlood with the negated power, e.g.
			// AttackPower 10 sends -10, while Human targets below get +10.
			RaycastHit2D[] hits = Physics2D.LinecastAll( this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("LuZhang") );
			foreach( RaycastHit2D hit in hits )
			{
				hit.collider.gameObject.SendMessage("DropBlood", -this.AttackPower);
				if( !haveAttack )
				{
					haveAttack = true;
				}
			}
			
			if( haveAttack == true )
			{
               
				return;
			}
			
			hits = Physics2D.LinecastAll( this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("Human") );
			foreach( RaycastHit2D hit in hits )
			{

                hit.collider.gameObject.SendMessage("DropBlood", this.AttackPower);
				if( !haveAttack )
				{
					haveAttack = true;
				}
			}
			
			if( haveAttack == true )
			{
				return;
			}
			
			// Linecast returns only the first HumanHome hit, so at most one home loses
			// AttackPower, passed to AddHomeBlood as a negative float.
			RaycastHit2D hit_Home = Physics2D.Linecast( this.transform.position, this.transform.position + this.transform.right * this.AttackRange * -1f, 1 << LayerMask.NameToLayer("HumanHome") );
			if( hit_Home )
			{
                hit_Home.collider.gameObject.SendMessage("AddHomeBlood", -(float)this.AttackPower);
			}
		}
    }

    protected void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
    }

    /// <summary>
    /// Destroys obj, the object assigned in the inspector, not necessarily the GameObject this
    /// component sits on.
    /// </summary>
    protected void HandleAnimationCompletedEvent_die(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        Destroy(obj);
    }
}
