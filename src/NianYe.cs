/*
 * Plays its clip a fixed number of times while fading its sprite. During every physics step it
 * sends DropBlood with 10000 to each collider on the Human layer along a short horizontal line
 * through it. HandleAnimationCompletedEvent counts completions and destroys the object after count
 * of them.
 */
using UnityEngine;

public class NianYe : MonoBehaviour
{
    private int curIndex;
    protected tk2dSpriteAnimator animator;
    protected int count;
    private float intervalTime = 0.5f;
    private float pastTime;
    private tk2dSprite animatorSp;
    private bool isFading = true;
    private float alpha = 1.0f;
    void Awake()
    {
        animator = transform.GetComponent<tk2dSpriteAnimator>();
        animator.AnimationCompleted = HandleAnimationCompletedEvent;
        curIndex = 0;
        // Ten completions: the tenth makes curIndex 10, which is not below count, so the object is
        // destroyed.
        count = 10;
        animatorSp = (animator.Sprite as tk2dSprite);
    }
    void Start()
    {
    }
    void Update()
    {
        if (isFading)
        {
            pastTime += Time.deltaTime;
            // Steps alpha down by 0.05 every half second, about twenty steps over roughly ten
            // seconds, then stops updating the color.
            if (pastTime >= intervalTime)
            {
                pastTime = 0;
                alpha -= 0.05f;
                animatorSp.color = new Color(1, 1, 1, alpha);
                if (alpha <= 0.0f)
                {
                    isFading = false;
                }
            }
        }
    }
    void FixedUpdate()
    {   
        //射击时显示射线路径
        Debug.DrawLine(transform.position + Vector3.left * 0.3f, transform.position + Vector3.right * 0.9f, Color.red);
        //射击时进行射线探测
        RaycastHit2D[] raycastHitArray = Physics2D.LinecastAll(transform.position + Vector3.left * 0.3f, transform.position + Vector3.right * 0.9f, 1 << LayerMask.NameToLayer("Human"));
        // The line runs from 0.3 left to 0.9 right of the object's position, so hits repeat on
        // every physics step while a target overlaps it.
        foreach (RaycastHit2D hit in raycastHitArray)
        {
            //对获取到的碰撞物调用其脚本的DropBlood函数
            hit.collider.gameObject.SendMessage("DropBlood", 10000);
        }
    }
   
    // 动画完成回调
    private void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        curIndex++;
        if (curIndex < count)
        {
            animator.Play("nianYe");
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
