/*
 * Removes this object in Awake when the blood option is off, so its other scripts never start.
 */
using UnityEngine;

public class BloodSwitch : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(!SaveOptions.blood) {
			Destroy(this.gameObject);
		}
	}
}
