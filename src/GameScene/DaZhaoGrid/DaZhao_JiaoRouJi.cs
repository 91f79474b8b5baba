/*
 * Drives a skill unit that moves right at a configured speed, damages zombies on animation frames
 * tagged "attack", and removes itself past the right edge. Awake reads its speed, range and power
 * from DaZhaoData and hooks the animator callbacks before any clip plays.
 */
using UnityEngine;

public class DaZhao_JiaoRouJi : MonoBehaviour 
{
    public tk2dSpriteAnimator animaticSprite;

    //移动速度
    public float MoveSpeed { get; set; }
    //攻击范围
    public float AttackRange { get; set; }
    //攻击力
    public int AttatckPower { get; set; }

	void Awake () 
    {
        MoveSpeed = DaZhaoData.Single.MoveSpeed(DaZhaoData.DaZhaoType.JiaoRouJi);
        AttackRange = DaZhaoData.Single.AttackRange(DaZhaoData.DaZhaoType.JiaoRouJi);
        AttatckPower = DaZhaoData.Single.AttackPower(DaZhaoData.DaZhaoType.JiaoRouJi);

        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent;
	}

	void Start () 
    {
        // Plays the JiaoRouJi sound every 1.516 seconds after a 0.2-second delay, until the object
        // is destroyed.
        InvokeRepeating("PlaySound", 0.2f, 1.516f);
	}
	
	void Update () 
    {
        Debug.DrawLine(transform.position + Vector3.down * 0.7f, transform.position + Vector3.down * 0.7f + transform.right * AttackRange, Color.red);
        // Past x = 5.2 the unit counts as arrived, adds 250 to the home blood and removes itself.
        if (transform.position.x > 5.2f)
        {
            MessageManager.Single.AddHomeBlood(250f);
            Destroy(gameObject);
        }
	}

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed is in units per
        // second.
        transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if (frame.eventInfo.Equals("attack"))
        {
            // Collects every collider on the Zombie layer along the line drawn in Update, 0.7
            // units below the pivot, not just the first one hit.
            RaycastHit2D[] info = Physics2D.LinecastAll(transform.position + Vector3.down * 0.7f, transform.position + Vector3.down * 0.7f + transform.right * AttackRange, 1 << LayerMask.NameToLayer("Zombie"));
            foreach (var item in info)
            {
                item.collider.gameObject.SendMessage("DropBlood", AttatckPower);
            }
        }
    }

    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        GameManager.Single.Log("我我我我我我我我我");
        Destroy(animaticSprite.gameObject);
    }

    void PlaySound()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.JiaoRouJi);
    }
}
