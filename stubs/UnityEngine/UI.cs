// Stand-in for the Unity UI module (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets keep
// the values scripts set; buttons, sliders, scroll views and event triggers call their listeners. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public abstract class UnityEventBase
    {
        // Listeners wired in a scene: a target object, a method name and fixed arguments (none: the event's own).
        List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();
        public void AddPersistentListener(Object target, string method, params object[] args) { persistent.Add((target, method, args)); }

        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (var (target, method, args) in persistent.ToList())
            {
                if (!target) continue;
                // This picks the public method of that name with the most parameters. Unity
                // matches the argument types stored with the listener.
                MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .Where(x => x.Name == method).OrderByDescending(x => x.GetParameters().Length).First();
                object[] pass = args.Length > 0 || m.GetParameters().Length == 0 ? args : eventArgs;
                EngineHost.SafeCall(() => m.Invoke(target, pass.Length == 0 ? null : pass));
            }
        }

        internal UnityEventBase Copy(Func<object, object> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = persistent.Select(p => ((Object)remap(p.target), p.method, p.args)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { InvokePersistent(new object[0]); listeners?.Invoke(); }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        event UnityAction<T> listeners;
        public void AddListener(UnityAction<T> call) { listeners += call; }
        public void Invoke(T arg) { InvokePersistent(new object[] { arg }); listeners?.Invoke(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta;
    }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public abstract class UIBehaviour : Behaviour { }

    public enum EventTriggerType { BeginDrag, Drag, EndDrag }

    public class EventTrigger : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();

        public void Add(EventTriggerType type, Object target, string method)
        {
            var entry = new Entry { eventID = type };
            entry.callback.AddPersistentListener(target, method);
            triggers.Add(entry);
        }
        void Fire(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry e in triggers.ToList()) if (e.eventID == type) e.callback.Invoke(data);
        }
        public void OnBeginDrag(PointerEventData eventData) { Fire(EventTriggerType.BeginDrag, eventData); }
        public void OnDrag(PointerEventData eventData) { Fire(EventTriggerType.Drag, eventData); }
        public void OnEndDrag(PointerEventData eventData) { Fire(EventTriggerType.EndDrag, eventData); }

        internal override void AfterCopy(Func<object, object> copy)
        {
            triggers = triggers.Select(e => new Entry { eventID = e.eventID, callback = (TriggerEvent)e.callback.Copy(copy) }).ToList();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public enum FillMethod { Horizontal, Radial360 }
        float fill = 1f;
        public Sprite sprite;
        public FillMethod fillMethod = FillMethod.Radial360;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14, resizeTextMaxSize = 40;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Only the widget's own flag counts here. Unity also requires enclosing CanvasGroups to
        /// allow interaction.
        /// </summary>
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        public float minValue, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        // A drag moves the handle along the slider's width: the whole width spans minValue..maxValue.
        public void OnDrag(PointerEventData eventData)
        {
            value += eventData.delta.x / ((RectTransform)transform).rect.width * (maxValue - minValue);
        }
    }

    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        float horizontal, vertical;
        public RectTransform content;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        /// <summary>
        /// Setting these only stores the clamped number here. In Unity, setting them moves the
        /// content.
        /// </summary>
        public float horizontalNormalizedPosition { get { return horizontal; } set { horizontal = Mathf.Clamp01(value); } }
        public float verticalNormalizedPosition { get { return vertical; } set { vertical = Mathf.Clamp01(value); } }

        public void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            // Content moves only horizontally here, and the normalized positions are not updated,
            // so listeners get the stored values. Unity follows its horizontal and vertical
            // settings and reports the new position.
            content.anchoredPosition += new Vector2(eventData.delta.x, 0);
            onValueChanged.Invoke(new Vector2(horizontal, vertical));
        }
    }

    public class Outline : UIBehaviour { }
}
