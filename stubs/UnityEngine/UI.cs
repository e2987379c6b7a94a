// Stand-in for the Unity engine's UI module (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events, RectTransformUtility) and for UnityEngine.SceneManagement: not Unity's code.
// Called members only; nothing is drawn. A click is the host's call of Button.OnPointerClick.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        // A tap: only an active, enabled and interactable button answers it.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class Mask : MonoBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution;
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void OnEnable() { current = this; }

        // Whether the mouse is over an enabled graphic (Image, RawImage, Text) of an active object.
        public bool IsPointerOverGameObject()
        {
            foreach (Component c in Engine.Components())
                if (c is Graphic graphic && graphic.enabled && RectTransformUtility.Contains((RectTransform)c.transform, Input.mousePosition))
                    return true;
            return false;
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;

        public PointerEventData(EventSystem eventSystem) { }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        internal static bool Contains(RectTransform rect, Vector2 screenPoint)
        {
            return rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
        }
    }

    public struct RaycastHit2D { }
}

// Named by a using in UIComponentScreenShot; nothing in it is called.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
