using System.Collections.Generic;
using UnityEngine;

/// <summary>Helpers that make the scenes' objects: an object with a component and a name, buttons, texts, clips.</summary>
static class Build
{
    public static GameObject Obj(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Make<T>(string name, float x, float y, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, x, y, parent).AddComponent<T>();
    }

    /// <summary>A button that sends its click message (and press / release ones) to target; it holds a ButtonGraphic sprite.</summary>
    public static tk2dUIItem Button(string name, float x, float y, GameObject target, string click, GameObject parent = null, string down = "", string up = "")
    {
        tk2dUIItem item = Make<tk2dUIItem>(name, x, y, parent);
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = click;
        item.SendMessageOnDownMethodName = down;
        item.SendMessageOnReleaseMethodName = up;
        Make<tk2dSlicedSprite>("ButtonGraphic", 0, 0, item.gameObject);
        return item;
    }

    public static tk2dSlicedSprite Graphic(tk2dUIItem button)
    {
        return button.transform.FindChild("ButtonGraphic").GetComponent<tk2dSlicedSprite>();
    }

    public static tk2dTextMesh Text(string name, string text, float x, float y, GameObject parent = null)
    {
        tk2dTextMesh mesh = Make<tk2dTextMesh>(name, x, y, parent);
        mesh.text = text;
        return mesh;
    }

    public static T Sprite<T>(string name, float x, float y, GameObject parent = null) where T : tk2dBaseSprite, new()
    {
        return Make<T>(name, x, y, parent);
    }

    public static BoxCollider2D Box(GameObject go, string layer, float width, float height)
    {
        go.layer = LayerMask.NameToLayer(layer);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector3(width, height, 1);
        return box;
    }

    /// <summary>A clip of that many frames; events are given as frame index then name.</summary>
    public static tk2dSpriteAnimationClip Clip(string name, int frames, float fps, bool once, params object[] events)
    {
        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
        clip.name = name;
        clip.fps = fps;
        clip.wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop;
        clip.frames = new tk2dSpriteAnimationFrame[frames];
        for (int i = 0; i < frames; i++) clip.frames[i] = new tk2dSpriteAnimationFrame();
        for (int i = 0; i + 1 < events.Length; i += 2) clip.frames[(int)events[i]].eventInfo = (string)events[i + 1];
        return clip;
    }

    /// <summary>A sprite with an animator holding those clips.</summary>
    public static tk2dSpriteAnimator Animated(GameObject go, params tk2dSpriteAnimationClip[] clips)
    {
        if (go.GetComponent<tk2dBaseSprite>() == null) go.AddComponent<tk2dSprite>();
        tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
        animator.Library = new List<tk2dSpriteAnimationClip>(clips);
        return animator;
    }

    /// <summary>A unit's clips: a looping walk, a looping attack with the hit on frame 2 (one hit a second), a once die.</summary>
    public static tk2dSpriteAnimationClip[] UnitClips(string name, params tk2dSpriteAnimationClip[] more)
    {
        List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>(more);
        clips.Add(Clip(name + "_walk", 4, 8, false));
        clips.Add(Clip(name + "_attack", 4, 4, false, 2, "attack"));
        clips.Add(Clip(name + "_die", 4, 8, true));
        return clips.ToArray();
    }

    /// <summary>Takes the object out of the scene: it is a prefab now.</summary>
    public static GameObject Prefab(GameObject go)
    {
        return Engine.MakePrefab(go);
    }
}
