/*
 * Keeps the shop button animated forever with two looping tweens: the background turns a further
 * 180 degrees every 3 seconds, and the button scales to 1.1 over one second and back over the
 * next.
 */
using UnityEngine;

public class ShopBtnAni : MonoBehaviour
{
    public tk2dSprite shopBg;
    public GameObject shopBtnObj;
    void Start()
    {
        Holoville.HOTween.HOTween.Init(true, true, true);
        // 不断旋转背景
        Holoville.HOTween.HOTween.To(shopBg.gameObject.transform, 3, new Holoville.HOTween.TweenParms().Prop("localRotation", new Vector3(0, 0, 180)).Loops(-1, Holoville.HOTween.LoopType.Incremental).Ease(Holoville.HOTween.EaseType.Linear));
        // 不断放大缩小shopBtnObj
        Holoville.HOTween.HOTween.To(shopBtnObj.transform, 1, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one * 1.1f).Loops(-1, Holoville.HOTween.LoopType.Yoyo).Ease(Holoville.HOTween.EaseType.Linear));

    }
	// Update is called once per frame
	void Update () 
    {

    }
}
