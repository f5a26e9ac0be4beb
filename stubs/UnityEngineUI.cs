// Stand-in for Unity's UI, event, event-system, input-system and scene-management modules
// (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.InputSystem,
// UnityEngine.SceneManagement): only the members the game's scripts call, doing their plain work.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void Invoke(T0 arg) { foreach (var c in calls.ToList()) c(arg); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public Image image => GetComponent<Image>();
        protected virtual void Start() { }
    }

    public class Slider : MonoBehaviour
    {
        float val;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        // Setting the value clamps it and, when it changes, tells the listeners.
        public float value
        {
            get => val;
            set
            {
                float v = System.Math.Clamp(wholeNumbers ? (float)System.Math.Round(value) : value, minValue, maxValue);
                if (v == val) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current =>
            SceneRunner.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<EventSystem>()).FirstOrDefault(e => e != null);

        // The active objects with a RectTransform whose rectangle holds the point: each rectangle is
        // centred on the anchored positions of the object and its parents added up, sized by sizeDelta.
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            // Hits come in SceneRunner.objects order, not sorted front to back as Unity's are. Any
            // active object with a RectTransform can be hit, not only UI graphics.
            foreach (var go in SceneRunner.objects.Where(o => o.activeInHierarchy && o.transform is RectTransform))
            {
                var rt = (RectTransform)go.transform;
                Vector2 centre = Vector2.zero;
                for (Transform t = rt; t != null; t = t.parent)
                    if (t is RectTransform r) centre += r.anchoredPosition;
                Vector2 d = data.position - centre;
                if (System.Math.Abs(d.x) <= rt.sizeDelta.x / 2 && System.Math.Abs(d.y) <= rt.sizeDelta.y / 2)
                    results.Add(new RaycastResult { gameObject = go });
            }
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            public bool performed { get; }
            public CallbackContext(bool performed) { this.performed = performed; }
        }
    }

    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        /// <summary>
        /// Always present, and its position is set directly. In Unity, current is null when no
        /// mouse is attached.
        /// </summary>
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
