using UnityEngine;

public class PingZiBaoZha : MonoBehaviour 
{
    public tk2dSpriteAnimator animation_baozha;

	// Use this for initialization
	void Start () 
    {
        // Assignment replaces any earlier completion handler; the object destroys itself once the
        // clip ends.
        animation_baozha.AnimationCompleted = HandleAnimationCompletedEvent;
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.PingZiBaoZha);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    // 爆炸动画完成回调
    private void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        Destroy(this.gameObject);
    }
}
