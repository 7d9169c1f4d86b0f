// Stand-in for Unity's UI parts and event system: buttons, texts, images, toggles, sliders,
// canvas groups, scroll rects and grids hold their state; clicks and drags come from the start program.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg) { foreach (var l in listeners.ToArray()) l(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class Canvas : MonoBehaviour { }

    public class CanvasGroup : MonoBehaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity's Button also ignores clicks of other pointer buttons than the left one and
            // clicks under a CanvasGroup that is not interactable; this stub checks only its own
            // flag and whether it is active and enabled.
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool value;

        /// <summary>Setting a new value tells the listeners; setting the same value does not.</summary>
        public bool isOn
        {
            get { return value; }
            set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(value); }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled) isOn = !isOn;
        }
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field here, so it has no clamping to a range and raises no onValueChanged event,
        /// unlike Unity's Slider.
        /// </summary>
        public float value;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 spacing;
        public Vector2 cellSize = new Vector2(100, 100);
    }

    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool vertical = true;
        public bool horizontal = true;
        Vector2 dragStart;
        Vector3 contentStart;

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragStart = eventData.position;
            contentStart = content.localPosition;
        }

        /// <summary>Moves the content with the pointer along the axes this scroll rect allows.</summary>
        public void OnDrag(PointerEventData eventData)
        {
            var delta = eventData.position - dragStart;
            // Content moves by the raw pointer delta with no bounds, elasticity or inertia, unlike
            // Unity's ScrollRect.
            content.localPosition = new Vector3(contentStart.x + (horizontal ? delta.x : 0), contentStart.y + (vertical ? delta.y : 0), contentStart.z);
        }

        public void OnEndDrag(PointerEventData eventData) { }
    }
}
