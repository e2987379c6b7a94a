using UnityEngine;
/// <summary>
/// Sits on the strip's content; each rebuild of the strip puts it back at its start position.
/// </summary>
public class SelectionController : MonoBehaviour {

	public int itemCount;
	private Vector2 startPosition;

	void Awake () {
		// Captured once so every rebuild can put the content back at its start position
		startPosition = GetComponent<RectTransform> ().anchoredPosition;
	}

	public void DefaultSetting (int itemAmount) {
		itemCount = itemAmount;
		GetComponent<RectTransform> ().anchoredPosition = startPosition;
	}
}
