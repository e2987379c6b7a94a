using UnityEngine;

/// <summary>
/// Quits on Escape, which is the Android back key; Application.Quit does nothing in the editor.
/// </summary>
public class ExitApplication : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("quit");
			Application.Quit();
		}
	}
}
