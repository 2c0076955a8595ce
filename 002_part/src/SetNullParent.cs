/*
 * Detaches this transform from its parent, either at Start or after the given number of seconds.
 * The single-argument SetParent keeps its world position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetNullParent : MonoBehaviour {

	public bool wait;
	public float seconds = 1;

	// Use this for initialization
	void Start () {
		if(wait) {
			StartCoroutine("SetNull");
		} else {
			transform.SetParent(null);
		}
	}

	IEnumerator SetNull() {
		yield return new WaitForSeconds(seconds);
		transform.SetParent(null);
	}
}
