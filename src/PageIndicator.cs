/*
 * Marks the current page by giving one child Image the on sprite and every other child the off
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class PageIndicator : MonoBehaviour
{
    public Sprite onImage;
    public Sprite offImage;

    private List<Image> allIndicatorChild = new List<Image>();

    // Use this for initialization
    void Awake ()
    {
        allIndicatorChild.Clear();

        // Children are cached once, in hierarchy order, so children added later are not included.
        for(int i=0; i<this.GetComponent<RectTransform>().childCount; i++)
        {
            allIndicatorChild.Add(this.GetComponent<RectTransform>().GetChild(i).GetComponent<Image>());
        }
    }

    public void SetIndicator(int counter = 0)
    {
        for (int i = 0; i < allIndicatorChild.Count; i++)
        { 
            // overrideSprite leaves each Image's own sprite untouched. A counter outside the range
            // turns every dot off.
            if(i == counter)
            {
                allIndicatorChild[i].overrideSprite = onImage;
            }
            else
            {
                allIndicatorChild[i].overrideSprite = offImage;
            }
        }
    }
}
