// Stand-in for the Unity engine's core scripting API (UnityEngine): scene objects, components,
// the maths types, resources, sound, animation and the other members the game's scripts call.
// It is not the engine: SceneRunner (Runner.cs) plays the engine's part of loading and frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";
        /// <summary>
        /// Only a null reference tests false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        public override string ToString() => name;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
            SceneRunner.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        void Attach(Component c) { c.gameObject = this; c.name = name; components.Add(c); }
        public Component AddComponent(Type t) { var c = (Component)Activator.CreateInstance(t); Attach(c); return c; }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        // Finds an active object by name, or by a path of names from a root object.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var go in SceneRunner.objects)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.transform;
                int i = parts.Length - 1;
                while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
                if (i == 0) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        /// <summary>
        /// Position and rotation are stored as given and never combined with the parent's, unlike
        /// Unity, where both are world space and follow the parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        // A child by name, or a path of names below this one; inactive children are found too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    public class ScriptableObject : Object { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        /// <summary>
        /// Compares floats exactly; Unity's == counts vectors within a tiny distance as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float ka = 1 - t, kb = t;
            if (Math.Abs(dot) < 0.9995f)
            {
                double th = Math.Acos(Math.Clamp(dot, -1f, 1f)), s = Math.Sin(th);
                ka = (float)(Math.Sin((1 - t) * th) / s);
                kb = (float)(Math.Sin(t * th) / s);
            }
            return new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
        }
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// Never returns max itself, since NextDouble stays below 1; Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Only raises SceneRunner.QuitRequested, while Unity closes the player.
        /// </summary>
        public static void Quit() { SceneRunner.QuitRequested = true; }
    }

    public static class Debug
    {
        public static int errorCount;
        public static void LogWarning(object m) => Console.Error.WriteLine("Warning: " + m);
        public static void LogError(object m) { errorCount++; Console.Error.WriteLine("Error: " + m); }
        public static void LogException(Exception e) { errorCount++; Console.Error.WriteLine("Exception: " + e); }
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg" };
        static readonly string[] SoundExt = { ".wav", ".mp3", ".ogg" };

        // Loads an asset from the Resources folder beside the program; the path has no extension.
        public static Object Load(string path)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full));
            if (file == null) return null;
            var ext = Path.GetExtension(file).ToLowerInvariant();
            var name = Path.GetFileNameWithoutExtension(file);
            if (ext == ".txt") return new TextAsset { name = name, text = File.ReadAllText(file) };
            // Sprites and clips carry only the file's name, with no image or sound data read,
            // unlike Unity's loaded assets.
            if (ImageExt.Contains(ext)) return new Sprite { name = name };
            if (SoundExt.Contains(ext)) return new AudioClip { name = name };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class Material : Object { }

    public class Mesh : Object
    {
        public readonly List<string> blendShapeNames = new List<string>();
        public int blendShapeCount => blendShapeNames.Count;
        public string GetBlendShapeName(int i) => blendShapeNames[i];
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public Mesh sharedMesh { get; set; }
        public void SetBlendShapeWeight(int index, float value)
        {
            if (index < 0 || index >= sharedMesh.blendShapeCount) { Debug.LogError("Blend shape index out of bounds: " + index); return; }
            weights[index] = value;
        }
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out var v) ? v : 0f;
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false when a clip that does
        /// not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Records the clip in oneShots and plays nothing.
        /// </summary>
        public void PlayOneShot(AudioClip c)
        {
            if (c == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            oneShots.Add(c);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour
    {
        static Camera mainCam;
        /// <summary>
        /// Makes a camera when none has been made yet; Unity returns the first enabled camera
        /// tagged MainCamera, or null.
        /// </summary>
        public static Camera main => mainCam ??= new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        internal static void Reset() { mainCam = null; }
        // A plain stand-in: screen points are taken as world points.
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string s) { state = s; }
        public bool IsName(string n) => n == state;
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // A plain stand-in for an animator controller: Play or a trigger enters a state of that name,
    // which goes back to Idle after one second; the behaviours hear the entry and the exit of
    // every state but Idle.
    public class Animator : Behaviour
    {
        public const string Idle = "Idle";
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<string> layers = new List<string> { "Base Layer" };
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly HashSet<string> paramNames = new HashSet<string>();
        float stateTime;
        public string state { get; private set; } = Idle;

        public AnimatorControllerParameter[] parameters =>
            paramNames.Select(n => new AnimatorControllerParameter { name = n }).ToArray();
        public int layerCount => layers.Count;
        public string GetLayerName(int i) => layers[i];
        public void SetLayerWeight(int i, float w) { layerWeights[i] = w; }
        /// <summary>
        /// Ignores the layer, so every layer reports the one state, whereas Unity keeps a state for
        /// each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);
        public void SetFloat(string n, float v) { paramNames.Add(n); floats[n] = v; }
        public void SetTrigger(string n) { paramNames.Add(n); triggers.Add(n); ChangeState(n); }
        public void ResetTrigger(string n) { triggers.Remove(n); }
        /// <summary>
        /// Ignores layer and normalizedTime, which Unity uses to pick the layer and the start
        /// point.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => ChangeState(stateName);

        void ChangeState(string next)
        {
            var info = new AnimatorStateInfo(state);
            if (state != Idle) foreach (var b in behaviours) b.OnStateExit(this, info, 0);
            state = next;
            stateTime = 0;
            if (state != Idle) foreach (var b in behaviours) b.OnStateEnter(this, new AnimatorStateInfo(state), 0);
        }

        internal void Step(float dt)
        {
            if (state == Idle) return;
            stateTime += dt;
            if (stateTime >= 1f - 1e-4f) ChangeState(Idle);
        }
    }
}
