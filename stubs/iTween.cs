// Stand-in for iTween: shakes, scale additions and sprite fades on a GameObject, driven once a frame by Engine.Tick on scaled time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum LoopType { none, loop, pingPong }

    enum Kind { Shake, Scale, Fade }

    class Job
    {
        public GameObject go;
        public Kind kind;
        public float time, elapsed, alpha;
        public LoopType loop;
        public string oncomplete;
        public Vector3 amount, start;
        public readonly List<Component> sprites = new List<Component>();
        public readonly List<float> startAlphas = new List<float>();
    }

    static readonly List<Job> jobs = new List<Job>();

    static iTween() { Engine.Tick += Update; }

    /// <summary>Jiggles the position randomly within "amount" for "time" seconds, puts it back, then sends "oncomplete".</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Job j = Make(target, Kind.Shake, args);
        j.start = target.transform.localPosition;
    }

    /// <summary>Adds "amount" to the scale over "time" seconds, then sends "oncomplete".</summary>
    public static void ScaleAdd(GameObject target, Hashtable args)
    {
        Job j = Make(target, Kind.Scale, args);
        j.start = target.transform.localScale;
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        Hashtable args = new Hashtable();
        args["alpha"] = alpha;
        args["time"] = time;
        FadeTo(target, args);
    }

    /// <summary>Fades the alpha of the sprites of the object and its children to "alpha" over "time" ("looptype" pingPong: back and forth for ever).</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Job j = Make(target, Kind.Fade, args);
        j.alpha = args.ContainsKey("alpha") ? System.Convert.ToSingle(args["alpha"]) : 0f;
        CollectSprites(target, j);
    }

    /// <summary>Stops every iTween running on that object.</summary>
    public static void Stop(GameObject target) { jobs.RemoveAll(j => ReferenceEquals(j.go, target)); }

    static Job Make(GameObject target, Kind kind, Hashtable args)
    {
        Job j = new Job { go = target, kind = kind, time = 1f };
        if (args.ContainsKey("time")) j.time = System.Convert.ToSingle(args["time"]);
        if (args.ContainsKey("amount")) j.amount = (Vector3)args["amount"];
        if (args.ContainsKey("oncomplete")) j.oncomplete = (string)args["oncomplete"];
        object loop = args["looptype"];
        if (loop is LoopType) j.loop = (LoopType)loop;
        else if (loop != null) j.loop = (LoopType)System.Enum.Parse(typeof(LoopType), loop.ToString(), true);
        jobs.Add(j);
        return j;
    }

    static void CollectSprites(GameObject go, Job j)
    {
        tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
        if (sprite != null) { j.sprites.Add(sprite); j.startAlphas.Add(sprite.color.a); }
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        if (renderer != null) { j.sprites.Add(renderer); j.startAlphas.Add(renderer.color.a); }
        foreach (Transform child in go.transform) CollectSprites(child.gameObject, j);
    }

    static void Update(float scaled, float unscaled)
    {
        foreach (Job j in jobs.ToArray())
        {
            if (!jobs.Contains(j)) continue;
            if (j.go == null) { jobs.Remove(j); continue; }
            j.elapsed += scaled;
            float cycles = j.time > 0 ? j.elapsed / j.time : float.MaxValue;
            bool done = j.loop == LoopType.none && cycles >= 1;
            // Progress is linear in time here; iTween itself eases by default with easeOutExpo and
            // reads an "easetype" argument, which Make ignores.
            float t = done ? 1f : cycles - (float)System.Math.Floor(cycles);
            if (j.loop == LoopType.pingPong && ((long)cycles) % 2 == 1) t = 1 - t;
            Apply(j, t, done);
            if (!done) continue;
            jobs.Remove(j);
            if (j.oncomplete == null) continue;
            try { j.go.SendMessage(j.oncomplete); }
            catch (System.Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (iTween oncomplete " + j.oncomplete + ")"); }
        }
    }

    static void Apply(Job j, float t, bool done)
    {
        Transform tr = j.go.transform;
        if (j.kind == Kind.Shake)
            tr.localPosition = done ? j.start : j.start + new Vector3(Random.Range(-j.amount.x, j.amount.x),
                Random.Range(-j.amount.y, j.amount.y), Random.Range(-j.amount.z, j.amount.z));
        else if (j.kind == Kind.Scale)
            tr.localScale = j.start + j.amount * t;
        else
            for (int i = 0; i < j.sprites.Count; i++)
            {
                if (j.sprites[i] == null) continue;
                float a = j.startAlphas[i] + (j.alpha - j.startAlphas[i]) * t;
                tk2dBaseSprite sprite = j.sprites[i] as tk2dBaseSprite;
                if (sprite != null) { Color c = sprite.color; c.a = a; sprite.color = c; }
                SpriteRenderer renderer = j.sprites[i] as SpriteRenderer;
                if (renderer != null) { Color c = renderer.color; c.a = a; renderer.color = c; }
            }
    }
}
