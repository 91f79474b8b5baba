/*
 * Drives one zombie: Awake loads its stats from ZombieData by curType and starts either walking
 * or, for ZiBao, a tweened jump; FixedUpdate then runs the rightward normal logic, or the leftward
 * betrayed logic once DropBlood has received 891005. Every change of state goes through the
 * CurStatus setter, which plays the matching tk2d clip, and for DIE and Disappear it also refunds
 * population, with Disappear destroying the object as well. Damage arrives through
 * SendMessage("DropBlood"), and this script deals damage the same way from animation events tagged
 * "attack". isDecreasePopulation is shared state that keeps the population refund to at most once
 * per zombie.
 */
using UnityEngine;

/// <summary>
/// 僵尸控制脚本
/// 
/// 僵尸状态：
/// 走 吃人 跳... 
/// </summary>
public class ZombieController_Occupy : MonoBehaviour
{
    /// <summary>
    /// This is how long, in seconds, the red hit tint lasts before Update turns the sprite white
    /// again.
    /// </summary>
    private const float intervalTime = 0.5f;
	
	/// <summary>
    /// 僵尸状态
    /// 
    /// walk 走
    /// 
    /// attack 攻击
    /// 
    /// die 死亡 
    /// 
    /// 
    /// 说明：有那些种状态，僵尸状态只从这里修改即可。
    /// </summary>
    public enum ZombieStatus
    {
        None,
        WALK,
        ATTACK,
        JUMP,
		
		/// <summary>
		/// Logic_normal sets Disappear when the zombie reaches x ≥ 4. Its setter branch destroys
		/// obj at once, with no death clip.
		/// </summary>
		Disappear,
		
        DIE
    }
	
	
	/// <summary>
    /// 僵尸控制器本身
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// 动画控制对象
    /// </summary>
    public tk2dSpriteAnimator animaticSprite;
	
	
    /// <summary>
    /// 僵尸类型
    /// </summary>
    public ZombieData.ZombieType curType;
    /// <summary>
    /// This field is assigned only inside the CurStatus setter, so the state and the playing clip
    /// change together.
    /// </summary>
    private ZombieStatus curStatus;
    /// <summary>
    /// 自爆特效
    /// </summary>
    public GameObject baoZha;
    /// <summary>
    /// When this is true, UpdateCurPopulationNum_die refunds nothing. Awake resets it to false, so
    /// anything that needs it true must set it after Awake.
    /// </summary>
    public bool IsHunHeBuDui { set; get; }
    /// <summary>
    /// 属性
    /// </summary>
    public int MaxHP { set; get; }
	
    /// <summary>
    /// Awake sets this to MaxHP, and DropBlood lowers it.
    /// </summary>
    public int CurHP { set; get; }
    public float MoveSpeed { set; get; }
	
    public float AttackRange { set; get; }
    public int AttackPower { set; get; }
	

