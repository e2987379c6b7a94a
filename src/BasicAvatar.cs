/*
 * Resets a UI avatar built from layered Image children to a starting look. ChangeToBasic hides
 * every child, turns the base layers back on, then takes one of two paths: it applies the
 * random-character sprite indices held by UIController and clears that flag, or it picks entry 0
 * or 1 of the inspector sprite arrays by character type. Both paths check
 * UIController.instance.faceMask, and when it is set they hide the face layer and show the child
 * at index 3 instead. DisableFaceComponenetForPicnchZoom hides the face and feature layers.
 */
using UnityEngine;
using UnityEngine.UI;
public class BasicAvatar : MonoBehaviour {

	/// <summary>
	/// Each layer object is read with GetComponent&lt;Image&gt;() and used without a null check, so
	/// every one of them needs an Image component.
	/// </summary>
	public GameObject BG,equipment,body,face,eye,ear,nose,mouth,dress,beard,hair,headDress;
	/// <summary>
	/// AssignImage reads these arrays at index 0, or at index 1 for a Female selection, so each
	/// array it reads must hold at least two sprites. faceSprite is read only when no face mask is
	/// set.
	/// </summary>
	public Sprite[] bgSprite,bodySprite,faceSprite,eyeSprite,earSprite,noseSprite,mouthSprite;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		
	}

	// Changed to default setting if game get reactivated
	public void ChangeToBasic(){
		// InActivate all item first
		for (int i = 0; i < this.transform.childCount; i++)
		{
			// Hiding every child first means equipment, dress, beard, hair and head dress stay
			// hidden unless the random path below turns them on again.
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Active item to show
		BG.SetActive(true);
		body.SetActive(true);
		face.SetActive(true);
		eye.SetActive(true);
		ear.SetActive(true);
		nose.SetActive(true);
		mouth.SetActive(true);

		// The flag is used once. Resetting it to false makes the next call take the male/female
		// path.
		if (UIController.instance.isRandomCharacterSelected) {

			AssignRandomCharacterImage ();
			UIController.instance.isRandomCharacterSelected = false;

		} else {
		// For example, Female gives index 1, while Male or any other type keeps index 0.
		int assignIndex = 0;
		if (UIController.instance.selectedCharacterType == CharacterType.Female) {
			assignIndex = 1;
		}
		AssignImage (assignIndex);
		}
	}

	// Method for assigning the avatar basic image
	void AssignImage(int index){

		body.GetComponent<Image> ().sprite = bodySprite [index];
		BG.GetComponent<Image>().sprite = bgSprite[index];
		eye.GetComponent<Image>().sprite = eyeSprite[index];
		ear.GetComponent<Image>().sprite = earSprite[index];
		nose.GetComponent<Image>().sprite = noseSprite[index];
		mouth.GetComponent<Image>().sprite = mouthSprite[index];

		// With a face mask, the face and its four feature layers are turned off and the child at
		// index 3 is shown instead. This depends on the child order under this transform.
		if (UIController.instance.faceMask == null) {
			face.GetComponent<Image>().sprite = faceSprite[index];
		} else {
			face.SetActive (false);
			this.transform.GetChild (3).gameObject.SetActive (true);
			eye.SetActive (false);
			mouth.SetActive (false);
			nose.SetActive (false);
			ear.SetActive (false);
			Debug.Log ("face disbale");
		}
	}

	// Assign the avatar image from the random character ids

	void AssignRandomCharacterImage(){
		int spriteIndex;
		// A value of 0 or more is an index into the matching LoadItems list. A negative value
		// disables only the Image, so the GameObject keeps the active state ChangeToBasic left it
		// in.
		spriteIndex = UIController.instance.dRandomCharacterIds ["BG"];
		if (spriteIndex >= 0) {
			BG.SetActive (true);
			BG.GetComponent<Image> ().enabled = true;
			BG.GetComponent<Image>().sprite = LoadItems.instance.allBGItems[spriteIndex];
		} else {
			BG.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Equipment"];
		if (spriteIndex >= 0) {
			equipment.SetActive (true);
			equipment.GetComponent<Image> ().enabled = true;
			equipment.GetComponent<Image>().sprite = LoadItems.instance.allEquipmentItems[spriteIndex];
		} else {
			equipment.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Body"];
		if (spriteIndex >= 0) {
			body.SetActive (true);
			body.GetComponent<Image> ().enabled = true;
			body.GetComponent<Image>().sprite = LoadItems.instance.allBodyItems[spriteIndex];
		} else {
			body.GetComponent<Image> ().enabled = false;
		}


		// Face is handled differently from the other slots: it is never activated here, and its
		// Image is enabled even when the mask branch then deactivates the object. Unlike
		// AssignImage, this masked path does not hide eyes, ears, nose or mouth, and the blocks
		// below activate them again when their index is non-negative.
		spriteIndex = UIController.instance.dRandomCharacterIds ["Face"];
		if (spriteIndex >= 0) {
			face.GetComponent<Image> ().enabled = true;
			if (UIController.instance.faceMask == null) {
				face.GetComponent<Image>().sprite = LoadItems.instance.allFaceItems[spriteIndex];
			} else {
				face.SetActive (false);
				this.transform.GetChild (3).gameObject.SetActive (true);
				Debug.Log ("face disbale");
			}
		} else {
			face.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Eyes"];
		if (spriteIndex >= 0) {
			eye.SetActive (true);
			eye.GetComponent<Image> ().enabled = true;
			eye.GetComponent<Image>().sprite = LoadItems.instance.allEyesItems[spriteIndex];
		} else {
			eye.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Ear"];
		if (spriteIndex >= 0) {
			ear.SetActive (true);
			ear.GetComponent<Image> ().enabled = true;
			ear.GetComponent<Image>().sprite = LoadItems.instance.allEarItems[spriteIndex];
		} else {
			ear.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Nose"];
		if (spriteIndex >= 0) {
			nose.SetActive (true);
			nose.GetComponent<Image> ().enabled = true;
			nose.GetComponent<Image>().sprite = LoadItems.instance.allNoseItems[spriteIndex];
		} else {
			nose.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Mouth"];
		if (spriteIndex >= 0) {
			mouth.SetActive (true);
			mouth.GetComponent<Image> ().enabled = true;
			mouth.GetComponent<Image>().sprite = LoadItems.instance.allMouthItems[spriteIndex];
		} else {
			mouth.GetComponent<Image> ().enabled = false;
		}

		// Dress, beard, hair and head dress were hidden by ChangeToBasic. They become visible only
		// through these non-negative branches.
		spriteIndex = UIController.instance.dRandomCharacterIds ["Dress"];
		if (spriteIndex >= 0) {
			dress.SetActive (true);
			dress.GetComponent<Image> ().enabled = true;
			dress.GetComponent<Image> ().sprite = LoadItems.instance.allDressItems [spriteIndex];
		} else {
			dress.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Beard"];
		if (spriteIndex >= 0) {
			beard.SetActive (true);
			beard.GetComponent<Image> ().enabled = true;
			beard.GetComponent<Image>().sprite = LoadItems.instance.allBeardItems[spriteIndex];
		} else {
			beard.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Hair"];
		if (spriteIndex >= 0) {
			hair.SetActive (true);
			hair.GetComponent<Image> ().enabled = true;
			hair.GetComponent<Image>().sprite = LoadItems.instance.allHairItems[spriteIndex];
		} else {
			hair.GetComponent<Image> ().enabled = false;
		}

		spriteIndex = UIController.instance.dRandomCharacterIds ["Head Dress"];
		if (spriteIndex >= 0) {
			headDress.SetActive (true);
			headDress.GetComponent<Image> ().enabled = true;
			headDress.GetComponent<Image>().sprite = LoadItems.instance.allHeadDressItems[spriteIndex];
		} else {
			headDress.GetComponent<Image> ().enabled = false;
		}

	}

	// Function to inActivate the face componenet so that when player chanages the face it refreshes
	// Others components do not refresh due to panning and rotation and not being child of character
	public void DisableFaceComponenetForPicnchZoom(){
		// Only ChangeToBasic in this class turns these five layers back on.
		face.SetActive (false);
		eye.SetActive (false);
		ear.SetActive (false);
		nose.SetActive (false);
		mouth.SetActive (false);
	}
}
