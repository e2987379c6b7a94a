/*
 * Enables or disables each store button by whether its purchase is recorded in PlayerPrefs,
 * refreshing every time the store is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour {

    private RectTransform thisTransform;
    private List<string> itemName = new List<string>();
    private List<GameObject> itemGameObject = new List<GameObject>();

    void Awake()
    {
        thisTransform = this.GetComponent<RectTransform>();

        itemName.Clear();
        foreach(RectTransform child in thisTransform)
        {
            itemName.Add(child.name);
            itemGameObject.Add(child.gameObject);
        }
    }

    void OnEnable()
    {
        InitiateStoreManager();
    }

    public void InitiateStoreManager()
    {
        LoadItems buyItems = FindObjectOfType<LoadItems>();

        // Purchase name i controls child i by position; a missing key reads as 0, so the button
        // stays clickable until a positive count is stored.
        for( int i =0 ; i < buyItems.inAppPurchaseItemName.Length ; i++)
        {
            if (PlayerPrefs.GetInt(buyItems.inAppPurchaseItemName[i]) > 0)
              itemGameObject[i].GetComponent<Button>().interactable = false;
            else
              itemGameObject[i].GetComponent<Button>().interactable = true;
        }
    }

    public void Close_Clicked()
    {
        // Hides the object two levels above the store list.
        thisTransform.parent.transform.parent.gameObject.SetActive(false);
    }

}
