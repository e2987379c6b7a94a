using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The button on each strip cell puts its sprite into the avatar slot for the item type currently
/// selected.
/// </summary>
[RequireComponent(typeof(Button))]
public class ChangeItem : MonoBehaviour {

	private Image itemImage;
	
	// Awake Function is used to get refrrence of children/Item Image sprite
	void Awake () {
		itemImage = GetComponent<Image> ();
	}
	
	// Start Funcion is used to add listener on the component due to its reativation
	// So that script sends the info to the player where and what to change
	void Start () {
		this.GetComponent<Button>().onClick.AddListener(()=>{
			OnClicked();
		});
	}

	// Funcion send information to the player where and what to change
	// Also used to enable/glow that shows that changed item is selected;
	void OnClicked(){
		// The ItemType value is used as the child index under avatarGamePlay, so the enum order
		// must match the child order.
		int childIndex = (int)UIController.instance.currentItemSelected;

		if (UIController.instance.currentItemSelected == ItemType.Beard) {
			// The Beard Image may have been disabled by random assembly, so it is turned back on
			// first.
			UIController.instance.avatarGamePlay.GetChild (childIndex).GetComponent<Image> ().enabled = true;
		}
		// Cross is used to lessen bugs so they are grouped together
		if (itemImage.sprite.name == UIController.instance.cross.name) {
			UIController.instance.avatarGamePlay.GetChild (childIndex).gameObject.SetActive (false);
		} else {
			UIController.instance.avatarGamePlay.GetChild (childIndex).gameObject.SetActive (true);
			UIController.instance.avatarGamePlay.GetChild (childIndex).GetComponent<Image> ().sprite = itemImage.sprite;

		}
		DisableAllGlow();
		// Child 1 of the parent cell is the glow marker; DisableAllGlow expects the same layout in
		// every cell.
		transform.parent.GetChild (1).gameObject.SetActive (true);
	}

	void DisableAllGlow(){
		Transform parent = this.transform.parent.parent;
		for (int i = 0, count = parent.childCount; i < count; i++) {
			parent.GetChild (i).GetChild (1).gameObject.SetActive (false);
		}
	}
}
