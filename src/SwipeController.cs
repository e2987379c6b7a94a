/*
 * Pages its RectTransform horizontally between a fixed number of items, following the pointer
 * while it is held and snapping on release. A drag longer than 50 pixels moves one item left or
 * right, held within the first and last item, and a shorter one returns to the current item.
 * Update then eases the panel to the target slot, and OnEnable goes back to the first item.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeController : MonoBehaviour {

    public int diffBetweenTwoItem;
    public int numberOfItem;
    public float moveSpeed;
    /// <summary>
    /// Index of the item shown, clamped to 0..numberOfItem-1 rather than wrapped.
    /// </summary>
    private int currentItemNumber;
    private bool isSliding;
    private float panelCurrentPos;
    private float panelNextPos;
    private float moveAmount;
    private float initialX;

    private float startSwipePositionX;
    private float endSwipePositionX;
    private float downStart;
    private float downMove;

    private void Awake()
    {
        initialX = this.GetComponent<RectTransform>().anchoredPosition.x;
    }

    private void OnEnable()
    {
        currentItemNumber = 0;
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(initialX, this.GetComponent<RectTransform>().anchoredPosition.y);
        panelCurrentPos = this.GetComponent<RectTransform>().anchoredPosition.x;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !isSliding)
        {
            startSwipePositionX = Input.mousePosition.x;
            downStart = startSwipePositionX;
        }

        if (Input.GetMouseButton(0) && !isSliding)
        {
            downMove = Input.mousePosition.x;
            // Only the movement since the previous frame is added, so the panel tracks the pointer
            // while it is held.
            float xPos = downMove - downStart;
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.GetComponent<RectTransform>().anchoredPosition.x + xPos, this.GetComponent<RectTransform>().anchoredPosition.y);
            downStart = downMove;
        }

        if (Input.GetMouseButtonUp(0) && !isSliding)
        {
            endSwipePositionX = Input.mousePosition.x;
            if (Mathf.Abs(endSwipePositionX - startSwipePositionX) > 50f)
            {
                // swipe occured
                if (endSwipePositionX - startSwipePositionX < 0)
                { // left swipe 
                    currentItemNumber++;
                    if (currentItemNumber < numberOfItem)
                    {
                        isSliding = true;
                        // The target x is initialX minus one width per item: with initialX 0 and a
                        // width of 500, item 2 rests at -1000.
                        panelNextPos = -(diffBetweenTwoItem * currentItemNumber - initialX);
                    }
                    else
                    {
                        // Past the last item the index is put back, and the panel slides back to
                        // the last slot.
                        currentItemNumber = numberOfItem - 1;
                        isSliding = true;
                        panelNextPos = -(diffBetweenTwoItem * currentItemNumber - initialX);
                    }
                }
                else
                { // right swipe
                    currentItemNumber--;
                    if (currentItemNumber >= 0)
                    {
                        isSliding = true;
                        panelNextPos = -(diffBetweenTwoItem * currentItemNumber - initialX);
                    }
                    else
                    {
                        currentItemNumber = 0;
                        isSliding = true;
                        panelNextPos = -(diffBetweenTwoItem * currentItemNumber - initialX);
                    }
                }
            }
            else
            {
                isSliding = true;
                // Short drags and taps slide back to the current item's slot.
                panelNextPos = -(diffBetweenTwoItem * currentItemNumber - initialX);
            }
        }

        if (isSliding == true)   // For sliding
        {
            // Lerp clamps moveAmount at 1, so the slide ends exactly on the target; each frame
            // starts from the current x, so the panel slows as it nears the target.
            moveAmount += Time.deltaTime * moveSpeed;
            float smoothX = Mathf.Lerp(this.GetComponent<RectTransform>().anchoredPosition.x, panelNextPos, moveAmount);
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(smoothX, this.GetComponent<RectTransform>().anchoredPosition.y);
            panelCurrentPos = smoothX;

            if (smoothX == panelNextPos) // Till target position, loop will run
            {
                moveAmount = 0f;
                isSliding = false;
            }
        }
    }
}
