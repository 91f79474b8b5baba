// Stand-in for the Unity engine (UnityEngine): time, logging, input, camera, saved preferences,
// resources, scene loading, 2D physics (line casts against boxes), sprites and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void LogError(object message) { Engine.Out.WriteLine("error: " + message); }
        /// <summary>
        /// Draws nothing here; in Unity it draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    public static class Input
    {
        /// <summary>The pointer in pixels, set by the host.</summary>
        public static Vector3 mousePosition;
    }

    /// <summary>One fixed orthographic camera: 100 pixels a unit, world (0, 0) at pixel (480, 320).</summary>
    public class Camera
    {
        public static readonly Camera main = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3((p.x + 4.8f) * 100, (p.y + 3.2f) * 100, p.z); }
        /// <summary>
        /// The given z comes back unchanged, whereas in Unity that z is a distance in front of the
        /// camera and the result lies at that depth.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x / 100 - 4.8f, p.y / 100 - 3.2f, p.z); }
    }

    /// <summary>Saved values, kept in the file named by PLAYERPREFS (else playerprefs.txt in the current folder).</summary>
    public static class PlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = System.IO.Path.GetFullPath(Path);
                if (path != loadedPath)
                {
                    loadedPath = path;
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        /// <summary>
        /// Every Set rewrites the whole file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(loadedPath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { int i; return int.TryParse(GetString(key), out i) ? i : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>A prefab the host registered, a data file from Resources/, or else null.</summary>
        public static Object Load(string path) { return Load(path, null); }

        /// <summary>As Load(path); missing art (sprites, sound clips) comes as a blank placeholder carrying its name.</summary>
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (Engine.Assets.TryGetValue(path, out asset)) return asset;
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            // Unlike Unity, which gives null for any asset it cannot find, a Sprite or AudioClip
            // request here never gives null.
            if (type == typeof(AudioClip) || type == typeof(Sprite))
            {
                Object art = (Object)Activator.CreateInstance(type);
                art.name = path;
                return art;
            }
            return null;
        }
    }

    public static class Application
    {
        /// <summary>At the end of the frame the scene of that build index or name replaces the current one.</summary>
        public static void LoadLevel(int index) { Engine.RequestScene(index); }
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static void LoadLevelAsync(int index) { Engine.RequestScene(index); }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box centred on the object's position plus offset.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = Vector3.one;
        public Vector3 offset;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float fraction;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            int layer;
            return Engine.Layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            RaycastHit2D[] hits = LinecastAll(start, end, layerMask);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>Every active box on a layer in the mask that the segment meets, nearest first.</summary>
        public static RaycastHit2D[] LinecastAll(Vector3 start, Vector3 end, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled) continue;
                // The box uses size and offset as they stand, so the object's scale and rotation
                // do not change it, unlike Unity, where a BoxCollider2D follows the transform's
                // scale and rotation.
                Vector3 centre = go.transform.position + box.offset;
                float t;
                if (Meets(start, end, centre - box.size / 2, centre + box.size / 2, out t))
                    hits.Add(new RaycastHit2D { collider = box, fraction = t });
            }
            return hits.OrderBy(h => h.fraction).ToArray();
        }

        static bool Meets(Vector3 a, Vector3 b, Vector3 min, Vector3 max, out float enter)
        {
            float t0 = 0, t1 = 1;
            enter = 0;
            float[] from = { a.x, a.y }, delta = { b.x - a.x, b.y - a.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(delta[i]) < 1e-9)
                {
                    if (from[i] < lo[i] || from[i] > hi[i]) return false;
                    continue;
                }
                float u = (lo[i] - from[i]) / delta[i], v = (hi[i] - from[i]) / delta[i];
                if (u > v) { float s = u; u = v; v = s; }
                t0 = Math.Max(t0, u);
                t1 = Math.Min(t1, v);
                if (t0 > t1) return false;
            }
            enter = t0;
            return true;
        }
    }

    /// <summary>Plays a clip by printing its name, so that a player can see it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing, paused;

        /// <summary>
        /// With no clip this throws at clip.name, whereas Unity's Play with no clip plays nothing.
        /// </summary>
        public void Play() { playing = true; paused = false; Engine.Out.WriteLine("sound: " + (loop ? "music " : "") + clip.name); }
        public void PlayOneShot(AudioClip effect) { Engine.Out.WriteLine("sound: " + effect.name); }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            Engine.Out.WriteLine("sound: music paused " + clip.name);
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            Engine.Out.WriteLine("sound: music resumed " + clip.name);
        }
    }
}
