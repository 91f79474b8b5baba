/*
 * Shows the text fully opaque for 0.5 seconds, then every 0.1 seconds lowers its alpha by 0.05
 * while keeping it white, and destroys the object once alpha reaches zero, after about 20 steps.
 */
using UnityEngine;

public class JieSuoZombieText : MonoBehaviour
{
	public tk2dTextMesh jieSuoTile;//文本
	float pastTime;//过去的时间
	bool isFading;
	float continueTime = 0.5f;
	float alpha = 1.0f;//alpha值

	void Start()
	{

	}

	void Update()
	{
		if (!isFading) {
			pastTime += Time.deltaTime;
			if (pastTime >= continueTime) {
				isFading = true;
				pastTime = 0;
			}
		} else {
			pastTime += Time.deltaTime;
			if (pastTime >= 0.1f) {
				//刷新时间
				pastTime = 0;
				//更改透明度
				alpha -= 0.05f;
				jieSuoTile.color = new Color(1, 1, 1, alpha);
				//如果透明度等于0，删除该游戏对象


				if (alpha <= 0) {
					Destroy(this.gameObject);
				}
			}
		}
	}
}
