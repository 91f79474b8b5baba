/*
 * Runs an endlessly repeating HOTween sequence on a sun sprite: it rotates, pulses its scale up
 * and back, rotates further, then spins a long way. The steps are appended, so each one starts
 * after the previous one finishes, and the whole sequence restarts when it loops. Callbacks on two
 * of the rotation steps hide the sprite after the turn to -80 and show it again after the spin to
 * -300.
 */
using UnityEngine;
using Holoville.HOTween;
public class SunShine : MonoBehaviour {
	public tk2dSprite sprite;
	void Start () {
		HOTween.Init(true, true, true);
		Sequence sequence = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
		
		sequence.Append(HOTween.To(sprite.gameObject.transform, 4, new TweenParms().Prop("rotation", new Vector3(0, 0, -40), false)));
		sequence.Append(HOTween.To(sprite.gameObject.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.4f, 1.4f, 0), false)));
		sequence.Append(HOTween.To(sprite.gameObject.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 0), false)));

		sequence.Append(HOTween.To(sprite.gameObject.transform, 4, new TweenParms().Prop("rotation", new Vector3(0, 0, -80), 
		                                                                                 false).OnComplete(ActionComplete02)));
		                                                                                 
		sequence.Append(HOTween.To(sprite.gameObject.transform, 10, new TweenParms().Prop("rotation", new Vector3(0, 0, -300), 
		                                                                                  false).OnComplete(ActionComplete01)));

		// A 0.01 second relative move by zero adds no motion and is the last step before the loop
		// restarts.
		sequence.Append(HOTween.To(sprite.gameObject.transform, 0.01f, new TweenParms().Prop("position", new Vector3(0, 0, 0), true)));
				                                                                                 
		sequence.Play();
	}

	void Update () {
	
	}

	void ActionComplete01()
	{
		GameManager.Single.Log("太阳出现了");
		sprite.gameObject.SetActive(true);
	}

	void ActionComplete02()
	{
		GameManager.Single.Log("太阳消失了");
		sprite.gameObject.SetActive(false);
	}
}
