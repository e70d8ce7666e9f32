// Stand-in for the Unity engine's UnityEngine.UI: graphics and controls that keep their values;
// the console player shows texts and raises the controls' events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public CanvasRenderer canvasRenderer { get { return gameObject.GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        /// <summary>
        /// The alpha is set at once and the duration is ignored, unlike Unity, which fades over
        /// that time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;

        public Font font { get; set; }

        // Sizes as if each character were a square of the font size.
        public float preferredWidth
        {
            get
            {
                int n = 0;
                foreach (string line in text.Split('\n')) n = Math.Max(n, line.Length);
                return n * fontSize;
            }
        }

        public float preferredHeight { get { return text.Split('\n').Length * fontSize * 1.2f; } }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;

        public Sprite sprite { get; set; }
        /// <summary>
        /// Nothing is resized here, unlike Unity, which sizes the rectangle to the sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float mValue;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return mValue; }
            set
            {
                // The value is stored as given with no limits, unlike Unity's Slider, which clamps
                // it to its minimum and maximum (0 to 1 by default).
                if (mValue == value) return;
                mValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        string mText = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return mText; }
            set
            {
                if (mText == (value ?? "")) return;
                mText = value ?? "";
                onValueChanged.Invoke(mText);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public TextAnchor childAlignment;
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;
        public float scaleFactor = 1f;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public float GetAlpha() { return alpha; }
        public void SetAlpha(float value) { alpha = value; }
    }
}
