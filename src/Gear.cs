/*
 * Turns this object about z by -180 degrees each second, without end, with linear easing. Its
 * updates ignore timeScale, so it keeps turning while game time is 0.
 */
using UnityEngine;
using Holoville.HOTween;

public class Gear : MonoBehaviour {

	void Start () {
	
        HOTween.Init(true, true, true);
        TweenParms parms = new TweenParms();
        parms.Prop("localRotation", new Vector3(0, 0, -180), true);
        parms.Loops(-1, LoopType.Incremental);
        parms.Ease(EaseType.Linear);
        parms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        HOTween.To(this.gameObject.transform, 1f, parms);

	}
	

	void Update () {
	
	}
}
