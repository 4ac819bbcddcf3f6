// Stand-in for the engine's UI: UnityEvent, Button, Image, Text, the pointer event interfaces and
// ExecuteEvents. Nothing is drawn; a UI object's screen point is its world position.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>A UI object's screen point is its world position, so the camera plays no part.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Persistent listeners come from the prefab and are copied by Instantiate; runtime ones are not.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, string method)> persistent = new List<(Object, string)>();

        protected void InvokePersistent()
        {
            foreach (var (target, method) in persistent.ToArray())
            {
                if (target == null) continue;
                MethodInfo m = Engine.FindMethod(target.GetType(), method, 0);
                if (m == null) throw new MissingMethodException(target.GetType().Name, method);
                try
                {
                    m.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        /// <summary>Sprites are blank and have no size, so nothing changes.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>
        /// A click at target's centre goes to the topmost Graphic there (later in the hierarchy is on
        /// top) and its Button. False, with what was hit, when that is not target or inside it.
        /// </summary>
        public static bool Click(GameObject target, out GameObject hit)
        {
            hit = Engine.roots.SelectMany(r => r.Walk(false)).SelectMany(g => g.components).OfType<UI.Graphic>()
                .LastOrDefault(g => g.enabled && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, target.transform.position, null))?.gameObject;
            if (hit == null || !target.Walk().Contains(hit)) return false;
            UI.Button button = hit.GetComponentInParent<UI.Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
            return true;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public bool IsPointerMoving() => delta.sqrMagnitude > 0;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, d) => h.OnPointerExit((PointerEventData)d);

        /// <summary>Sends to every active, enabled handler on the target; true if there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = target.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            handlers.ForEach(h => functor(h, eventData));
            return handlers.Count > 0;
        }

        /// <summary>The first object from root upward that has a handler gets the event; returns it.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root?.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            }
            return null;
        }
    }
}
