// Stand-in of Unity's events (UnityEngine.Events), event system (UnityEngine.EventSystems) and UI widgets
// (UnityEngine.UI): widgets hold their state, buttons and toggles call what is wired to them. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Persistent calls are what the editor wires: a target, a method name and, for a static argument, its value.
    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

        public void AddPersistentListener(Object target, string methodName, params object[] args) => persistent.Add((target, methodName, args));

        protected void invoke(object[] dynamicArgs)
        {
            foreach (var (target, method, args) in persistent.ToList())
                if (target) InvokeMethod(target, method, args.Length > 0 ? args : dynamicArgs);
        }

        internal UnityEventBase cloneWith(Func<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = persistent.Select(p => (map(p.target), p.method, p.args)).ToList();
            return copy;
        }

        // Calls a public method by name with arguments converted to its parameters' types.
        public static object InvokeMethod(object target, string methodName, object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new MissingMethodException(target.GetType().Name, methodName);
            var ps = m.GetParameters();
            var converted = args.Select((a, i) => a == null || ps[i].ParameterType.IsInstanceOfType(a) ? a : Convert.ChangeType(a, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return m.Invoke(target, converted);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => invoke(new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => invoke(new object[] { arg0 });
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped here, whereas Unity's BaseEventData keeps it and
        /// exposes the current input module and selected object through it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public Vector2 delta;
        public Camera pressEventCamera;
    }

    public interface IEventSystemHandler { }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<ISubmitHandler> submitHandler => (h, e) => h.OnSubmit(e);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, e) => h.OnPointerExit((PointerEventData)e);
        public static EventFunction<IBeginDragHandler> beginDragHandler => (h, e) => h.OnBeginDrag((PointerEventData)e);
        public static EventFunction<IDragHandler> dragHandler => (h, e) => h.OnDrag((PointerEventData)e);
        public static EventFunction<IEndDragHandler> endDragHandler => (h, e) => h.OnEndDrag((PointerEventData)e);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            handlers.ForEach(h => Engine.guard(() => functor(h, eventData)));
            return handlers.Count > 0;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform => gameObject.transform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture2D texture;
    }

    public class Selectable : Behaviour
    {
        [SerializeField] bool isInteractable = true;
        public bool interactable { get => isInteractable; set => isInteractable = value; }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData) => press();
        public void OnSubmit(BaseEventData eventData) => press();
        void press() { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal IEnumerable<Toggle> toggles => Engine.behaviours.OfType<Toggle>().Where(t => t.group == this);
    }

    // A toggle of a group turned on first turns the group's others off; the last one stays on unless the group allows none.
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value || (!value && group != null && !group.allowSwitchOff && !group.toggles.Any(t => t != this && t.on))) return;
                on = value;
                if (value && group != null) foreach (var other in group.toggles.Where(t => t != this).ToList()) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData) => flip();
        public void OnSubmit(BaseEventData eventData) => flip();
        void flip() { if (isActiveAndEnabled && interactable) isOn = !isOn; }
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    // Scrolls by the drags handed to it.
    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition = 1;
        public float dragSensitivity = 0.001f;
        public void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// Only verticalNormalizedPosition moves, by the drag's y times dragSensitivity and clamped
        /// to 0..1, and no content is moved. The class does not implement the drag handler
        /// interfaces, so ExecuteEvents.Execute never reaches it, unlike Unity's ScrollRect.
        /// </summary>
        public void OnDrag(PointerEventData eventData) => verticalNormalizedPosition = Mathf.Clamp01(verticalNormalizedPosition + eventData.delta.y * dragSensitivity);
        public void OnEndDrag(PointerEventData eventData) { }
    }

    /// <summary>
    /// These components are empty in this stub: a Mask or RectMask2D clips nothing, and the fitters
    /// and layout group neither place nor size anything, unlike Unity's.
    /// </summary>
    public class Mask : Behaviour { }
    public class RectMask2D : Behaviour { }
    public class AspectRatioFitter : Behaviour { }
    public class VerticalLayoutGroup : Behaviour { }
    public class ContentSizeFitter : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution;
    }

    // No layout engine: the scripts place what they lay out themselves.
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
