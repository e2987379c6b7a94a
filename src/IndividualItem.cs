/*
 * A button for one avatar item category. A click copies the LoadItems list for its ItemType into
 * currentSelectedItem and makes that type current in UIController. It then shows the
 * selected-button sprite, moves the up arrow under itself, refills UIController.allItem and temp,
 * applies ChangeItemPerFilter, and rebuilds the scroll view from allItem. On enable the list is
 * refreshed, and the object named "Face" also runs the click path.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; 
[RequireComponent(typeof(Button))]
public class IndividualItem : MonoBehaviour {

	public ItemType itemType;
	public List<Sprite> currentSelectedItem;
	public bool lastClicked;
	// Use this for initialization
	void Awake () {
		// Awake runs once per object, so enable/disable cycles do not add duplicate listeners.
		this.GetComponent<Button>().onClick.AddListener(()=>{
			OnClicked();
		});
	}

	// When ever the UI is activated some useful things are
	// done first to speed process
	void OnEnable(){
		GetCurrentItem ();
		// The match is on the exact GameObject name, so renaming the Face button in the scene
		// stops this automatic selection.
		if (this.gameObject.name == "Face") {
			OnClicked ();
		}
	}

	public void ChangeItemAfterPurchaseItem(){
		OnClicked ();
	}
		
	void OnClicked(){
		GetCurrentItem ();

		UIController.instance.currentItemSelected = itemType;
		UIController.instance.DeselectAllItemButton ();
		this.GetComponent<Image> ().sprite = UIController.instance.selectedItemButton;


		lastClicked = true;
		Vector3 upArrowUIPos = UIController.instance.UpArrow.transform.localPosition;
		// The arrow takes this button's local x minus 1 and keeps its own y and z.
		upArrowUIPos.x = this.transform.localPosition.x - 1f;
		UIController.instance.UpArrow.transform.localPosition = upArrowUIPos;
	
		UIController.instance.allItem.Clear ();
		UIController.instance.temp.Clear ();
		for (int i = 0; i < currentSelectedItem.Count; i++) {
			UIController.instance.allItem.Add (currentSelectedItem [i]);
			UIController.instance.temp.Add (currentSelectedItem [i]);
		}
		UIController.instance.ChangeItemPerFilter ();
		// The count is read after ChangeItemPerFilter, so it matches whatever that call leaves in
		// allItem.
		int itemCount = UIController.instance.allItem.Count;

		// The DynamicScrollViewContent component is expected two parents above itemPanel.
		Transform scrollViewContent = UIController.instance.itemPanel.transform.parent.parent;

		scrollViewContent.GetComponent<DynamicScrollViewContent> ().RefreshScrollView (itemCount, UIController.instance.allItem);
	}

	void GetCurrentItem(){
		switch (itemType) {
		case ItemType.BackGround:
			AddItems (LoadItems.instance.allBGItems);
			break;
		case ItemType.Beard:
			AddItems (LoadItems.instance.allBeardItems);
			break;
		case ItemType.Body:
			AddItems (LoadItems.instance.allBodyItems);
			break;
		case ItemType.Dress:
			AddItems (LoadItems.instance.allDressItems);
			break;
		case ItemType.Ear:
			AddItems (LoadItems.instance.allEarItems);
			break;
		case ItemType.Equipment:
			AddItems (LoadItems.instance.allEquipmentItems);
			break;
		case ItemType.Eyes:
			AddItems (LoadItems.instance.allEyesItems);
			break;
		case ItemType.Face:
			AddItems (LoadItems.instance.allFaceItems);
			break;
		case ItemType.Hair:
			AddItems (LoadItems.instance.allHairItems);
			break;
		case ItemType.HeadDress:
			AddItems (LoadItems.instance.allHeadDressItems);
			break;
		case ItemType.Mouth:
			AddItems (LoadItems.instance.allMouthItems);
			break;
		case ItemType.Nose:
			AddItems (LoadItems.instance.allNoseItems);
			break;
		case ItemType.Pets:
			AddItems (LoadItems.instance.allPetsItems);
			break;
		// Types without a case leave currentSelectedItem as it was.
		default:
			break;
		}


	}

	void AddItems(List<Sprite> items){
		// A fresh list is built on every call, so the LoadItems list itself is never handed to
		// UIController.
		currentSelectedItem = new List<Sprite> ();
		for (int i = 0; i < items.Count; i++) {
			currentSelectedItem.Add (items [i]);
		}
	}
}
