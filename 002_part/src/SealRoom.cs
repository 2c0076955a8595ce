using UnityEngine;

public class SealRoom : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.childCount > 0) {
			DoorSeal.open = true;
		} else {
			Destroy (gameObject);
			DoorSeal.open = false;
		}
	}
}
