/*
 * Plays a one-off volley from five animators. All of them start hidden, and each is revealed and
 * started after a random delay of up to 0.6 s. Only the first animator's "attack" frame deals
 * damage, to every Human-layer collider on a fixed horizontal line at y = -0.7 between x = -4 and
 * 4. Every completion from any animator increases one counter, and the object destroys itself when
 * the counter reaches the array length.
 */
using UnityEngine;

public class LiuXing : MonoBehaviour {

   
	
	void Start ()
    {
        // Each animator stays hidden behind a clear color until its Invoke fires.
        foreach(tk2dSpriteAnimator  liuXinAnima in liuXinAnis)
        {
            liuXinAnima.Sprite.color = Color.clear;
            liuXinAnima.AnimationCompleted = HandleAnimationCompletedEvent;

        }
      

        // Invoke finds these methods by name, so renaming PlayLiuXinYu01 to 05 breaks the calls.
        // Indices 0 to 4 require at least five animators.
        Invoke("PlayLiuXinYu01", Random.Range(0f, 0.6f));
        Invoke("PlayLiuXinYu02", Random.Range(0f, 0.6f));
        Invoke("PlayLiuXinYu03", Random.Range(0f, 0.6f));
        Invoke("PlayLiuXinYu04", Random.Range(0f, 0.6f));
        Invoke("PlayLiuXinYu05", Random.Range(0f, 0.6f));


        // Only animator 0 reports frame events, so each volley deals damage once rather than five
        // times.
        liuXinAnis[0].AnimationEventTriggered = HandleAnimationEvent;
    }

    protected  void PlayLiuXinYu01()
    {
        liuXinAnis[0].Sprite.color = Color.white;
        liuXinAnis[0].Play("huoLiuXing");
        
    }
    protected  void PlayLiuXinYu02()
    {
        liuXinAnis[1].Sprite.color = Color.white;
        liuXinAnis[1].Play("huoLiuXing");
    }
    protected  void PlayLiuXinYu03()
    {
        liuXinAnis[2].Sprite.color = Color.white;
        liuXinAnis[2].Play("huoLiuXing");
    }
    protected  void PlayLiuXinYu04()
    {
        liuXinAnis[3].Sprite.color = Color.white;
        liuXinAnis[3].Play("huoLiuXing");
    }
    protected  void PlayLiuXinYu05()
    {
        liuXinAnis[4].Sprite.color = Color.white;
        liuXinAnis[4].Play("huoLiuXing");
    }

    void Update()
    {
        // Draws the damage line in the scene view so it can be checked visually.
        Debug.DrawLine(new Vector3(-4, -0.7f, 0), new Vector3(4, -0.7f, 0), Color.red);
    }
    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if (frame.eventInfo.Equals("attack"))
        {
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Liuxing);
            RaycastHit2D[] hits = Physics2D.LinecastAll(new Vector3(-4, -0.7f, 0), new Vector3(4, -0.7f, 0), 1 << LayerMask.NameToLayer("Human"));
            foreach (RaycastHit2D ch in hits)
            {
                // Every Human collider on the line receives the fixed amount 50000.
                ch.collider.gameObject.SendMessage("DropBlood", 50000);
               
            }
        }
    }


    void HandleAnimationCompletedEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        completedNum++;
        // With five animators, the object is destroyed on the fifth completion.
        if (completedNum == liuXinAnis.Length)
        {
            Destroy(gameObject);
        }
    }



    public tk2dSpriteAnimator[] liuXinAnis;
    private int completedNum;
   
   
    
}
