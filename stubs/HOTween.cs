// Stand-in for the HOTween tween engine (Holoville.HOTween): tweens a Transform's position, scale and rotation
// over time, with loops, delays and completion callbacks, driven once a frame by Engine.Tick (every ease is straight).
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    public enum LoopType { Restart, Yoyo, YoyoInverse, Incremental }
    public enum UpdateType { Update, TimeScaleIndependentUpdate }
    public enum PathType { Curved, Linear }
    [System.Flags] public enum Axis { None = 0, X = 1, Y = 2, Z = 4, W = 8 }
    public enum EaseType { Linear, EaseOutCirc, EaseInBack, EaseOutBack, EaseInOutBack, EaseInOutElastic }

    public static class HOTween
    {
        static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

        static HOTween() { Engine.Tick += Update; }

        /// <summary>
        /// All three options are ignored in this stub; in HOTween, Init sets up its engine object
        /// according to them.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstance, bool allowEditorStepping) { }

        /// <summary>Starts a tween of the target's properties towards (or by) the values in p, lasting duration seconds.</summary>
        public static Tweener To(object target, float duration, TweenParms p)
        {
            Tweener t = new Tweener(target, duration, p);
            running.Add(t);
            return t;
        }

        /// <summary>Stops every tween of that target, without calling its OnComplete.</summary>
        public static void Kill(object target)
        {
            foreach (ABSTweenComponent c in running.ToArray()) c.KillTarget(target);
            running.RemoveAll(c => c.killed);
        }

        internal static void Add(ABSTweenComponent c) { if (!running.Contains(c)) running.Add(c); }
        internal static void Remove(ABSTweenComponent c) { running.Remove(c); }

        static void Update(float scaled, float unscaled)
        {
            foreach (ABSTweenComponent c in running.ToArray())
            {
                if (c.killed || !running.Contains(c)) continue;
                if (c.Step(c.unscaled ? unscaled : scaled) >= 0 || c.killed) running.Remove(c);
            }
        }

        internal static void Call(TweenDelegate.TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (System.Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " (HOTween OnComplete " + callback.Method.Name + ")\n" + e.StackTrace);
            }
        }
    }

    public abstract class ABSTweenComponent
    {
        internal bool killed;
        internal bool unscaled;
        /// <summary>Advances by dt seconds: the time left over once finished, or a negative number while running.</summary>
        internal abstract double Step(double dt);
        internal abstract void KillTarget(object target);
        public void Kill() { killed = true; HOTween.Remove(this); }
    }

    public class TweenParms
    {
        internal class PropData { public string name; public object value; public bool relative; }
        internal readonly List<PropData> props = new List<PropData>();
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenDelegate.TweenCallback onComplete;
        internal float delay;
        internal UpdateType updateType = Holoville.HOTween.UpdateType.Update;

        public TweenParms Prop(string name, object value) { return Prop(name, value, false); }
        public TweenParms Prop(string name, object value, bool isRelative)
        {
            props.Add(new PropData { name = name, value = value, relative = isRelative });
            return this;
        }
        public TweenParms Loops(int loops) { this.loops = loops; return this; }
        public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
        public TweenParms Delay(float delay) { this.delay = delay; return this; }
        public TweenParms Ease(EaseType easeType) { return this; }
        public TweenParms UpdateType(UpdateType updateType) { this.updateType = updateType; return this; }
    }

    public class Tweener : ABSTweenComponent
    {
        class Prop { public string name; public Vector3 start, change; public PlugVector3Path path; }

        readonly object target;
        readonly float duration;
        readonly TweenParms p;
        readonly List<Prop> props = new List<Prop>();
        double elapsed;
        bool started;

        internal Tweener(object target, float duration, TweenParms p)
        {
            this.target = target;
            this.duration = duration;
            this.p = p;
            unscaled = p.updateType == UpdateType.TimeScaleIndependentUpdate;
        }

        internal override void KillTarget(object t) { if (ReferenceEquals(t, target)) killed = true; }

        /// <summary>Back to the beginning (a restarting sequence): the values as they were when the tween started.</summary>
        internal void Rewind()
        {
            elapsed = 0;
            if (!started || TargetGone()) return;
            foreach (Prop pr in props) Set(pr.name, pr.start);
        }

        bool TargetGone() { return target == null || (target is Object && (Object)target == null); }

        internal override double Step(double dt)
        {
            if (killed) return dt;
            if (TargetGone()) { killed = true; return dt; }
            elapsed += dt;
            if (elapsed < p.delay) return -1;
            if (!started && !Begin()) { killed = true; return dt; }
            double t = elapsed - p.delay;
            int loop = duration > 0 ? (int)System.Math.Floor(t / duration) : int.MaxValue;
            double frac = duration > 0 ? t / duration - loop : 1;
            bool done = p.loops >= 0 && loop >= System.Math.Max(p.loops, 1);
            if (done) { loop = System.Math.Max(p.loops, 1) - 1; frac = 1; }
            foreach (Prop pr in props) Set(pr.name, ValueAt(pr, loop, (float)frac));
            if (!done) return -1;
            HOTween.Call(p.onComplete);
            return duration > 0 ? t - duration * System.Math.Max(p.loops, 1) : t;
        }

        bool Begin()
        {
            started = true;
            foreach (TweenParms.PropData d in p.props)
            {
                Vector3 current;
                if (!Get(d.name, out current) || !(d.value is Vector3 || d.value is PlugVector3Path))
                {
                    Debug.LogError("HOTween: can't tween '" + d.name + "' of " + target);
                    return false;
                }
                Prop pr = new Prop { name = d.name, start = current, path = d.value as PlugVector3Path };
                if (pr.path != null) pr.path.Prepare(current, d.relative);
                else pr.change = d.relative ? (Vector3)d.value : (Vector3)d.value - current;
                props.Add(pr);
            }
            return true;
        }

        Vector3 ValueAt(Prop pr, int loop, float t)
        {
            if ((p.loopType == LoopType.Yoyo || p.loopType == LoopType.YoyoInverse) && loop % 2 == 1) t = 1 - t;
            int laps = p.loopType == LoopType.Incremental ? loop : 0;
            if (pr.path != null) return pr.path.At(t) + pr.path.Change * laps;
            return pr.start + pr.change * (laps + t);
        }

        /// <summary>
        /// Only a Transform target and these five names can be read, so Begin rejects anything
        /// else; HOTween itself tweens any public field or property of any object.
        /// </summary>
        bool Get(string name, out Vector3 v)
        {
            v = Vector3.zero;
            Transform tr = target as Transform;
            if (tr == null) return false;
            switch (name)
            {
                case "position": v = tr.position; return true;
                case "localPosition": v = tr.localPosition; return true;
                case "localScale": v = tr.localScale; return true;
                case "rotation": v = tr.rotation.eulerAngles; return true;
                case "localRotation": v = tr.localRotation.eulerAngles; return true;
            }
            return false;
        }

        void Set(string name, Vector3 v)
        {
            Transform tr = (Transform)target;
            switch (name)
            {
                case "position": tr.position = v; break;
                case "localPosition": tr.localPosition = v; break;
                case "localScale": tr.localScale = v; break;
                case "rotation": tr.rotation = Quaternion.Euler(v); break;
                case "localRotation": tr.localRotation = Quaternion.Euler(v); break;
            }
        }
    }

    public class SequenceParms
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        public SequenceParms Loops(int loops) { this.loops = loops; return this; }
        public SequenceParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
    }

    /// <summary>Plays its tweens one after another; each loop starts again from the values of the first play.</summary>
    public class Sequence : ABSTweenComponent
    {
        readonly SequenceParms p;
        readonly List<Tweener> items = new List<Tweener>();
        int current, loopsDone;

        public Sequence(SequenceParms p) { this.p = p ?? new SequenceParms(); }

        public void Append(Tweener tweener)
        {
            HOTween.Remove(tweener);
            items.Add(tweener);
        }

        public void Play() { if (!killed) HOTween.Add(this); }

        internal override void KillTarget(object target) { foreach (Tweener t in items) t.KillTarget(target); }

        internal override double Step(double dt)
        {
            int restarts = 0;
            while (dt >= 0 && !killed)
            {
                if (current >= items.Count)
                {
                    loopsDone++;
                    if (items.Count == 0 || (p.loops >= 0 && loopsDone >= System.Math.Max(p.loops, 1))) return dt;
                    if (items.TrueForAll(t => t.killed)) { killed = true; return dt; }
                    if (++restarts > 100) return -1;
                    for (int i = items.Count - 1; i >= 0; i--) items[i].Rewind();
                    current = 0;
                }
                dt = items[current].Step(dt);
                if (dt >= 0) current++;
            }
            return killed ? 0 : -1;
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>A value for TweenParms.Prop that moves a Vector3 along points (straight lines, or a curve through them).</summary>
    public class PlugVector3Path
    {
        readonly Vector3[] given;
        readonly PathType pathType;
        Axis locked;
        Vector3[] points;
        Vector3 start;

        public PlugVector3Path(Vector3[] path, PathType pathType) { given = path; this.pathType = pathType; }

        public PlugVector3Path LockPosition(Axis lockAxis) { locked = lockAxis; return this; }

        internal Vector3 Change { get { return points[points.Length - 1] - points[0]; } }

        /// <summary>Fixes the points once the tween starts: relative ones are offsets from the start, and the start leads the path.</summary>
        internal void Prepare(Vector3 from, bool relative)
        {
            start = from;
            List<Vector3> list = new List<Vector3> { from };
            foreach (Vector3 v in given ?? new Vector3[0])
            {
                Vector3 pt = relative ? from + v : v;
                if (pt != list[list.Count - 1]) list.Add(pt);
            }
            points = list.ToArray();
        }

        internal Vector3 At(float t)
        {
            Vector3 v = points[points.Length - 1];
            if (points.Length > 1 && t < 1)
            {
                float s = t * (points.Length - 1);
                int i = (int)s;
                float u = s - i;
                Vector3 p1 = points[i], p2 = points[i + 1];
                if (pathType == PathType.Linear) v = Vector3.Lerp(p1, p2, u);
                else
                {
                    Vector3 p0 = i > 0 ? points[i - 1] : p1, p3 = i + 2 < points.Length ? points[i + 2] : p2;
                    float u2 = u * u, u3 = u2 * u;
                    v = 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3);
                }
            }
            if ((locked & Axis.X) != 0) v.x = start.x;
            if ((locked & Axis.Y) != 0) v.y = start.y;
            if ((locked & Axis.Z) != 0) v.z = start.z;
            return v;
        }
    }
}
