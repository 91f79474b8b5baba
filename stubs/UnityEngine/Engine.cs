// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs and a host drives here.
// It keeps the scene's objects, builds scenes from the host's list, clones prefabs, calls the
// life-cycle methods frame by frame, runs invokes and tweens, and destroys objects at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where Debug and sound lines are printed.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>The project's layer table (LayerMask.NameToLayer reads it).</summary>
        public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();
        /// <summary>Assets that Resources.Load returns by name (prefabs).</summary>
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        /// <summary>Called once a frame with the scaled and the unscaled frame time (tween engines).</summary>
        public static event Action<float, float> Tick;

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static object pendingScene;
        static double fixedTime;
        internal static bool loading;

        public static string SceneName { get; private set; }
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

        /// <summary>Adds a scene to the build list: its index is the order of the calls.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Forgets every scene, object and invoke, and resets the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            scenes.Clear(); objects.Clear(); toDestroy.Clear(); invokes.Clear(); Layers.Clear(); Assets.Clear();
            pendingScene = null; fixedTime = 0; SceneName = null;
            Time.timeScale = 1;
        }

        /// <summary>Takes an object (with its children) out of the scene: it becomes a prefab that only clones of it live from.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            objects.Remove(go);
            go.isPrefab = true;
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
            return go;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void RequestScene(object scene) { pendingScene = scene; }

        /// <summary>Builds a scene now: the old scene's objects go, the new ones are made, then woken in order.</summary>
        public static void LoadScene(object scene)
        {
            int index = scene is int ? (int)scene : scenes.FindIndex(s => s.Key == (string)scene);
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level '" + scene + "' couldn't be loaded because it is not in the build list");
                return;
            }
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects = new List<GameObject>();
            invokes.Clear();
            SceneName = scenes[index].Key;
            loading = true;
            try { scenes[index].Value(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) AwakeHierarchy(go);
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            float scaled = dt * Time.timeScale;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = scaled;
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && !b.started) Start(b);

            fixedTime += scaled;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.started) Call(b, "FixedUpdate");
            }
            Time.deltaTime = scaled;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (!Runs(b)) continue;
                if (!b.started) Start(b);
                Call(b, "Update");
            }
            RunInvokes(scaled);
            if (Tick != null) Tick(scaled, dt);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            Object[] dead = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (Object o in dead)
            {
                GameObject go = o as GameObject;
                if (go != null)
                {
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else if (o is Component)
                {
                    o.destroyed = true;
                    ((Component)o).gameObject.components.Remove((Component)o);
                }
            }
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>
        /// Destroyed objects and their components are only flagged here, and no OnDisable or
        /// OnDestroy message is sent, unlike Unity, which calls OnDestroy on each destroyed
        /// MonoBehaviour.
        /// </summary>
        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        internal static void DestroyAtEndOfFrame(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static void Start(MonoBehaviour b) { b.started = true; Call(b, "Start"); }

        /// <summary>Wakes every behaviour of an active hierarchy that has not woken yet, parents first.</summary>
        internal static void AwakeHierarchy(GameObject go)
        {
            if (!go.activeInHierarchy || go.isPrefab) return;
            foreach (Component c in go.Components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake"); }
            }
            foreach (Transform child in go.transform) AwakeHierarchy(child.gameObject);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>A method of that name (any access, base classes too) taking that many parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[key] = found;
            return found;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m != null) Call(b, m, null);
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + b.GetType().Name + "." + m.Name + ")\n" + inner.StackTrace);
            }
        }

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double remaining;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = b, method = method, remaining = time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(i => i.target == (object)b && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return invokes.Any(i => i.target == (object)b && i.method == method);
        }

        static void RunInvokes(float dt)
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                i.remaining -= dt;
                if (i.remaining > 1e-6) continue;
                if (i.repeat > 0) i.remaining += i.repeat; else invokes.Remove(i);
                Call(i.target, i.method);
            }
        }

        /// <summary>Clones a hierarchy: fields are copied, and references to objects inside it point at the copies.</summary>
        internal static GameObject Clone(GameObject source, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneObjects(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (!loading) AwakeHierarchy(copy);
            return copy;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform) CloneObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Fields declared by types outside this assembly are copied only when public,
                    // so a private field marked SerializeField keeps its initial value in the
                    // clone, unlike Unity, which copies it from the source.
                    if (t.Assembly != engine && !f.IsPublic) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference value, a Dictionary for one, ends up shared by source and clone,
            // unlike Unity, which does not serialize dictionaries and leaves the clone with what
            // its own field initializer made.
            return value;
        }
    }
}
