/*
 * A cooldown mask: StartEffect restores the full scale and runs the pre-start callback. Each
 * Update then shrinks the x scale linearly to zero, and at the end the mask hides its object and
 * calls the end callback.
 */
using UnityEngine;

//按钮冷却时的蒙板，随时间缩短，结束后隐藏并回调
public class RectMaskEffect : MonoBehaviour
{
	public delegate void EffectCallback();

	private EffectCallback preStartCallback;
	private EffectCallback endCallback;
	private float effectTime;
	private float pastTime;
	private bool isPlaying;
	private Vector3 fullScale;

	void Update()
	{
		if (!isPlaying) {
			return;
		}
		pastTime += Time.deltaTime;
		if (pastTime >= effectTime) {
			isPlaying = false;
			gameObject.SetActive(false);
			if (endCallback != null) {
				endCallback();
			}
		} else {
			// With effectTime 2 and fullScale.x 4, half a second in gives x = 4 × (1 − 0.25) = 3.
			transform.localScale = new Vector3(fullScale.x * (1 - pastTime / effectTime), fullScale.y, fullScale.z);
		}
	}

	public void RegisterPreStartCallback(EffectCallback callback)
	{
		preStartCallback = callback;
	}

	public void RegisterEndCallback(EffectCallback callback)
	{
		endCallback = callback;
	}

	public void StartEffect(float time)
	{
		if (fullScale == Vector3.zero) {
			fullScale = transform.localScale;
		}
		if (preStartCallback != null) {
			preStartCallback();
		}
		transform.localScale = fullScale;
		effectTime = time;
		pastTime = 0;
		isPlaying = true;
	}
}
