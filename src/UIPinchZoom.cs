/*
 * Lets a UI map be panned and zoomed: mouse drags with a double-click zoom toggle in the macOS
 * editor, and one-finger drags elsewhere, while two-finger pinches are checked on every platform.
 * Update records press and release positions, runs the pan handler for the platform, then the
 * pinch check. Zoom keeps localScale between MIN_ZOOM and MAX_ZOOM, and the anchored position
 * taken in Awake is the centre for pan bounds and for zooming back out. The LerpScale coroutine
 * animates double-click zooms and sets isLerping, which blocks panning and further animations
 * while it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class UIPinchZoom : MonoBehaviour
{
    /// <summary>
    /// Scale limits for pinch clamping and the double-click toggle; the toggle compares against
    /// MIN_ZOOM exactly, so the scale must sit at exactly that value to count as zoomed out.
    /// </summary>
    private const float MAX_ZOOM = 3f;
    private const float MIN_ZOOM = 0.01f;

	/// <summary>
	/// Scale added or removed per pinch frame, however far the fingers moved; at 0.02, going from 1
	/// to 3 takes 100 frames.
	/// </summary>
	public float scaleFactor = 0.02f;
	private RectTransform thisTransform;
	/// <summary>
	/// Static, so the last pinch midpoint is shared by every instance of this component.
	/// </summary>
	private static Vector3 prevPos = Vector3.zero;
	/// <summary>
	/// Captured in Awake; the centre of the pan bounds and the position restored when zooming out.
	/// </summary>
	private Vector3 originalPos;
	private bool isMousePressed = false;

    /// <summary>
    /// A second click counts only if it arrives within delay seconds of the first, whose time is
    /// kept in timer_for_double_click.
    /// </summary>
    private bool one_click = false;
    private bool timer_running;
    private float timer_for_double_click;
    private bool isLerping = false;
    /// <summary>
    /// Pointer positions in screen pixels; each pan frame adds their difference to the anchored
    /// position.
    /// </summary>
    private Vector2 previousPos;
    private Vector2 currentPos;
    private Vector2 prevDist = new Vector2(0,0);
    private Vector2 curDist = new Vector2(0,0);
    private Vector2 midPoint = new Vector2 (0, 0);
    private float delay = 0.2f;

	private void Awake()
	{
        isMousePressed = false;
		thisTransform = GetComponent<RectTransform>();
		originalPos = thisTransform.anchoredPosition;
	}

	private void Update()
	{ 
        // Resetting both positions on press and release makes the first drag delta zero, so the
        // map does not jump.
        if (Input.GetMouseButtonDown (0))
        {
            isMousePressed = true;
            currentPos = Input.mousePosition;
            previousPos = currentPos;
        }
        else if (Input.GetMouseButtonUp (0))
        {
            isMousePressed = false;
            currentPos = Input.mousePosition;
            previousPos = currentPos;
        }

        // Only the macOS editor pans with the mouse; every other platform, including other
        // editors, takes the touch path.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            PanInDesktopPlatform();
        }
        else
        {
            PanInMobilePlatform();
        }
             
        checkForMultiTouch();
	}

    private void PanInDesktopPlatform()
    {
        bool dbl_click = false;
        if (Input.GetMouseButtonDown(0))
        {
            if (!one_click)
            {
                one_click = true;
                timer_for_double_click = Time.time;
            }
            else
            {
                one_click = false;
                // Fully zoomed out: zoom in to MAX_ZOOM at the current position; otherwise animate
                // back to MIN_ZOOM at originalPos.
                if (thisTransform.localScale.x == MIN_ZOOM && thisTransform.localScale.y == MIN_ZOOM)
                {
                    if (!isLerping)
                        StartCoroutine(LerpScale(new Vector2(MAX_ZOOM, MAX_ZOOM), thisTransform.anchoredPosition));
                }
                else
                {
                    if (!isLerping)
                        StartCoroutine(LerpScale(new Vector2(MIN_ZOOM, MIN_ZOOM), originalPos));
                }
            }
        }
        // Once the window lapses the pending click is dropped, and dbl_click stays true for this
        // frame only, skipping the drag below.
        if (one_click && (Time.time - timer_for_double_click > delay))
        {
            one_click = false;
            dbl_click = true;
        }
        if (Input.GetMouseButton(0))
        {
            if (thisTransform.localScale.x > MIN_ZOOM || thisTransform.localScale.y > MAX_ZOOM)
            {
                if (dbl_click == false && !isLerping)
                {
                    // Adds the pointer movement since last frame straight to the anchored
                    // position, with no bounds check.
                    currentPos = Input.mousePosition;
                    Vector2 diff = currentPos - previousPos;
                    Vector2 newPosition = thisTransform.anchoredPosition + diff;

                    thisTransform.anchoredPosition = newPosition;
                    previousPos = currentPos;
                }
            }
        }
    }

    private void PanInMobilePlatform()
    {
        if (isMousePressed)
        {
            // Only a single moving finger pans; two fingers go to checkForMultiTouch.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (thisTransform.localScale.x > MIN_ZOOM || thisTransform.localScale.y > MAX_ZOOM)
                    {
                        if (!isLerping)
                        {
                            Touch touch = Input.GetTouch(0);
                            currentPos = touch.position;
                            Vector2 diff = currentPos - previousPos;
                            Vector2 newPosition = thisTransform.anchoredPosition + diff;

                            thisTransform.anchoredPosition = newPosition;
                            previousPos = currentPos;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame t grows by deltaTime and scale and position move a fraction t of the remaining
    /// gap, so motion eases and ends after about one second. At 60 fps the first frame covers about
    /// 1.7% of the gap.
    /// </summary>
    public IEnumerator LerpScale(Vector2 scaleToLerp, Vector2 positionToLerp)
    {
        isLerping = true;
        float t = 0;

        while (t < 1)
        {
            t += Time.deltaTime;
            thisTransform.localScale = Vector2.Lerp(thisTransform.localScale, scaleToLerp, t);
            thisTransform.anchoredPosition = Vector2.Lerp(thisTransform.anchoredPosition, positionToLerp, t);
            yield return 0;
        }
        isLerping = false;
    }

    private void checkForMultiTouch()
    {
        // Check the multi touch to zoom the maps
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved &&
                Input.GetTouch(1).phase == TouchPhase.Moved)
            {

                // prevDist rebuilds last frame's finger positions by subtracting each touch's
                // deltaPosition.
                this.midPoint = new Vector2((Input.GetTouch(0).position.x + Input.GetTouch(1).position.x) / 2, (Input.GetTouch(0).position.y + Input.GetTouch(1).position.y) / 2);
                this.curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                this.prevDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);

                // Positive when fingers spread, zooming in; negative zooms out; zero changes
                // nothing. Example: scale 2.99 plus 0.02 gives 3.01, clamped to 3.
                float touchDelta = curDist.magnitude - prevDist.magnitude;

                if (touchDelta > 0)
                {
                    Vector2 zoomScale = new Vector2(this.thisTransform.localScale.x + scaleFactor, this.thisTransform.localScale.y + scaleFactor);
                    zoomScale.x = zoomScale.x > MAX_ZOOM ? MAX_ZOOM : zoomScale.x;
                    zoomScale.y = zoomScale.y > MAX_ZOOM ? MAX_ZOOM : zoomScale.y;
                    scaleFromPosition(zoomScale, midPoint);
                }
                else if (touchDelta < 0)
                {
                    Vector2 zoomScale = new Vector2(this.thisTransform.localScale.x - scaleFactor, this.thisTransform.localScale.y - scaleFactor);
                    zoomScale.x = zoomScale.x < MIN_ZOOM ? MIN_ZOOM : zoomScale.x;
                    zoomScale.y = zoomScale.y < MIN_ZOOM ? MIN_ZOOM : zoomScale.y;
                    scaleFromPosition(zoomScale, midPoint);
                }
            }
        }

        //check to limit the map render the boundaries of the screen 
        if (Input.touchCount == 2)
        {
            // When either finger lifts or is cancelled, the position is clamped around
            // originalPos. Example: width 1000 at scale 2 is 2000 wide, so x may lie 500 either
            // side of originalPos.x.
            if (Input.GetTouch(0).phase == TouchPhase.Ended ||
                Input.GetTouch(0).phase == TouchPhase.Canceled ||
                Input.GetTouch(1).phase == TouchPhase.Ended ||
                Input.GetTouch(1).phase == TouchPhase.Canceled)
            {
                Vector2 pos = thisTransform.anchoredPosition;

                float ratio = this.thisTransform.localScale.x;
                Vector2 wantedSize = new Vector2(thisTransform.rect.width * ratio, thisTransform.rect.height * ratio);
                if (pos.x > (originalPos.x + (wantedSize.x / 2) - (thisTransform.rect.width / 2)))
                {
                    pos.x = originalPos.x + (wantedSize.x / 2) - (thisTransform.rect.width / 2);
                }
                if (pos.x < (originalPos.x - (wantedSize.x / 2) + (thisTransform.rect.width / 2)))
                {
                    pos.x = originalPos.x - (wantedSize.x / 2) + (thisTransform.rect.width / 2);
                }

                if (pos.y > (originalPos.y + (wantedSize.y / 2) - (thisTransform.rect.height / 2)))
                {
                    pos.y = originalPos.y + (wantedSize.y / 2) - (thisTransform.rect.height / 2);
                }
                if (pos.y < (originalPos.y - (wantedSize.y / 2) + (thisTransform.rect.height / 2)))
                {
                    pos.y = originalPos.y - (wantedSize.y / 2) + (thisTransform.rect.height / 2);
                }

                thisTransform.anchoredPosition = pos;
            }
        }
    }

	/// <summary>
	/// Runs the position step only when the midpoint differs from prevPos; any axis falling outside
	/// the release bounds keeps its current value. The scale is then applied and fromPos recorded.
	/// </summary>
	private void scaleFromPosition(Vector3 scale, Vector2 fromPos)
    {
        if (!fromPos.Equals(prevPos))
        {
            Vector2 startPos = thisTransform.anchoredPosition;
            Vector2 relativeTranslation = thisTransform.anchoredPosition - startPos;

            Vector2 newPosition = new Vector2(relativeTranslation.x / thisTransform.localScale.x, relativeTranslation.y / thisTransform.localScale.y);
            newPosition += thisTransform.anchoredPosition;

            float ratio = this.thisTransform.localScale.x;
            Vector2 wantedSize = new Vector2(thisTransform.rect.width * ratio, thisTransform.rect.height * ratio);
            if (newPosition.x > (originalPos.x + (wantedSize.x / 2) - (thisTransform.rect.width / 2)) ||
                newPosition.x < (originalPos.x - (wantedSize.x / 2) + (thisTransform.rect.width / 2)))
            {
                newPosition.x = thisTransform.anchoredPosition.x;
            }

            if (newPosition.y > (originalPos.y + (wantedSize.y / 2) - (thisTransform.rect.height / 2)) ||
                newPosition.y < (originalPos.y - (wantedSize.y / 2) + (thisTransform.rect.height / 2)))
            {
                newPosition.y = thisTransform.anchoredPosition.y;
            }
            thisTransform.anchoredPosition = newPosition;
		}
		thisTransform.localScale = scale;
		prevPos = fromPos;
	}
}
