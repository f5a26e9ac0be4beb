// The stand-in's own runner, in place of the Unity engine's player loop: it loads the scene that
// was built (Awake, then Start), steps frames (Start, Update, tweens, animators, LateUpdate) and
// resets the one global scene between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneRunner
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects => objects;
        public static bool QuitRequested { get; internal set; }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        // Calls a message such as Awake or Update by name, whatever its visibility, as Unity does.
        static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // Awake on every component of the scene, then Start on the active ones.
        public static void Load()
        {
            foreach (var b in Behaviours()) Send(b, "Awake");
            StartPending();
        }

        static void StartPending()
        {
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled && started.Add(b)))
                Send(b, "Start");
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            StartPending();
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled)) Send(b, "Update");
            DG.Tweening.TweenManager.Update(dt);
            foreach (var a in objects.ToList().SelectMany(o => o.components.OfType<Animator>()).Where(a => a.isActiveAndEnabled))
                a.Step(dt);
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled)) Send(b, "LateUpdate");
        }

        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            QuitRequested = false;
            Camera.Reset();
            DG.Tweening.TweenManager.Reset();
        }
    }
}
