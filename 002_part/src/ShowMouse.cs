/*
 * Sets cursor visibility once at Start and confines the cursor to the window every frame.
 */
using UnityEngine;

public class ShowMouse : MonoBehaviour {

	public bool show;

	// Use this for initialization
	void Start () {
		if(show == true) {
			Cursor.visible = true;
		} else {
			Cursor.visible = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Cursor.lockState = CursorLockMode.Confined;
	}
}
