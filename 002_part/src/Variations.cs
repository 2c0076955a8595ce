/*
 * Start spawns a random prefab from variation as a child of this object. It keeps the room
 * inactive for half a second, then activates it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Variations : MonoBehaviour {
	
	public GameObject[] variation;
	private GameObject room;

	// Use this for initialization
	void Start () {
		room = Instantiate (variation [Random.Range (0, variation.Length)], transform.position, transform.rotation); 
		room.transform.parent = transform;
		StartCoroutine (Reset ());
	}

	IEnumerator Reset () {
		room.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		room.SetActive (true);
	}
}
