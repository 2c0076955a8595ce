/*
 * Slides the object along world +z at speed units per second.
 */
using UnityEngine;

public class SlomoCam : MonoBehaviour {

	Vector3 move;
	int step;
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		move = this.transform.position;

		move.z += speed * Time.deltaTime;
		
		this.transform.position = move;
	}
}
