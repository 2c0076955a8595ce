/*
 * Rotates the object about its local z axis by amount degrees every frame.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

	public float amount = -100;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, 0, amount);
	}
}
