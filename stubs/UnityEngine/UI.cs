// Stand-in for the Unity engine's UI, event and event-system modules: components that hold their values and call their listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        internal object CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var d in listeners)
            {
                object target;
                if (d.Target != null && map.TryGetValue(d.Target, out target)) copy.listeners.Add(Delegate.CreateDelegate(d.GetType(), target, d.Method));
                else copy.listeners.Add(d);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public InputButton button;
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// In this stub the event system is found by a scene search on each read, whereas Unity
        /// keeps the one last enabled; with several in the scene, the two can differ.
        /// </summary>
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        /// <summary>
        /// Sets the alpha at once and ignores duration and ignoreTimeScale, unlike Unity's
        /// CrossFadeAlpha, which fades over the given time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite, overrideSprite;
        public Type type;
        public float fillAmount = 1f;
    }

    public class Selectable : UIBehaviour
    {
        /// <summary>The selectable below this one, as the scene's navigation would set it; else the next one made.</summary>
        public Selectable selectOnDown;
        public Selectable FindSelectableOnDown()
        {
            if (selectOnDown != null) return selectOnDown;
            var all = FindObjectsOfType<Selectable>();
            int i = Array.IndexOf(all, this);
            return i >= 0 && i + 1 < all.Length ? all[i + 1] : null;
        }
        public virtual void Select() { var es = EventSystem.current; if (es != null) es.SetSelectedGameObject(gameObject); }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public class OnChangeEvent : UnityEvent<string> { }
        string _text = "";
        public string text { get { return _text; } set { _text = value ?? ""; onValueChanged.Invoke(_text); } }
        public bool isFocused { get; private set; }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public void OnPointerClick(PointerEventData eventData) { isFocused = true; Select(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        public bool isOn { get { return _isOn; } set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
        public ToggleEvent onValueChanged = new ToggleEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float _value;
        public float maxValue = 1f;
        public float value
        {
            get { return _value; }
            set
            {
                // The lower bound is fixed at 0 and whole numbers are not enforced in this stub,
                // unlike Unity's Slider, which clamps to minValue and can round with wholeNumbers.
                float v = Mathf.Clamp(value, 0f, maxValue);
                if (v == _value) return;
                _value = v; onValueChanged.Invoke(v);
            }
        }
        public SliderEvent onValueChanged = new SliderEvent();
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        int _value;
        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// Any int is stored here, unlike Unity's Dropdown, which clamps the value to the range of
        /// its options.
        /// </summary>
        public int value { get { return _value; } set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); } }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public void ClearOptions() { options.Clear(); _value = 0; }
        public void AddOptions(List<string> list) { options.AddRange(list.Select(s => new OptionData(s))); }
        public void AddOptions(List<OptionData> list) { options.AddRange(list); }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
