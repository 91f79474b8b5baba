/*
 * Moves a unit right and cycles it through walking and attacking using animation frame events.
 * After maxWlakTime "walkEnd" events it switches to attack. An "attack" event spawns nianYe ahead
 * of it, and "attackEnd" returns it to walking. Reaching x >= 4.5 sends 250 to
 * MessageManager.AddHomeBlood and destroys the unit.
 */
using UnityEngine;

public class PszController : MonoBehaviour {
	public  enum PszStatus{None ,WALK,ATTACK}
	#region  Property
	 public  float MoveSpeed { get; set; }
     public  float AttackRange { get; set; }
     public  int AttatckPower { get; set; }
     private PszStatus curStatus;
	   #endregion
    public PszStatus CurStatus
  {
      get { return curStatus; }
      set 
      {
          curStatus = value;
          if(animaticSprite !=null)
          {
            switch (curStatus)
            {
                case PszStatus.WALK:
                    animaticSprite.Play(DaZhaoData.Single.AnimationName_walk(DaZhaoData.DaZhaoType.Psz));
                    break;
                case PszStatus.ATTACK:
                    animaticSprite.Play(DaZhaoData.Single.AnimationName_attack(DaZhaoData.DaZhaoType.Psz));
					
                    break;
                
            }
           
          }
      }
  }

    void Awake()
    {
        CurStatus = PszStatus.WALK;
		MoveSpeed = DaZhaoData.Single.MoveSpeed(DaZhaoData.DaZhaoType.Psz);
        AttackRange = DaZhaoData.Single.AttackRange(DaZhaoData.DaZhaoType.Psz);
        AttatckPower = DaZhaoData.Single.AttackPower(DaZhaoData.DaZhaoType.Psz);
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
		curWalkTime = 0;
		// Two walk loops come before each attack.
		maxWlakTime = 2;
    }

    void Start()
    {

    }

    void Update()
    {
		if(transform.position.x>=4.5f)
		{
			MessageManager.Single.AddHomeBlood(250);
            Destroy(gameObject);
		}
    }
	private int curWalkTime;
	private int maxWlakTime;
	void  FixedUpdate()
	{
		if(CurStatus == PszStatus.WALK)
        {
            // Only WALK moves, at 30% of the configured speed. For example, MoveSpeed 2 gives 0.6
            // units per second.
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed*0.3f);
			
			
        }
		
	}

	void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if(frame.eventInfo.Equals("attack"))
		{
			 // nianYe appears two units right and 0.4 down in world axes.
			 Instantiate(nianYe, transform.position + Vector3.right*2 + Vector3.down*0.4f,  Quaternion.identity);
			
		}else if(frame.eventInfo.Equals("attackEnd"))
		{
			CurStatus = PszStatus.WALK;
		}
		else if(frame.eventInfo.Equals("walkEnd"))
		{
			// The counter resets when the attack starts, so every cycle waits for the full two
			// walks again.
			curWalkTime++;
			if(curWalkTime>= maxWlakTime)
			{
				curWalkTime = 0;
				CurStatus = PszStatus.ATTACK;
			}
		}
	}


 public tk2dSpriteAnimator animaticSprite;
 public GameObject nianYe;
}
