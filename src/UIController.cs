using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the state the screens share and shows or hides their common parts.
/// </summary>
public class UIController : MonoBehaviour {

	public static UIController instance;

	public bool isRandomCharacterSelected;
	public CharacterType selectedCharacterType;
	// Null until CameraController.CreateMaskObjectFace copies the face mask
	public GameObject faceMask;
	public Dictionary<string, int> dRandomCharacterIds = new Dictionary<string, int> ();
	public ItemType currentItemSelected;
	public List<Sprite> allItem;
	public List<Sprite> temp;
	// Export size in pixels: 400, 200 or 100
	public int exportWidthValue = 400;

	// The avatar's children follow the ItemType order
	public Transform avatarGamePlay;
	public GameObject avatarExport;
	public GameObject itemPanel;
	public GameObject UpArrow;
	public Sprite cross;
	public Sprite selectedItemButton;
	public Sprite normalItemButton;

	public GameObject loadingScreen;
	public GameObject insertPhotoPanel;
	public GameObject saveCardButton;
	public Button[] exportPageButtons;
	public IndividualItem[] itemButtons;
	public IndividualFilter[] filterButtons;
	public List<Filter> filters;
	public CircularScollList cardList;

	public bool isSliding {
		get { return cardList.isSliding; }
	}

	public Transform selectedCard {
		get { return cardList.transform.GetChild (cardList.currentItemNumber); }
	}

	void Awake () {
		instance = this;
	}

	public void ShowHideloadingScreen (bool show) {
		loadingScreen.SetActive (show);
	}

	public void DisableExportPageButton (bool enable) {
		for (int i = 0; i < exportPageButtons.Length; i++) {
			exportPageButtons [i].interactable = enable;
		}
	}

	public void ShowSaveCard (bool show) {
		saveCardButton.SetActive (show);
	}

	public bool IsInsertPhotoPanelActive () {
		return insertPhotoPanel.activeInHierarchy;
	}

	public void DeselectAllItemButton () {
		for (int i = 0; i < itemButtons.Length; i++) {
			itemButtons [i].GetComponent<Image> ().sprite = normalItemButton;
			itemButtons [i].lastClicked = false;
		}
	}

	// Rebuilds the filter list from the filter buttons, then the strip of the last clicked tab
	public void AddAndRefreshFilterData () {
		filters.Clear ();
		for (int i = 0; i < filterButtons.Length; i++) {
			Filter filter = new Filter ();
			filter.type = filterButtons [i].currentFilterType;
			filter.isSelected = filterButtons [i].isSelected;
			filter.name = filterButtons [i].name;
			filters.Add (filter);
		}
		for (int i = 0; i < itemButtons.Length; i++) {
			if (itemButtons [i].lastClicked) {
				itemButtons [i].ChangeItemAfterPurchaseItem ();
				break;
			}
		}
	}

	// Keeps the items whose name holds a selected filter's name, and the cross; all with no filter selected
	public void ChangeItemPerFilter () {
		bool anySelected = filters.Exists (f => f.isSelected);
		allItem.Clear ();
		for (int i = 0; i < temp.Count; i++) {
			Sprite item = temp [i];
			if (!anySelected || item.name == cross.name || filters.Exists (f => f.isSelected && item.name.Contains (f.name))) {
				allItem.Add (item);
			}
		}
	}
}
