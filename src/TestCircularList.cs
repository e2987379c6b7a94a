/*
 * Centers a row of buttons: after a drag ends, the panel eases each frame until the button nearest
 * a center marker sits on it. DefaultSetting, called from Start, collects the panel's children,
 * measures spacing from the second child and fills two distance arrays, so it needs at least two
 * children. StartDrag and EndDrag set the dragging flag; EndDrag also picks the nearest button and
 * clears the flag, which makes Update start easing. Easing stops when the panel comes within about
 * 0.03 units of its target, which sets dragging back to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCircularList : MonoBehaviour {

    public RectTransform panel;
    public Button[] bttns;
    public RectTransform center;
    private float[] distance;
    private float[] distanceForEnd;
    public bool dragging = false;
    bool setEndElement = false;
    public int buttonDistance;
    int minButtonNum;
    public bool startLerp;

	// Use this for initialization
	void Awake () {  
	}
    void Start()
    {
        DefaultSetting();
    }
    public void DefaultSetting()
    {
        int index = 0;
        // A child without a Button component leaves a null entry here.
        bttns = new Button[panel.childCount];
        foreach (Transform child in panel)
        {
            bttns[index] = child.GetComponent<Button>();
            index++;
        }

        // Throws IndexOutOfRangeException with fewer than two children.
        buttonDistance = (int)Mathf.Abs(bttns[1].GetComponent<RectTransform>().anchoredPosition.x);

        int bttnLength = bttns.Length;
        distance = new float[bttnLength];
        distanceForEnd = new float[bttnLength];
        
        for (int i = 0; i < bttns.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - bttns[i].transform.position.x);
            // Signed offset, positive when the button lies left of the center marker.
            distanceForEnd[i] = center.transform.position.x - bttns[i].transform.position.x;
        }
        startLerp = true;
        dragging = true;
    }

	// Update is called once per frame
	void Update () 
    {
        if (!dragging)
        {
            // minButtonNum is the button nearest the center when the drag ended. Its offset from the
            // center is taken afresh each frame, so the target stays put while the panel moves.
            distance[minButtonNum] = bttns[minButtonNum].transform.position.x - center.transform.position.x;
            LerpToBttn(panel.anchoredPosition.x - distance[minButtonNum]);
        }       
	}

    void LerpToBttn(float targetX)
    {
        Vector2 newPos = new Vector2(targetX, panel.anchoredPosition.y);

        // The step is Time.deltaTime * 10: at 60 frames per second it covers about a sixth of the
        // remaining gap, so motion slows near the target.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, targetX, Time.deltaTime * 10f);
        Vector2 newXPos = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newXPos;

        if(V2Equal(panel.anchoredPosition, newPos) && !setEndElement)
        {
            startLerp = true;
            dragging = true;
        }
    }

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        // The button nearest the center settles on it, from whichever side it stands.
        CheckEndElement();
        // IndexOf returns the first index holding the minimum, so equal distances pick the lower
        // index.
        minButtonNum = System.Array.IndexOf(distance, Mathf.Min(distance));
        dragging = false;
    }

    void CalculateDistance()
    {
        for (int i = 0; i < bttns.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - bttns[i].transform.position.x);        
        }        
    }

    public bool V2Equal(Vector2 a, Vector2 b)
    {
        return Vector2.SqrMagnitude(a - b) < 0.001f;
    }

    /// <summary>
    /// Refreshes both distance arrays and returns the index of the farthest button; EndDrag uses
    /// only the refresh. The strict comparison keeps the first farthest button and returns 0 when
    /// every distance is zero.
    /// </summary>
    public int CheckEndElement()
    {
        for (int i = 0; i < bttns.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - bttns[i].transform.position.x);
            distanceForEnd[i] = center.transform.position.x - bttns[i].transform.position.x;
        }

        float farFromCenter = 0;
        int buttonNumFromCenter = 0;

        for (int i = 0; i < bttns.Length; i++)
        {
            if (distance[i] > farFromCenter)
            {
                farFromCenter = distance[i];
                buttonNumFromCenter = i;
                Debug.Log("index :" + buttonNumFromCenter + " pos :" + distance[i]);
            }
        }       
        return buttonNumFromCenter;
    }
}
