using UnityEngine;
/// <summary>
/// Colour picker beside the export image; its selected object is hidden when a photo goes in.
/// </summary>
public class ColorPicker : MonoBehaviour {

	public GameObject selectedObject;
}
