using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Rebuilds the item strip, spacing copies of a template item evenly along the content.
/// </summary>
public class DynamicScrollViewContent : MonoBehaviour {

	public enum Arrangement {Horizontal,Vertical } ;
	public RectTransform scrollViewContent;
	public int itemAmount;
	public float gapBetweenTwoItem;
	public GameObject scrollItem;
	public Arrangement arrangement;
	// Use this for initialization
	void Awake () {		
	}
	
	// Not Used For Now
	void Start(){

	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Space) ){
			Debug.Log( "Item :" + itemAmount +"Child count" + scrollViewContent.transform.childCount  );
		}
	}

	void OnEnable () {
	}

	// Main function To do analysis for the scroll view on each Item selected
	// It Destorys the previous arrangment
	// re-store the scroll item start position and count/Size it width and height
	// Replace previous Item if there is not new item
	// Assign the item with the new reference item or with previously assigned reference item
	// Call DefaultSetting of the selection controller for selecionctoller to work on desired manner
	public void RefreshScrollView(int noOfItem = 0 , List<Sprite> itemList = null){
		itemAmount = noOfItem;

		for (int i = 0; i < scrollViewContent.transform.childCount; i++) {
			// Destroy is deferred to the end of the frame, so the old children still count in
			// childCount while new ones are added.
			Destroy (scrollViewContent.transform.GetChild (i).gameObject);
		}
		// Example: width 100 and gap 10 give item i at x = 60 + 110*i (60, 170, 280...).
		float initialPos =  scrollItem.GetComponent<RectTransform>().rect.width/2 + gapBetweenTwoItem;

		for (int i = 0; i < itemAmount; i++) {
			GameObject go = GameObject.Instantiate(scrollItem);
			go.name = "Item " + i.ToString();
			RectTransform goRect = go.GetComponent<RectTransform>();
			float scrollItemWidth = scrollItem.GetComponent<RectTransform>().rect.width;
			// Setting parent directly keeps world position; anchoredPosition is set afterwards, so
			// the final place is correct.
			goRect.parent = scrollViewContent.transform;
			goRect.localScale = new Vector3(1,1,1);
			goRect.anchoredPosition3D = new Vector3(initialPos + i * (gapBetweenTwoItem + scrollItemWidth)  ,  0f , 0f);
			go.SetActive (true);
			Image itemImage = go.transform.GetChild (0).GetComponent<Image> ();
			// Items beyond the sprite list keep the template sprite.
			if (itemList != null && i < itemList.Count) {
				itemImage.sprite = itemList [i];
			}
		}
			
		// The SelectionController on the content object must be reset with the new count after the
		// strip is built.
		scrollViewContent.GetComponent<SelectionController>().DefaultSetting(itemAmount);
		StartCoroutine (ChangeSnapElement ());
	}
	// Removes the item if a user went out of UI
	public void RemovePreviousList(){
		foreach (Transform child in scrollViewContent.transform) {
			Destroy (child.gameObject);
		}
	}

	IEnumerator ChangeSnapElement(){
		yield return new WaitForSeconds (0.2f);
		GetComponent<SnapContent> ().DefaultSetting ();
	}
}
