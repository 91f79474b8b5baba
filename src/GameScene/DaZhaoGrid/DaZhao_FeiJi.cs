/*
 * Runs a one-way flying unit. It loads its speed from DaZhaoData, moves right on every physics
 * step, and on each animation frame tagged "attack" drops an explosion prefab and calls Show on
 * the scene's ToumingBai. A sound repeats once a second until the unit passes x = 5. There it adds
 * 300 to home blood, destroys itself and calls NotShow.
 */
using UnityEngine;

public class DaZhao_FeiJi : MonoBehaviour 
{
    public tk2dSpriteAnimator animaticSprite;

    //移动速度
    public float MoveSpeed { get; set; }
    //攻击范围
    public float AttackRange { get; set; }
    //攻击力
    public int AttackPower { get; set; }

    public Vector3 position;
    public GameObject baozha;

    ToumingBai touMingBaibai;

	void Awake () 
    {
        MoveSpeed = DaZhaoData.Single.MoveSpeed(DaZhaoData.DaZhaoType.FeiJi);
        AttackRange = DaZhaoData.Single.AttackRange(DaZhaoData.DaZhaoType.FeiJi);
        AttackPower = DaZhaoData.Single.AttackPower(DaZhaoData.DaZhaoType.FeiJi);

        // Assigning the callbacks replaces any handlers already on the animator, so only this
        // object's methods receive its events.
        animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
        animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent;

        // Moves to the serialized position field when the object is instantiated, before its first
        // frame.
        transform.position = position;
	}

	void Start () 
    {
        touMingBaibai = GameObject.Find("toumingBai").GetComponent<ToumingBai>();
        
        // The first call comes after one second and then one every second; the invokes stop when
        // the object is destroyed.
        InvokeRepeating("PlaySound", 1f, 1f);
	}
	
	void Update () 
    {
        if (transform.position.x > 5f)
        {
            MessageManager.Single.AddHomeBlood(300f);
            //飞机不会返回攻击屏幕左边的东西了
            Destroy(gameObject);
            // Destroy only takes effect at the end of the frame, so this line still runs.
            touMingBaibai.NotShow();
        }
	}

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so MoveSpeed is in units per
        // second.
        transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if (frame.eventInfo.Equals("attack"))
        {
            // The explosion is spawned half a unit below the plane's current position.
            Instantiate(baozha, transform.position + Vector3.down * 0.5f, Quaternion.identity);
            //它一爆炸就让他露出来
            touMingBaibai.Show();
        }
    }

    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
    }

    void PlaySound()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.FeiJi);
    }

}
