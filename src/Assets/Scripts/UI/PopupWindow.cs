/*
 * Fades a sprite and its text together, starting fully opaque; every 0.15 seconds alpha drops by
 * 0.1, and the object destroys itself at zero, roughly 1.5 seconds after it appears.
 */
using UnityEngine;
using Holoville.HOTween;

public class PopupWindow : MonoBehaviour
{
	float spriteAlpha;
	public tk2dTextMesh charText;
	float intervalTime;
	float pastTime;
	SpriteRenderer renderer;

	void Awake()
	{
		renderer = gameObject.transform.GetComponent<SpriteRenderer>();

		pastTime = 0;
		spriteAlpha = 1.0f;
		intervalTime = 0.15f;
	}

	void Start()
	{
	}

	void Update()
	{
		pastTime += Time.deltaTime;

		if (pastTime >= intervalTime) {
			//刷新时间
			pastTime = 0;
			//更改透明度
			spriteAlpha -= 0.1f;
			charText.color = new Color(1, 1, 1, spriteAlpha);
			renderer.color = new Color(1, 1, 1, spriteAlpha);
			//如果透明度等于0，删除该游戏对象
			if (spriteAlpha <= 0) {
				Destroy(this.gameObject);
			}
		}
	}

	public void setText(string str)
	{
		charText.text = str;
	}
	



}
