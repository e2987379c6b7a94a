/*
 * Turns horizontal mouse or touch drags into an endless carousel that moves its RectTransform one
 * item width at a time. While the button is held the panel follows the pointer. On release, a drag
 * longer than 50 pixels targets the next or previous slot and updates currentItemNumber with
 * wrap-around, and anything shorter targets the slot the drag started from. Update then eases the
 * panel to that target and, once there, jumps it to the opposite end when it has passed half the
 * item count, so the strip seems to loop.
 */
using UnityEngine;

public class CircularScollList : MonoBehaviour {

    public int diffBetweenTwoItem; // not negative
    public int numberOfItem;
    public float moveSpeed;
    /// <summary>
    /// Index of the centred item, kept in 0..numberOfItem-1: a left swipe adds one and wraps to 0,
    /// and a right swipe subtracts one and wraps to the last.
    /// </summary>
    public int currentItemNumber;
    private int currentChildNumber;
    public bool isSliding;
    private bool lerpComplete;
    /// <summary>
    /// Resting x of the panel; it is not updated while dragging, so release targets are measured
    /// from where the drag began.
    /// </summary>
    private float panelCurrentPos;
    private float panelNextPos;
    private float moveAmount;
    private float initialX;


    private float startSwipePositionX;
    private float endSwipePositionX;
    private float downStart;
    private float downMove;

    void Awake()
    {
        initialX = this.GetComponent<RectTransform>().anchoredPosition.x;
    }

    private void OnEnable()
    {

        lerpComplete = true;
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(initialX , this.GetComponent<RectTransform>().anchoredPosition.y);
        panelCurrentPos    = this.GetComponent<RectTransform>().anchoredPosition.x;
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0) && !isSliding && this.lerpComplete)
        {
            startSwipePositionX = Input.mousePosition.x;
            downStart = startSwipePositionX;
        }
        
        if (Input.GetMouseButton(0) && !isSliding && this.lerpComplete)
        {
           downMove = Input.mousePosition.x;
           // Adds only the pointer movement since the last frame and then moves downStart up, so
           // the panel follows the pointer without drifting.
           float xPos = downMove - downStart;
           this.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.GetComponent<RectTransform>().anchoredPosition.x + xPos, this.GetComponent<RectTransform>().anchoredPosition.y);
           downStart = downMove;
        }

        if(Input.GetMouseButtonUp(0) && !isSliding && this.lerpComplete)
        {
                 endSwipePositionX = Input.mousePosition.x;
                
                if (Mathf.Abs(endSwipePositionX - startSwipePositionX) > 50f)
                {
                    // swipe occured
                    if (endSwipePositionX - startSwipePositionX < 0)
                    { 
                        // left swipe 
                        currentItemNumber++;
                        isSliding = true;

                        panelNextPos = panelCurrentPos - diffBetweenTwoItem;
                        if (currentItemNumber >= numberOfItem)
                        {
                            currentItemNumber = 0;
                        }

                    }
                    else
                    {
                        // right swipe
                        currentItemNumber--;
                        isSliding = true;

                        panelNextPos = panelCurrentPos + diffBetweenTwoItem;
                        if (currentItemNumber < 0)
                        {
                            currentItemNumber = numberOfItem - 1;
                        }
                    }
                }
                else
                {
                        // A tap or a drag of 50 pixels or less slides back to where the drag began.
                        isSliding = true;

                        panelNextPos = panelCurrentPos;
                }
               
            this.lerpComplete = false;
        }

        if (isSliding == true)   // For sliding
        {
            // moveAmount grows each frame and Lerp clamps it at 1, so the slide always lands
            // exactly on panelNextPos, with moveSpeed 2 within at most half a second; lerping from
            // the current position each frame makes the panel slow down as it arrives.
            moveAmount += Time.deltaTime * moveSpeed;
            float smoothX = Mathf.Lerp(this.GetComponent<RectTransform>().anchoredPosition.x, panelNextPos, moveAmount);
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(smoothX , this.GetComponent<RectTransform>().anchoredPosition.y);
            panelCurrentPos = smoothX;
            if (smoothX == panelNextPos) // Till target position, loop will run
            {
                moveAmount = 0f;
                panelCurrentPos = panelNextPos;
                this.GetComponent<RectTransform>().anchoredPosition = new Vector2(panelNextPos, this.GetComponent<RectTransform>().anchoredPosition.y);
                // Setting  Next and Previous value
                int halfCount = numberOfItem / 2;
                // With 5 items and a width of 100, halfCount is 2: a stop at -300 is below -299
                // and jumps to 200, and a stop at 300 jumps to -200, so the panel rests only
                // between -200 and 200.
                if (panelNextPos < -(diffBetweenTwoItem * (halfCount + 1) - 1))
                {
                    panelNextPos = halfCount * diffBetweenTwoItem;
                    panelCurrentPos = panelNextPos;
                    this.GetComponent<RectTransform>().anchoredPosition = new Vector2(panelNextPos, this.GetComponent<RectTransform>().anchoredPosition.y);
                }
                else if (panelNextPos >= diffBetweenTwoItem * (halfCount + 1))
                {
                    panelNextPos = -halfCount * diffBetweenTwoItem;
                    panelCurrentPos = panelNextPos;
                    this.GetComponent<RectTransform>().anchoredPosition = new Vector2(panelNextPos, this.GetComponent<RectTransform>().anchoredPosition.y);
                }

                isSliding = false;
            }
        }
    
    lerpComplete = true;

}
  

}
