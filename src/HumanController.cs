/*
 * Drives a unit that walks right. Each physics step it casts a line of length AttackRange toward
 * the Zombie and ZombieHome layers, and attacks if either is hit, otherwise walks. Setting
 * CurStatus plays the matching HumanData animation and carries out the side effects of dying or
 * reaching the right edge. Damage is dealt on animation frames tagged "attack", through
 * SendMessage calls to DropBlood or AddHomeBlood on whatever the line hit. The
 * isDecreasePopulation flag is shared by the death path and the exit path so that population is
 * returned at most once.
 */
using System;
using UnityEngine;


public class HumanController : MonoBehaviour {

  public  enum HumanStatus{None,WALK ,ATTACK,Disappear ,DIE}
  public  enum RaycastLayerMask { Human, Zombie}
    #region  Property
    /// <summary>
    /// When true, dying or leaving returns no population to MessageManager.
    /// </summary>
    public  bool IsHunHeBuDui { get; set; }
    public HumanData.HumanType curType;
    public  int MaxHP{get;set;}
    public  int CurHP { get; set; }
    public  float MoveSpeed { get; set; }
    public  float AttackRange { get; set; }
    public  int AttackPower { get; set; }
    private HumanStatus curStatus;
    public  HumanStatus CurStatus
  {
      get { return curStatus; }
      // Every assignment runs this switch, including one that repeats the current status.
      // FixedUpdate reassigns the status each step, so Play is called again each step. Nothing
      // plays while animaticSprite is unassigned.
      set 
      {
          curStatus = value;
          if(animaticSprite !=null)
          {
            switch (curStatus)
            {
                case HumanStatus.WALK:
                    animaticSprite.Play(HumanData.Single.AnimationName_walk(curType));
                    break;
                case HumanStatus.ATTACK:
                    animaticSprite.Play(HumanData.Single.AnimationName_attack(curType));
                    break;
                case HumanStatus.DIE:
                    
                    // The guard is isDecreasePopulation, which UpdateCurPopulationNum_die sets
                    // only when IsHunHeBuDui is false.
                    if (!isDecreasePopulation)
                    {
                        // Without a collider, other units' linecasts stop finding this one.
                        Destroy(gameObject.GetComponent<Collider2D>());
                        UpdateCurPopulationNum_die();
                        animaticSprite.Play(HumanData.Single.AnimationName_die(curType));
                       
                    }
                    break;
                 
                case HumanStatus.Disappear:
                    // The exit sends six times AttackPower. For example, AttackPower 10 sends 60
                    // to MessageManager.AddHomeBlood, and the object is then destroyed.
                    MessageManager.Single.AddHomeBlood(AttackPower*6);
                    SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Disappear);
                    UpdateCurPopulationNum_die();
                    Destroy(gameObject);
                
                    break;
            }
           
          }
      }
  }

    #endregion


    #region  public Field

    #endregion
    #region  Field


    #endregion
    #region  function
    void Awake()
    {
        IsHunHeBuDui = false;
        isDecreasePopulation = false;
        // The setter needs only curType and animaticSprite, both serialized fields, so it can run
        // before the stats below are loaded.
        CurStatus = HumanStatus.WALK;
        MaxHP = HumanData.Single.MaxHP(curType);
        CurHP = MaxHP;
        MoveSpeed = HumanData.Single.MoveSpeed(curType);
        AttackRange = HumanData.Single.AttackRange(curType);
        AttackPower = HumanData.Single.AttackPower(curType);
        // Binding here routes this animator's frame events and clip completions to the handlers
        // below.
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent;
     }

    void Start()
    {
       
    }

    void Update()
    {
       
    }
   
    void FixedUpdate()
    {
        // Both casts run from the unit's position along its right axis for AttackRange. The layer
        // masks are rebuilt from layer names on every step.
        bool isAttackZombie = Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
        bool isAttackZombieHome =Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));

        // Dead or leaving units keep their status. Any other unit has its status reassigned every
        // step.
        if(CurStatus!= HumanStatus.DIE && CurStatus!= HumanStatus.Disappear )
        {
            if (isAttackZombie || isAttackZombieHome)
            {
                CurStatus = HumanStatus.ATTACK;
            }
            else
            {
              
                CurStatus = HumanStatus.WALK;
            }
        }
        Debug.DrawLine(transform.position, transform.position + transform.right * AttackRange, Color.red);
        if(CurStatus == HumanStatus.WALK)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the speed is per
            // second of game time.
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
			
        }



        // x >= 4 is the exit edge. The extra conditions stop a dying or already leaving unit from
        // triggering Disappear.
        if(transform.position.x>=4 && !isDecreasePopulation && CurStatus != HumanStatus.DIE && CurStatus !=HumanStatus.Disappear)
        {
            CurStatus = HumanStatus.Disappear;
        }
    }
    /// <summary>
    /// Once set, this flag blocks the exit check and any repeated handling of DIE.
    /// </summary>
    private bool isDecreasePopulation;
   
    void UpdateCurPopulationNum_die()
    {
        // Each type returns its population cost, negated, from a fixed index of
        // ConfigData.productHumanExpendPopulationNum. For example, Police returns index 1. A type
        // that is not listed returns nothing but still sets the flag.
        if (!isDecreasePopulation && !IsHunHeBuDui) 
        {

            isDecreasePopulation = true;
            switch (curType)
            {
              
                case HumanData.HumanType.Police:
                    MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[1]);
                    break;
                case HumanData.HumanType.Tank:
                    MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[2]);
                    break;
                case HumanData.HumanType.MuShi:
                    MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[4]);
                    break;
                case HumanData.HumanType.BingRen:
                case HumanData.HumanType.Boy:
				case HumanData.HumanType.GongRen01:
				case HumanData.HumanType.YuanGong01:
                    MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[0]);
                    break;
                    case HumanData.HumanType.BoShi:
                    case HumanData.HumanType.GongRen02:
                    case HumanData.HumanType.JiuGui:
                    case HumanData.HumanType.YuanGong02:
                    MessageManager.Single.AddCurPopulationNum_message(-ConfigData.productHumanExpendPopulationNum[3]);
                    break;
            }
        }
    }

    public void DropBlood(int bloodNums)
    {
        // The killing hit is not subtracted, so CurHP keeps its last positive value. Example:
        // CurHP 30 with 30 damage triggers DIE and CurHP stays 30. Hits on a dying or vanished
        // unit take the else branch and still lower CurHP.
        if (CurHP - bloodNums <= 0 && CurStatus != HumanStatus.Disappear && CurStatus != HumanStatus.DIE)
        {
           
            SoundManager.Single.PlaySoundDie_Human();
            GameManager.Single.Log("人类死亡了");
           
         
            CurStatus = HumanStatus.DIE;
        }
        else
        {
            CurHP =  CurHP - bloodNums;
        }
    }

  
    #endregion
    /// <summary>
    /// 识别动画帧的回调函数
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clip"></param>
    /// <param name="frameNo"></param>
    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        // Frame events are told apart by their eventInfo string. "appear" only plays a sound,
        // while "attack" plays a sound (except for MuShi) and deals damage.
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
       
        bool isHurteZombie = false;
        
	   if(frame.eventInfo.Equals("appear"))
	   {
			SoundManager.Single.PlaySoundAttact_human(curType);
	   }
        if (frame.eventInfo.Equals("attack"))
        {
			if(curType != HumanData.HumanType.MuShi)
			{
				SoundManager.Single.PlaySoundAttact_human(curType);
			}
            // LinecastAll returns every zombie on the line, so one attack damages all zombies
            // within AttackRange.
            RaycastHit2D[] hits = Physics2D.LinecastAll(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
            foreach (RaycastHit2D ch in hits)
            {
               
                if (curType == HumanData.HumanType.MuShi)
                {
                    // MuShi sends the fixed value 891005 instead of AttackPower.
                    ch.collider.gameObject.SendMessage("DropBlood", 891005);
    
                }else
                {
                     if(curType == HumanData.HumanType.YuanGong02|| curType == HumanData.HumanType.GongRen02 
                         || curType == HumanData.HumanType.BoShi || curType == HumanData.HumanType.JiuGui
                         || curType == HumanData.HumanType.Tank)
                     {
                          // These types spawn the baozha prefab once for each zombie hit, one unit
                          // to the right of this unit.
                          Instantiate(baozha, transform.position + Vector3.right, Quaternion.identity);
                          }
                    ch.collider.gameObject.SendMessage("DropBlood", AttackPower);
                }
                isHurteZombie = true;
            }
            
            // The home is hit only when no zombie was on the line, so zombies in front shield it.
            if (isHurteZombie)
            {return;}
            RaycastHit2D hitZombieHome = Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));


            if (hitZombieHome)
            { 
                if(curType == HumanData.HumanType.YuanGong02|| curType == HumanData.HumanType.GongRen02)
                 {
                     Instantiate(baozha, transform.position + Vector3.right, Quaternion.identity);
                 }
                // The float cast matches Home.AddHomeBlood's parameter type, which SendMessage
                // needs in order to call it.
                hitZombieHome.collider.gameObject.SendMessage("AddHomeBlood", (float)AttackPower);
            }
        }
    }
 
 
    /// <summary>
    /// Destroys the animator's GameObject, which may differ from this one, whenever the animator
    /// reports a finished clip.
    /// </summary>
    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        GameManager.Single.Log("我我我我我我我我我");
        Destroy(animaticSprite.gameObject);
    }



    public tk2dSpriteAnimator  animaticSprite;


    /// <summary>
    /// Prefab spawned by some unit types when their attack lands.
    /// </summary>
    public GameObject baozha;
}
