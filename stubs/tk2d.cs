// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, progress bars, buttons that send their
// messages when touched, and sprite animators that play clips with frame events on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite collection: a blank placeholder, the art is not here.</summary>
public class tk2dSpriteCollectionData : UnityEngine.Object { }

public class tk2dBaseSprite : MonoBehaviour
{
    Color tint = Color.white;
    int sortingOrder;

    public string spriteName;
    public Color color { get { return tint; } set { tint = value; } }
    public int SortingOrder { get { return sortingOrder; } set { sortingOrder = value; } }

    public void SetSprite(tk2dSpriteCollectionData collection, string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
    string shown = "";
    Color tint = Color.white;

    public string text { get { return shown; } set { shown = value; } }
    public Color color { get { return tint; } set { tint = value; } }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    float value;
    public float Value { get { return value; } set { this.value = value; } }
}

/// <summary>A button: the scene names the object that receives its messages and the messages it sends.</summary>
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    /// <summary>Enabled, active, and not hidden by a zero scale on itself or a parent.</summary>
    public bool CanTouch
    {
        get
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            for (Transform t = transform; t != null; t = t.parent)
                if (t.localScale.x == 0 || t.localScale.y == 0) return false;
            return true;
        }
    }

    /// <summary>Sends one of its messages (click, down or release) to its target, if it can be touched.</summary>
    public bool Touch(string methodName)
    {
        if (!CanTouch || string.IsNullOrEmpty(methodName)) return false;
        (sendMessageTarget ?? gameObject).SendMessage(methodName);
        return true;
    }
}

public class tk2dSpriteAnimationFrame
{
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public float fps = 8;
    public WrapMode wrapMode = WrapMode.Loop;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>The clips this animator can play, given by the scene.</summary>
    public List<tk2dSpriteAnimationClip> Library = new List<tk2dSpriteAnimationClip>();
    /// <summary>Plays the library's first clip when the object starts.</summary>
    public bool playAutomatically;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    [NonSerialized] tk2dSpriteAnimationClip current;
    [NonSerialized] bool playing;
    [NonSerialized] int frame;
    [NonSerialized] float clipTime;

    public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }
    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    public bool Playing { get { return playing; } }

    /// <summary>Starts the clip from its first frame; a clip that is already playing runs on.</summary>
    public void Play(string name)
    {
        if (playing && current != null && current.name == name) return;
        tk2dSpriteAnimationClip clip = Library.Find(c => c.name == name);
        if (clip == null)
        {
            Debug.LogError("tk2dSpriteAnimator " + gameObject.name + ": no clip named " + name);
            return;
        }
        current = clip;
        playing = true;
        frame = -1;
        clipTime = 0;
    }

    public void Stop() { playing = false; }

    void Start()
    {
        if (playAutomatically && Library.Count > 0) Play(Library[0].name);
    }

    void Update()
    {
        if (!playing) return;
        tk2dSpriteAnimationClip clip = current;
        clipTime += Time.deltaTime;
        int reached = (int)(clipTime * clip.fps);
        while (frame < reached && playing && current == clip)
        {
            frame++;
            if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= clip.frames.Length)
            {
                playing = false;
                if (AnimationCompleted != null) AnimationCompleted(this, clip);
                return;
            }
            int index = frame % clip.frames.Length;
            if (clip.frames[index].eventInfo != "" && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, index);
        }
    }
}
