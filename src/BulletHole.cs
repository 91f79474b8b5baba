/*
 * Pops an object into view: it starts at zero scale, waits a delay set by type, then snaps to
 * double size and eases back to normal size, with each tween ignoring Time.timeScale.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BulletHole : MonoBehaviour 
{
	public int type;

	void Awake()
	{
		transform.localScale = new Vector3 (0, 0, 0);
	}

	void Start () 
	{
		HOTween.Init (true, true, true);
		// Types 1 to 3 tween scale from zero to zero, so each tween only acts as a 0.2, 0.5 or 0.8
		// second delay before ScaleAction; any other type leaves the object at zero scale.
		switch (type) {
		case 0:
			Invoke("ScaleAction", 0);
			break;
		case 1:
			HOTween.To (transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0), false).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ScaleAction));
			break;
		case 2:
			HOTween.To (transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0), false).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ScaleAction));
			break;
		case 3:
			HOTween.To (transform, 0.8f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0), false).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ScaleAction));
			break;
		}

	}

	void Update () 
	{

	}

	private void ScaleAction()
	{
		transform.localScale = new Vector3 (2, 2, 2);
		TweenParms tp = new TweenParms();
		tp.Prop("localScale", new Vector3(1, 1, 1), false);
		tp.Ease(EaseType.EaseOutCirc);
		tp.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		HOTween.To(transform, .3f, tp);
	}
}
