/*
 * Drives a unit that moves and attacks along its negated right axis. Besides the Zombie and
 * ZombieHome layers, it also stops to attack the LuZhang layer. Setting CurStatus plays the walk,
 * attack or die animation, and death also removes the collider. On "attack" frames, damage follows
 * a priority: LuZhang first, then zombies, then the zombie home, and each later target is hit only
 * if nothing earlier was. Death awards XP through MessageManager, and there is no exit edge.
 */
using UnityEngine;
public class HumanController_Occupy : MonoBehaviour
{

    public enum HumanStatus { None, WALK, ATTACK, DIE }
   
    #region  Property
  
    public HumanData.HumanType curType;
    public int MaxHP { get; set; }
    public int CurHP { get; set; }
    public float MoveSpeed { get; set; }
    public float AttackRange { get; set; }
    public int AttackPower { get; set; }
    private HumanStatus curStatus;
    public HumanStatus CurStatus
    {
        get { return curStatus; }
        set
        {
            // Every DIE assignment destroys the collider and plays the die clip. The guard in
            // DropBlood keeps that to a single assignment.
            curStatus = value;
            if (animaticSprite != null)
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
             
                            Destroy(gameObject.GetComponent<Collider2D>());
                          
                                animaticSprite.Play(HumanData.Single.AnimationName_die(curType));

                                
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
        CurStatus = HumanStatus.WALK;
        MaxHP = HumanData.Single.MaxHP(curType);
        CurHP = MaxHP;
        MoveSpeed = HumanData.Single.MoveSpeed(curType);
        AttackRange = HumanData.Single.AttackRange(curType);
     
        AttackPower = HumanData.Single.AttackPower(curType);
        // Frame events and clip completions of this animator go to the handlers below.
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
        // All three casts point along -transform.right for AttackRange.
        bool isAttackZombie = Physics2D.Linecast(transform.position, transform.position + transform.right * -1f * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
        bool isAttackZombieHome = Physics2D.Linecast(transform.position, transform.position + transform.right * -1f * AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));
        bool isAttackLuZhang = Physics2D.Linecast(transform.position, transform.position + transform.right * AttackRange * -1f, 1 << LayerMask.NameToLayer("LuZhang"));
      


        // Only DIE freezes the status. Otherwise any hit on the three layers switches to ATTACK.
        if (CurStatus != HumanStatus.DIE)
        {
            if (isAttackZombie || isAttackZombieHome || isAttackLuZhang)
            {
                CurStatus = HumanStatus.ATTACK;
            }
            else
            {
                CurStatus = HumanStatus.WALK;
            }
        }
        Debug.DrawLine(transform.position, transform.position + transform.right * -1f * AttackRange, Color.red);
        if (CurStatus == HumanStatus.WALK)
        {
            // Translate uses local space, so Vector3.left moves along the same negated right axis
            // that the casts use.
            transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
        }
       
    }
  
    public void DropBlood(int bloodNums)
    {
        // XP is awarded only on the transition into DIE, so it is paid once. As with the other
        // unit, the killing damage is not subtracted from CurHP.
        if (CurHP - bloodNums <= 0 && CurStatus != HumanStatus.DIE)
        {
            SoundManager.Single.PlaySoundDie_Human();
           
            CurStatus = HumanStatus.DIE;
            MessageManager.Single.AddXPNum_message(HumanData.Single.DropXPValue(curType));
         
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
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
     
       
		if (frame.eventInfo.Equals("appear"))
		{
			SoundManager.Single.PlaySoundAttact_human(curType);
		}
        if (frame.eventInfo.Equals("attack"))
        {
			if(curType != HumanData.HumanType.MuShi)
			{
				SoundManager.Single.PlaySoundAttact_human(curType);
			}
			//反向时的攻击范围
            bool isHurteZombie = false;
              // LuZhang.DropBlood adds its argument to its blood, so the negated power lowers it.
              // Example: AttackPower 20 takes 500 down to 480.
              RaycastHit2D[] hitL = Physics2D.LinecastAll(transform.position, transform.position + transform.right * AttackRange * -1f, 1 << LayerMask.NameToLayer("LuZhang"));
            
            
            foreach (RaycastHit2D ch in hitL)
            {
               
                    if (curType == HumanData.HumanType.YuanGong02 || curType == HumanData.HumanType.GongRen02
                        || curType == HumanData.HumanType.BoShi || curType == HumanData.HumanType.JiuGui)
                    {
                        Debug.LogError("baozha baozha");
                       // Some types spawn baozha once per LuZhang hit, one unit left and 0.15
                       // down.
                       Instantiate(baozha,transform.position + Vector3.left + Vector3.down*0.15f , Quaternion.identity);
                    }
                    
                    ch.collider.gameObject.SendMessage("DropBlood", -AttackPower);
                
                if (!isHurteZombie) { isHurteZombie = true; }
            }

            // A LuZhang hit ends the attack, so zombies behind it take no damage on this frame.
            if (isHurteZombie) { return; }
            RaycastHit2D[] hits = Physics2D.LinecastAll(transform.position, transform.position + transform.right * -1f*AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
			 
            
            foreach (RaycastHit2D ch in hits)
            {
               
                if (curType == HumanData.HumanType.MuShi)
                {
                    // MuShi sends the fixed value 891005 instead of AttackPower.
                    ch.collider.gameObject.SendMessage("DropBlood", 891005);
    
                }else
                {
					if(curType == HumanData.HumanType.YuanGong02|| curType == HumanData.HumanType.GongRen02)
					{
					   Instantiate(baozha, transform.position + Vector3.left , Quaternion.identity);
					}
                    ch.collider.gameObject.SendMessage("DropBlood", AttackPower);
                }
                isHurteZombie = true;
            }

            // The home is reached only when neither LuZhang nor any zombie was hit.
            if (isHurteZombie) { return; }

         
            RaycastHit2D hitZombieHome = Physics2D.Linecast(transform.position, transform.position + transform.right * -1f*AttackRange, 1 << LayerMask.NameToLayer("ZombieHome"));
           
            
            if (hitZombieHome)
            {
              
                if(curType == HumanData.HumanType.YuanGong02|| curType == HumanData.HumanType.GongRen02)
                {
									
                   Instantiate(baozha, transform.position + Vector3.left , Quaternion.identity);
                }
                // The home receives AttackPower as a negated float, the opposite sign of what the
                // rightward unit sends.
                hitZombieHome.collider.gameObject.SendMessage("AddHomeBlood", (float)-AttackPower);
               
            }
        }
    }



    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        GameManager.Single.Log("我我我我我我我我我");
        // Destroys the animator's GameObject whenever a clip reports completion.
        Destroy(animaticSprite.gameObject);
    }




    public tk2dSpriteAnimator animaticSprite;


    public GameObject baozha;
}
