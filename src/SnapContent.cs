/*
 * Snaps a horizontally scrolled panel so a child lines up with a reference position once scrolling
 * slows. DefaultSetting must run first, since it caches the ScrollRect and the children and
 * enables snapping. Afterwards, on each slow frame with no pointer over UI, the panel is shifted
 * and its velocity zeroed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SnapContent : MonoBehaviour {

    ScrollRect scrollRect;
    public RectTransform panelRect;
    List<RectTransform> allPanelChild = new List<RectTransform>();
    public RectTransform refContentRect;
    public bool startSnaping;
    
	void Awake () {
	}
    public void DefaultSetting()
    {
        scrollRect = GetComponent<ScrollRect>();
        allPanelChild.Clear();
        // Children are kept in hierarchy order, so index 0 is the first child.
        foreach (RectTransform child in panelRect)
        {
            allPanelChild.Add(child);
        }
        startSnaping = true;
    }

	void Update () {
        if(startSnaping && V2Equal(scrollRect.velocity, Vector2.zero) && !EventSystem.current.IsPointerOverGameObject())
        {
            CheckChildPosition();
            scrollRect.velocity = Vector2.zero;
        }
    }

    public bool V2Equal(Vector2 a, Vector2 b)
    {
        // A squared threshold of 100 treats any speed under 10 units per second as stopped.
        return Vector2.SqrMagnitude(a - b) < 100f;
    }

    public void CheckChildPosition()
    {
        float referencePos = refContentRect.anchoredPosition.x;
        float[] distances = new float[allPanelChild.Count];

        for(int i = 0; i < allPanelChild.Count; i++)
        {
            distances[i] = referencePos - (panelRect.anchoredPosition.x - allPanelChild[i].anchoredPosition.x);
        }

        // Ties between children keep the earlier one, because the comparison below is strict.
        referencePos = Mathf.Min(distances);
        float distance = Mathf.Abs(referencePos - allPanelChild[0].anchoredPosition.x);
        RectTransform targetChild = allPanelChild[0];

        for(int i = 0; i < allPanelChild.Count; i++)
        {
            if (Mathf.Abs(referencePos - allPanelChild[i].anchoredPosition.x) < distance)
            {
                distance = Mathf.Abs(referencePos - allPanelChild[i].anchoredPosition.x);
                targetChild = allPanelChild[i];
            }
        }
        Debug.Log("Child Name : " + targetChild.name);
        float diff = targetChild.anchoredPosition.x - referencePos;
        // Shifting the panel by diff puts the chosen child's x exactly at referencePos.
        panelRect.anchoredPosition = new Vector2(panelRect.anchoredPosition.x - diff, panelRect.anchoredPosition.y);
    }
}
