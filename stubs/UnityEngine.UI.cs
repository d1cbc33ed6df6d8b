// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the
// graphics, buttons, scroll view and pointer events that the game uses.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A UI element with a colour, faded and tinted by the tweens.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Shadow : MonoBehaviour { }

    /// <summary>A vertical scroll view: a drag moves its content by the pointer's travel.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool dragging;

        public void OnBeginDrag(PointerEventData eventData) { dragging = true; }
        public void OnEndDrag(PointerEventData eventData) { dragging = false; }

        public void OnDrag(PointerEventData eventData)
        {
            if (dragging) content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + eventData.delta.y);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        void OnEnable() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
