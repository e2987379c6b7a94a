using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// One button in a circular strip; when it passes a bound while dragging, it jumps to the far end
/// to wrap around.
/// </summary>
public class IndividualScrollButton : MonoBehaviour {

	private Transform nextButton,prevButton;
	private TestCircularList rootParent;
	private int currentIndex,totalChild,buttonDistance,lastId;
	private float leftBoundWorldPosX,rightBoundWorldPosX;
	bool shiftLeft,shiftRight;

	RectTransform thisTransform;
	// Use this for initialization
	void Awake () {
		thisTransform = GetComponent<RectTransform> ();

		// To get current child count
		totalChild = transform.parent.childCount;

		// To get current child index
		for (int i = 0; i < totalChild; i++) {
			Transform sibling = transform.parent.GetChild (i);
			// The index is found by matching position, so two siblings at the same position would
			// give a wrong index.
			if (sibling.position == transform.position) {
				currentIndex = i;
			}
		}
		// Action for getting next and previous child next and previous
		if (currentIndex + 1 >= totalChild) {
			// Last then next go to first
			nextButton = transform.parent.GetChild (0);
		} else {
			nextButton = transform.parent.GetChild (currentIndex+1);
		}

		if (currentIndex - 1 < 0) {
			// first then prev go to last
			prevButton = transform.parent.GetChild (totalChild - 1);
		} else {
			prevButton = transform.parent.GetChild (currentIndex - 1);
		}
		rootParent = transform.root.GetComponent<TestCircularList>();

		buttonDistance = rootParent.buttonDistance;

		// For checking the boundary limit so that the toggle only display x count
		leftBoundWorldPosX =  buttonDistance * (-totalChild / 2f);
		rightBoundWorldPosX = buttonDistance * (totalChild / 2f);
	}

	void Start(){
		CheckLastElement ();
		CheckBoundary ();
	}

	void Update(){
		if(rootParent.dragging)
		{
			CheckLastElement();
			CheckBoundary();
		}
	}

	// To check whether the toggle to be disaapering should shift
	void CheckBoundary(){
		float cPos = (thisTransform.anchoredPosition.x + transform.root.GetComponent<RectTransform>().anchoredPosition.x);
		if (cPos < leftBoundWorldPosX) {
			Debug.Log ("Name : " + gameObject.name + " Left : " + thisTransform.anchoredPosition.x);
			shiftRight = true;
			UpdateXPosition ();
		} else if (cPos > rightBoundWorldPosX) {
			Debug.Log ("Name : " + gameObject.name + "Right " + thisTransform.anchoredPosition.x);
			shiftLeft = true;
			UpdateXPosition ();
		} else {
			shiftLeft = false;
			shiftRight = false;
		}

	}

	// Shift in shifting
	void UpdateXPosition(){
		Debug.Log ("LAst Id :" + lastId + " current "+  currentIndex);
		if (shiftLeft && lastId == currentIndex) {
			Debug.Log ("Name : " + gameObject.name + "Right " + currentIndex);
			// Only the end element found by CheckEndElement moves, which stops several buttons
			// from jumping in the same frame.
			thisTransform.anchoredPosition = nextButton.GetComponent<RectTransform> ().anchoredPosition - new Vector2(buttonDistance, 0);
			CheckLastElement ();
			// Rechecks after the move in case the new place is also out of bounds.
			CheckBoundary ();
		}
		else if(shiftRight && lastId == currentIndex){
			Debug.Log ("Name : " + gameObject.name + "Left " + currentIndex);
			thisTransform.anchoredPosition = prevButton.GetComponent<RectTransform> ().anchoredPosition + new Vector2(buttonDistance, 0);
			CheckLastElement ();
			CheckBoundary ();
		}
		shiftLeft = false;
		shiftRight = false;
	}

	void CheckLastElement(){
		lastId = rootParent.CheckEndElement ();
	}
}