    public ZombieStatus CurStatus
    {
        get 
        {
            return curStatus;
        }
        set 
        {
            curStatus = value;
            // Every branch, including the population refund and the Destroy calls, sits inside
            // this null check. Without animaticSprite, neither DIE nor Disappear has any effect
            // beyond the stored status.
            if (animaticSprite != null)
            {
                switch (curStatus)
                {
                    case ZombieStatus.WALK:
                        animaticSprite.Play(ZombieData.Single.AnimationName_walk(curType));
                        break;
                    case ZombieStatus.ATTACK:
                        animaticSprite.Play(ZombieData.Single.AnimationName_attack(curType));
                        break;
                    case ZombieStatus.DIE:
							// A normal zombie gets here only if its population has not been
							// refunded yet. A betrayed zombie was already refunded in DropBlood,
							// so isBetray still lets its death clip play; the refund itself does
							// not run twice, because the flag is already set.
							if(!isDecreasePopulation || isBetray){
							UpdateCurPopulationNum_die();
                        	// Removing the collider keeps other units' linecasts from hitting the
                        	// body while the death clip plays.
                        	Destroy(gameObject.GetComponent<Collider2D>());
							
                        	animaticSprite.Play(ZombieData.Single.AnimationName_die(curType));
							}
                        break;
                    case ZombieStatus.JUMP:
                        //跳的才有动画
                        if (curType == ZombieData.ZombieType.ZiBao)
                        {
                            animaticSprite.Play("Bat_zibao");
                        }
                        else if (curType == ZombieData.ZombieType.Hou)
                        {
                            animaticSprite.Play("Werwolf_jump");
                        }
                        break;
					case ZombieStatus.Disappear:
						 // This adds AttackPower × 6 to the home's blood; for example, AttackPower
						 // 10 adds 60.
						 MessageManager.Single.AddHomeBlood(AttackPower * 6f);
						UpdateCurPopulationNum_die();
						SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Disappear);
						Destroy(obj);
						break;
						
                }
            }
        }
    }

    /// <summary>
    /// Awake reads curType, so that value must already be set on the prefab when it is
    /// instantiated.
    /// </summary>
    void Awake()
    {
        IsHunHeBuDui = false;
		isDecreasePopulation = false;
        //跳出来的跳
        if (curType == ZombieData.ZombieType.ZiBao)
        {
            CurStatus = ZombieStatus.JUMP;
            zombieIsJump = true;
            // The three-point curved path peaks 1.5 to the right and 2 up, and lands 5 to the
            // right of the start over 1.5 seconds. Because the status is JUMP, Logic_normal leaves
            // the state alone until ZombieJumpComplete sets WALK.
            Vector3[] path = new Vector3[3];
            Vector3 startV = animaticSprite.gameObject.transform.position;
            path[0] = startV;
            path[1] = startV + Vector3.right * 1.5f + Vector3.up * 2;
            path[2] = startV + Vector3.right * 5;
            Holoville.HOTween.TweenParms t_parms = new Holoville.HOTween.TweenParms();
            t_parms.Prop("position", new Holoville.HOTween.Plugins.PlugVector3Path(path, Holoville.HOTween.PathType.Curved).LockPosition(Holoville.HOTween.Axis.W));
            t_parms.Loops(1);
            t_parms.OnComplete(ZombieJumpComplete);
            Holoville.HOTween.HOTween.To(animaticSprite.gameObject.transform, 1.5f, t_parms);
        }
        else
        {
            CurStatus = ZombieStatus.WALK;
        }

        //获得属性
        MaxHP = ZombieData.Single.MaxHP(curType);
        CurHP = MaxHP;
        MoveSpeed = ZombieData.Single.MoveSpeed(curType);
        AttackRange = ZombieData.Single.AttackRange(curType);
        AttackPower = ZombieData.Single.AttackPower(curType);

        //动画完成回传方法绑定
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent_die;
        //动画事件回传方法绑定
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
    }

    void Start()
    {
        Holoville.HOTween.HOTween.Init(true, true, true);
    }
	
	private bool isAttacked{ get;set;}
	private float curTime { get; set; }
    void Update()
    {
		// The flash timer runs only while isAttacked is set. curTime restarts from 0 on the hit
		// that started the flash.
		if(isAttacked){
			curTime += Time.deltaTime;
			if(curTime >= intervalTime){
				animaticSprite.Sprite.color = Color.white;
				isAttacked = false;
			}
		}
    }
    /// <summary>
    /// 僵尸是否是跳跃出场
    /// </summary>
    private bool zombieIsJump { get; set; }
    /// <summary>
    /// 间隔时间控制
    /// </summary>
    private float zombieJumpIntervalTime { get; set; }
    /// <summary>
    /// The branch is chosen again every physics step. Once isBetray is set, it stays set, because
    /// nothing clears it.
    /// </summary>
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
	/// The refund uses ConfigData.productHumanExpendPopulationNum {1, 2, 5, 3, 4}: Zombie01 returns
	/// 1, Dog 2, Hou 5, ZiBao 3 and any Boss 4. Any other type returns nothing, but the flag is
	/// still set.
	/// </summary>
	private void UpdateCurPopulationNum_die(){
		    if (!isDecreasePopulation && !IsHunHeBuDui)
            {
				isDecreasePopulation = true;
                switch (curType)
                {
                    case ZombieData.ZombieType.Dog:
                        //当前可用人口减少
                        MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[1]);
                        break;
                    case ZombieData.ZombieType.Hou:
                        MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[2]);
                        break;
                    case ZombieData.ZombieType.Boss01:
                    case ZombieData.ZombieType.Boss02:
                    case ZombieData.ZombieType.Boss03:
                    case ZombieData.ZombieType.Boss04:
                        MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[4]);
                        break;
					case ZombieData.ZombieType.Zombie01:
						MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[0]);
						break;
					case ZombieData.ZombieType.ZiBao:
						MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[3]);
						break;
                }
            }
	}
	
	private bool isDecreasePopulation { get; set; }
    /// <summary>
    /// 受到伤害
    /// 
    /// 算好的伤害值会传到这里来
    /// 
    /// 可能会导致死亡
    /// 
    /// 死亡状态中不接受伤害
    /// </summary>
    /// <param name="bloodNums"></param>
    public void DropBlood(int bloodNums)
    {
        // A value of exactly 891005 is not applied as damage. Instead, it refunds population and
        // switches the zombie to the betrayed logic.
        if (bloodNums == 891005)
        {
            UpdateCurPopulationNum_die();
            //叛变
            animaticSprite.gameObject.transform.localScale = new Vector3(1, 1, 1);
            animaticSprite.gameObject.layer = 10;
            // From now on, FixedUpdate runs Logic_betray and "attack" events call Attack_betray.
            isBetray = true;
        }
        else
        {
            GameManager.Single.Log("我我我我我我我我我受到了攻击");
            // Hits that land during an existing flash do not restart the 0.5 s timer.
            if (!isAttacked)
            {
                animaticSprite.Sprite.color = Color.red;
                isAttacked = true;
                curTime = 0;
            }

            // For example, CurHP 30 and a hit of 30 gives 0 ≤ 0, so the zombie dies, and CurHP is
            // left at 30. A hit of 20 instead leaves 10. After death, further hits fall through to
            // the else branch and only lower CurHP.
            if (CurHP - bloodNums <= 0 && CurStatus != ZombieStatus.Disappear && CurStatus != ZombieStatus.DIE)
            {
				//播放僵尸死亡
				SoundManager.Single.PlaySoundDie_zombie(curType);
				
                CurStatus = ZombieStatus.DIE;
                //僵尸死亡就加经验
                MessageManager.Single.AddXPNum_message(ZombieData.Single.DropXPValue(curType));
            }
            else
            {
                CurHP = CurHP - bloodNums;
            }
        }
    }

    /// <summary>
    /// 动画事件回传
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clip"></param>
    /// <param name="frameNo"></param>
    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        // tk2d clips carry per-frame event strings. Only "attack" and "jumpend" are acted on; the
        // rest are just logged.
        tk2dSpriteAnimationFrame tkframe = clip.GetFrame(frameNo);
        GameManager.Single.Log(clip.name);
        GameManager.Single.Log(tkframe.eventInfo);

        //攻击
        if (tkframe.eventInfo.Equals("attack"))
        {
			//播放僵尸攻击
			SoundManager.Single.PlaySoundAttack_zombie(curType);
			
			//叛变就该人打
            if (isBetray)
            {
                Attack_betray();
            }
            else
            {
                Attack_normal();
            }
        }
        else if (tkframe.eventInfo.Equals("jumpend"))
        {
            // At the end of the Hou jump clip, the root moves 1.7 to the right and the zombie
            // walks again. The jump timer restarts so the next roll waits a full interval.
            transform.position += Vector3.right * 1.7f;
            CurStatus = ZombieStatus.WALK;
            //跳动间隔时间清零
            zombieIsJump = false;
            zombieJumpIntervalTime = 0;
        }
    }
    /// <summary>
    /// 动画播放结束回传
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clip"></param>
    private void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {

    }
    /// <summary>
    /// 死亡动画播放完回传
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clip"></param>
    private void HandleAnimationCompletedEvent_die(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        // This destroys the whole zombie object, so whichever clip completes first ends the unit.
        Destroy(obj);
    }

    /// <summary>
    /// 紫爆撕裂者才有
    /// 
    /// 当僵尸是跳跃出场才有此方法
    /// </summary>
    private void ZombieJumpComplete()
    {
        // The blast segment is centred on the zombie and is AttackRange long; for example,
        // AttackRange 2 at x = 0 covers x = −1 to 1. Every Human collider on it receives
        // AttackPower.
        if (curType == ZombieData.ZombieType.ZiBao)
        {
            //自爆撕裂者杀死周围的人
            RaycastHit2D[] hits_human = Physics2D.LinecastAll(transform.position + Vector3.left * AttackRange * 0.5f, transform.position + Vector3.left * AttackRange * 0.5f + Vector3.right * AttackRange, 1 << LayerMask.NameToLayer("Human"));

            foreach (RaycastHit2D hit in hits_human)
            {
                Debug.LogError("自爆了自爆了");
                Debug.LogError(AttackPower);
                hit.collider.gameObject.SendMessage("DropBlood", AttackPower);
            }
			
            //播放自爆fx
            GameObject go = Instantiate(baoZha, animaticSprite.gameObject.transform.position, Quaternion.identity) as GameObject;
            go.transform.localScale = new Vector3(-1,1,1);
            //自爆之后变回普通
            AttackRange = 0.2f;
            AttackPower = 15;
            CurStatus = ZombieStatus.WALK;

            GameManager.Single.Log("zibao is jumped!!");
        }
        else if (curType == ZombieData.ZombieType.Hou)
        {
            zombieIsJump = false;
            //跳动间隔时间清零
            zombieJumpIntervalTime = 0;
            GameManager.Single.Log("zombie is jumped!!");
        }


    }

    /// <summary>
    /// 默认状态逻辑
    /// </summary>
    private void Logic_normal()
    {
		//已经移到塔楼的位置，并且没有被摧毁掉
		if(transform.position.x >= 4 && !isDecreasePopulation && CurStatus != ZombieStatus.DIE && curStatus != ZombieStatus.Disappear ){
			// Reaching the tower line triggers Disappear only if population has not been refunded
			// yet and the zombie is not already dying or disappearing.
			CurStatus = ZombieStatus.Disappear;
		}
		
		
        // While the zombie is in JUMP, DIE or Disappear, its state is kept; otherwise each step
        // picks ATTACK or WALK depending on whether a Human lies within AttackRange ahead.
        if (curStatus != ZombieStatus.DIE && curStatus != ZombieStatus.JUMP && curStatus != ZombieStatus.Disappear)
        {
            RaycastHit2D hit_human = Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Human"));
            if (hit_human)
            {
                CurStatus = ZombieStatus.ATTACK;
            }
            else
            {
                CurStatus = ZombieStatus.WALK;
            }
        }
        //撕裂者撞击范围
        if (curType == ZombieData.ZombieType.ZiBao)
        {
            Debug.DrawLine(transform.position + Vector3.left * AttackRange * 0.5f, transform.position + Vector3.left * AttackRange * 0.5f + Vector3.right * AttackRange, Color.red);
        }
        else
        {
            Debug.DrawLine(transform.position, transform.position + transform.right * AttackRange, Color.red);
        }




        if (CurStatus == ZombieStatus.WALK)
        {
            // The jump timer advances only while walking, and Hou is the only type that ever rolls
            // for a jump.
            zombieJumpIntervalTime += Time.deltaTime;
            if (curType == ZombieData.ZombieType.Hou && !zombieIsJump && zombieJumpIntervalTime >= ConfigData.zombieJumpIntervalTime)
            {
                //跳动的僵尸处理
                float probability = Random.Range(0f, 1f);
                // After the interval, the roll repeats every physics step until it succeeds. With
                // probability 0.9, a miss only delays the jump by one step, during which the
                // zombie keeps moving.
                if (probability <= ConfigData.zombieJumpProbability)
                {
                    zombieIsJump = true;
                    CurStatus = ZombieStatus.JUMP;
                }
                else
                {
                    transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
                }
            }
            else
            {
                transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
            }
        }



    }





    /// <summary>
    /// 该僵尸是否已经叛变
    /// </summary>
    private bool isBetray { get; set; }
    /// <summary>
    /// 叛变后的逻辑
    /// </summary>
    private void Logic_betray()
    {
        // A betrayed zombie looks left, toward the zombie side, on the Zombie and ZombieHome
        // layers.
        RaycastHit2D ray_zombie = Physics2D.Linecast(transform.position, transform.position + transform.right * -1 * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
        RaycastHit2D ray_zombieHome = Physics2D.Linecast(transform.position, transform.position + transform.right * -1 * AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));
        // Only DIE blocks re-evaluation here; JUMP and Disappear are not checked on this path.
        if (CurStatus != ZombieStatus.DIE)
        {
            if (ray_zombie || ray_zombieHome)
            {
                CurStatus = ZombieStatus.ATTACK;
            }
            else
            {
                CurStatus = ZombieStatus.WALK;
            }
        }


        Debug.DrawLine(transform.position, transform.position + transform.right * -1 * AttackRange, Color.red);

        if (CurStatus == ZombieStatus.WALK)
        {
            // Betrayed zombies walk left at the same MoveSpeed.
            transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
        }
    }




    /// <summary>
    /// 正常状态下的攻击
    /// 
    /// 这里主要判断一下是否是撕裂者。
    /// 
    /// 撕裂者从动画事件伤害。
    /// 
    /// 其他僵尸从攻击状态伤害
    /// </summary>
    private void Attack_normal()
    {
        // LinecastAll hits every Human on the segment, so one attack event damages all of them,
        // not just the nearest.
        RaycastHit2D[] hits_human = Physics2D.LinecastAll(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Human"));
        foreach (RaycastHit2D hit in hits_human)
        {
            hit.collider.gameObject.SendMessage("DropBlood", AttackPower);
        }
    }

    private void Attack_betray()
    {
        bool haveAttack = false;

        // Targets are tried in order: first every LuZhang in range, then every Zombie, and only
        // when neither was hit, the first ZombieHome. Each group that lands a hit ends the attack.
        RaycastHit2D[] hits_LuZhang = Physics2D.LinecastAll(transform.position, transform.position + transform.right * -1 * AttackRange, 1 << LayerMask.NameToLayer("LuZhang"));
        foreach (RaycastHit2D hit in hits_LuZhang)
        {
            //杀死路障是负伤害
            hit.collider.gameObject.SendMessage("DropBlood", -AttackPower);
            if (!haveAttack)
            {
                haveAttack = true;
            }
        }
        if (haveAttack)
        {
            return;
        }

        RaycastHit2D[] hits_zombie = Physics2D.LinecastAll(transform.position, transform.position + transform.right * -1 * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
        foreach (RaycastHit2D hit in hits_zombie)
        {
            hit.collider.gameObject.SendMessage("DropBlood", AttackPower);
            haveAttack = true;
        }
        if (haveAttack)
        {
            return;
        }

        RaycastHit2D hit_zombieHome = Physics2D.Linecast(transform.position, transform.position + transform.right * -1 * AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));
        if (hit_zombieHome)
        {
            // The home is hurt by sending a negative AttackPower to its AddHomeBlood.
            hit_zombieHome.collider.gameObject.SendMessage("AddHomeBlood", -(float)AttackPower);
        }
    }

}
