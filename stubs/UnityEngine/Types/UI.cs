// Stand-in engine (not Unity): UnityEngine.UI widgets as plain data; nothing is laid out or drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        /// Never null: null is stored as "".
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        /// Sizes the RectTransform to the sprite's pixel size (one UI unit per pixel).
        public void SetNativeSize()
        {
            if (sprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    /// The scroll position is kept as a normalized value (no content is measured); as in Unity,
    /// onValueChanged fires in LateUpdate of a frame in which the position changed.
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        [System.Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        Vector2 m_Position = new Vector2(0f, 1f);
        Vector2 m_PrevPosition = new Vector2(0f, 1f);

        public RectTransform content { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_Position.x; }
            set { m_Position.x = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Position.y; }
            set { m_Position.y = value; }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnEndDrag(PointerEventData eventData) { }

        void LateUpdate()
        {
            if (m_Position == m_PrevPosition) return;
            m_PrevPosition = m_Position;
            onValueChanged.Invoke(m_Position);
        }
    }
}
