// Stand-in for UnityEngine.Events (UnityEvent, UnityAction), UnityEngine.UI (Selectable, Button, Image,
// Text, Slider, Toggle) and UnityEngine.EventSystems (EventSystem, EventTrigger, pointer events). Nothing
// is drawn; the host clicks and hovers through EventSystem.Click and EventSystem.PointerEnter.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _listeners.Remove(call);
        }

        public void Invoke()
        {
            _listeners.ToList().ForEach(l => l());
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            _listeners.ToList().ForEach(l => l(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A click does nothing while the button is inactive or not interactable.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // The pointer button is not checked, while Unity's Button reacts only to the left
            // button.
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _value;

        public float minValue = 0f;
        public float maxValue = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>Clamped to minValue..maxValue; a change fires onValueChanged, from code too.</summary>
        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v != _value)
                {
                    _value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool _isOn = true;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>A change fires onValueChanged, from code too.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (value != _isOn)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        PointerDown,
        PointerUp,
        PointerClick,
        Select
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        /// <summary>
        /// Only PointerEnter entries are ever run. Unity's EventTrigger implements every pointer,
        /// drag and selection handler and runs the matching entries for each.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            foreach (Entry entry in triggers.Where(t => t.eventID == EventTriggerType.PointerEnter).ToList())
            {
                entry.callback.Invoke(eventData);
            }
        }
    }

    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private static EventSystem _current;
        private GameObject _selected;

        public static EventSystem current
        {
            get { return _current; }
            set
            {
                _current = value;
                if (value == null)
                {
                    systems.Clear();
                }
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return _selected == null ? null : _selected; }
        }

        /// <summary>
        /// This only stores the object, while Unity's version also sends deselect and select events
        /// to the old and new selections.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            _selected = selected;
        }

        /// <summary>Host side: a pointer click on the object, reaching every click handler on it.</summary>
        public void Click(GameObject target)
        {
            var data = new PointerEventData(this);
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(data);
            }
        }

        /// <summary>Host side: the pointer enters the object, reaching every enter handler on it.</summary>
        public void PointerEnter(GameObject target)
        {
            var data = new PointerEventData(this);
            foreach (IPointerEnterHandler handler in target.GetComponents<IPointerEnterHandler>())
            {
                handler.OnPointerEnter(data);
            }
        }

        private void OnEnable()
        {
            systems.Add(this);
            _current = systems[0];
        }

        private void OnDisable()
        {
            systems.Remove(this);
            _current = systems.FirstOrDefault();
        }
    }
}
