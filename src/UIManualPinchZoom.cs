/*
 * Lets the user drag, zoom and rotate this RectTransform, usually the inserted photo. A drag
 * starts when the pointer goes down inside the parent's rect while isMovable is true, or through
 * the PointerDown and PointerUp buttons, and each frame then moves anchoredPosition by the
 * pointer's screen-pixel change. Update runs DesktopUpdate on every platform to track press and
 * release, and on mobile it moves the object only with a single moving touch. Zoom and angle
 * buttons change scale and rotation by fixed steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIManualPinchZoom : MonoBehaviour
{
    /// <summary>
    /// Amount added to or taken from the x and y scale per zoom button press.
    /// </summary>
    public float zoomFactor;
    /// <summary>
    /// Degrees turned per angle button press.
    /// </summary>
    public float angleFactor;

    bool isMousePressed;
    RectTransform thisTransform;
    Vector2 previousPos, currentPos;

    RaycastHit2D hit;

    public bool isMovable = false;
    void Awake()
    {
        isMovable = false;
        thisTransform = GetComponent<RectTransform>();
    }
    void OnEnable()
    {
        // The scale is reset only when the object was movable at its last enable, before isMovable
        // is refreshed from whether the insert-photo panel is active.
        if (isMovable)
        {
            thisTransform.localScale = Vector3.one;
        }
        isMovable = UIController.instance.IsInsertPhotoPanelActive();
    }
    // Update is called once per frame
    void Update()
    {
        if (Application.isMobilePlatform)
        {
            DesktopUpdate();
            PanInMobilePlatform();
        }
        else
        {
            DesktopUpdate();
            PanInDesktopPlatform();
        }
    }

    private void DesktopUpdate()
    {
        if (Input.GetMouseButtonDown(0) && isMovable)
        {
            PointerEventData ped = new PointerEventData(EventSystem.current);
            ped.position = Input.mousePosition;
            // The press is tested against the parent's rect, so a press anywhere inside the parent
            // starts a drag, even outside this object.
            if (IsOverGameObject(ped))
            {
                isMousePressed = true;
                currentPos = Input.mousePosition;
                previousPos = currentPos;
            }
        }
        else if (Input.GetMouseButtonUp(0) && isMovable)
        {
            isMousePressed = false;
            currentPos = Input.mousePosition;
            previousPos = currentPos;
        }
    }

    bool IsOverGameObject(PointerEventData ped)
    {
        Vector2 localpos;
        // Returns false when the screen point cannot be mapped onto the parent's plane.
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(thisTransform.parent.GetComponent<RectTransform>(), ped.position, ped.pressEventCamera, out localpos))
            return false;

        if (thisTransform.parent.GetComponent<RectTransform>().rect.Contains(localpos))
            return true;

        return false;
    }

    #region Button Functions

    public void PointerDown()
    {
        // previousPos is set equal to currentPos so the first pan step moves by zero.
        isMousePressed = true;
        currentPos = Input.mousePosition;
        previousPos = currentPos;
    }

    public void PointerUp()
    {
        isMousePressed = false;
        currentPos = Input.mousePosition;
        previousPos = currentPos;
    }

    public void ZoomPlus()
    {
        thisTransform.localScale += new Vector3(zoomFactor, zoomFactor, 0);
    }

    public void ZoomMinus()
    {
        // The check is made before subtracting, so with a zoomFactor of 0.1 a scale of 0.15 drops
        // to 0.05.
        if (thisTransform.localScale.x > 0.1f)
            thisTransform.localScale -= new Vector3(zoomFactor, zoomFactor, 0);
    }

    public void AnglePlus()
    {
        // Subtracting from z turns the object clockwise; AngleMinus adds and turns it
        // counterclockwise.
        thisTransform.rotation = Quaternion.Euler(new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, thisTransform.eulerAngles.z - angleFactor));
    }

    public void AngleMinus()
    {
        thisTransform.rotation = Quaternion.Euler(new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, thisTransform.eulerAngles.z + angleFactor));
    }
    #endregion

    private void PanInMobilePlatform()
    {
        if (isMousePressed == true)
        {
            // Only a single moving touch pans; with two or more touches the object stays put.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Touch touch = Input.GetTouch(0);
                    currentPos = touch.position;
                    Vector2 difference = currentPos - previousPos;
                    // The delta is in screen pixels and is added directly to anchoredPosition.
                    Vector2 finalPosition = thisTransform.anchoredPosition + difference;
                    thisTransform.anchoredPosition = finalPosition;
                    previousPos = currentPos;
                }
            }
        }
    }

    private void PanInDesktopPlatform()
    {
        if (Input.GetMouseButton(0) && isMousePressed)
        {
            currentPos = Input.mousePosition;
            Vector2 difference = currentPos - previousPos;
            Vector2 finalPosition = thisTransform.anchoredPosition + difference;
            thisTransform.anchoredPosition = finalPosition;
            previousPos = currentPos;
        }
    }
}
