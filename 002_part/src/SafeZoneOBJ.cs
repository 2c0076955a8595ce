/*
 * Removes this object as soon as Objective.task is anything other than 0.
 */
using UnityEngine;

public class SafeZoneOBJ : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Objective.task != 0) {
			Destroy(this.gameObject);
		}
	}
}
