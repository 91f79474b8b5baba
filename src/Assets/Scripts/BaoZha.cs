/*
 * Runs the explosion attack. Start loads FeiJi move speed, range and power from DaZhaoData and
 * hooks the animator callbacks. Every physics step, a linecast of length AttackRange along
 * transform.right sends DropBlood to each collider on the Zombie layer. A zombie in range is
 * therefore damaged on every step until the clip completes and the object is destroyed. The
 * "attack" frame event plays the blast sound.
 */
using UnityEngine;

public class BaoZha : MonoBehaviour {

	public tk2dSpriteAnimator animaticSprite;

	public float MoveSpeed { get; set; }
	public float AttackRange { get; set; }
	public int AttatckPower { get; set; }
	
	void Start () {
		MoveSpeed = DaZhaoData.Single.MoveSpeed (DaZhaoData.DaZhaoType.FeiJi);
		AttackRange = DaZhaoData.Single.AttackRange (DaZhaoData.DaZhaoType.FeiJi);
		AttatckPower = DaZhaoData.Single.AttackPower (DaZhaoData.DaZhaoType.FeiJi);
		animaticSprite.AnimationEventTriggered = HandleAnimationEvent;
		animaticSprite.AnimationCompleted = HandleAnimationCompletedEvent;
	}

	void Update () {
		// Scene-view guide line only; it does not affect hits.
		Debug.DrawLine (transform.position + (Vector3.down * 0.8f), transform.position + (Vector3.left * 2) + (Vector3.down * 0.8f) + (transform.right * AttackRange), Color.red);
	}

	void FixedUpdate() {
		// The mask keeps only the Zombie layer, so other colliders on the line are ignored.
		RaycastHit2D[] hits = Physics2D.LinecastAll (transform.position + Vector3.left - transform.up, transform.position + Vector3.left - transform.up + (transform.right * AttackRange), 1 << LayerMask.NameToLayer ("Zombie"));
		foreach (RaycastHit2D hit in hits) {
			hit.collider.gameObject.SendMessage("DropBlood", AttatckPower);
		}
	}
	
	void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		if(frame.eventInfo.Equals("attack")) {
			SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Baozha01);
		}
	}
	
	void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
		// Destroys the animator's GameObject when the clip ends.
		Destroy(animaticSprite.gameObject);
	}

}
