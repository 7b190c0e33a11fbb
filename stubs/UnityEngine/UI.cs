// Stand-in for the Unity engine: UnityEvent, the event system (pointer/drag handlers) and the UI components.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Persistent listeners are the ones a scene wires; RemoveAllListeners only drops the run-time ones.
    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> persistent = new List<Delegate>(), runtime = new List<Delegate>();
        public void RemoveAllListeners() => runtime.Clear();
        protected Delegate[] Calls() => persistent.Concat(runtime).Where(d => !(d.Target is Object o) || o).ToArray();
        internal UnityEventBase CloneFor(IDictionary<Object, Object> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.runtime = new List<Delegate>();
            e.persistent = persistent.Select(d => d.Target is Object o && map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d).ToList();
            return e;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public void Invoke() { foreach (var d in Calls()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add(call);
        public void Invoke(T0 arg0) { foreach (var d in Calls()) ((UnityAction<T0>)d)(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    // current is set when an EventSystem wakes or is enabled, and stays while it is disabled (Host clicks check enabled).
    public class EventSystem : UIBehaviour
    {
        static EventSystem cur;
        public static EventSystem current { get => cur ? cur : null; set => cur = value; }
        void Awake() { if (!cur) cur = this; }
        void OnEnable() { cur = this; }
        void OnDestroy() { if (ReferenceEquals(cur, this)) cur = null; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored in this stub. Unity's BaseEventData keeps it for
        /// its input module and selection lookups.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine
{

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        /// <summary>
        /// True here whenever the component is active and enabled. Unity's IsInteractable reads the
        /// interactable flag and any enclosing CanvasGroups instead, and does not look at whether
        /// the component itself is enabled.
        /// </summary>
        public bool IsInteractable() => isActiveAndEnabled;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(on); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float v;
        public float value
        {
            get => v;
            set { float x = Mathf.Clamp01(value); if (v == x) return; v = x; onValueChanged.Invoke(v); }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
    }
}
