// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: UI components that hold state and raise their events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        // Persistent listeners stand for calls wired in the scene; RemoveAllListeners keeps them.
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddPersistentListener(UnityAction call)
        {
            persistent.Add(call);
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // Calls the listeners there at the start, persistent ones first.
        public void Invoke()
        {
            var calls = new List<UnityAction>(persistent);
            calls.AddRange(listeners);
            foreach (UnityAction call in calls)
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddPersistentListener(UnityAction<T0> call)
        {
            persistent.Add(call);
        }

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            var calls = new List<UnityAction<T0>>(persistent);
            calls.AddRange(listeners);
            foreach (UnityAction<T0> call in calls)
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped and the data holds nothing, whereas Unity's carries
        /// the pointer's position, button and press details.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        // Without a target graphic set, the Image on the same object.
        public Image image
        {
            get
            {
                if (targetGraphic == null)
                {
                    // Reading image here also stores the found graphic in targetGraphic. Unity's
                    // getter only casts targetGraphic, which Unity's Editor fills when the
                    // component is added.
                    targetGraphic = GetComponent<Graphic>();
                }
                return targetGraphic as Image;
            }
            set { targetGraphic = value; }
        }

        public bool IsInteractable()
        {
            // Only the interactable flag counts here; Unity's IsInteractable also returns false
            // when a parent CanvasGroup disallows interaction.
            return interactable;
        }

        // Clicks reach only an enabled component on an active object.
        protected bool Clickable()
        {
            return isActiveAndEnabled && IsInteractable();
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        float min;
        float max = 1f;
        float current;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }

        // Clamped to [minValue, maxValue]; onValueChanged only on a change.
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v == current)
                {
                    return;
                }
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff { get; set; }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        bool on;

        public ToggleGroup group { get; set; }
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        // onValueChanged only on a change; turning on switches off the others of its group.
        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on)
                {
                    return;
                }
                // Any value set from code is kept here. Unity's setter turns the toggle back on
                // when it is in an active group that forbids switch-off and no other toggle in
                // that group is on.
                on = value;
                if (on && group != null)
                {
                    foreach (Toggle other in Object.FindObjectsOfType<Toggle>())
                    {
                        if (other != this && other.group == group)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(on);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Clickable() || (on && group != null && !group.allowSwitchOff))
            {
                return;
            }
            isOn = !on;
        }
    }

    public class Scrollbar : Selectable
    {
        float current;
        float length = 0.2f;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == current)
                {
                    return;
                }
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public float size
        {
            get { return length; }
            set { length = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}
