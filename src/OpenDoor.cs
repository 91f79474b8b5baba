/*
 * Plays and stops the OpenDoor clip on the sprite animator that Awake caches from this same
 * object.
 */
using UnityEngine;

//商店的开门动画
public class OpenDoor : MonoBehaviour
{
    private tk2dSpriteAnimator doorAnimator;

    void Awake()
    {
        doorAnimator = GetComponent<tk2dSpriteAnimator>();
    }

    public void PlayDoorAni()
    {
        doorAnimator.Play("OpenDoor");
    }

    public void StopDoorAni()
    {
        doorAnimator.Stop();
    }
}
