/*
 * Moves the camera back and forth between two fixed tracks. Step 0 drifts toward negative z until
 * z drops below 20, then jumps to the second track. Step 1 drifts toward positive z from -150 and
 * jumps back after passing -140, about 10 units later.
 */
using UnityEngine;

public class PanCam : MonoBehaviour {

	Vector3 move;
	int step;
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
		this.transform.position = new Vector3(315, -50.5f, 31);
	}
	
	// Update is called once per frame
	void Update () {
		move = this.transform.position;
		
		if(step == 0) {
			move.z -= speed * Time.deltaTime;
			
			if(move.z < 20) {
				// Because the step 1 block runs later in the same frame, the camera already moves
				// a little along the new track before it is drawn.
				step = 1;
				move = new Vector3(207, -50, -150);
			}
		}
		
		if(step == 1) {
			move.z += speed * Time.deltaTime;

			if(move.z > -140) {
				step = 0;
				move = new Vector3(315, -50, 31);
			}
		}
		
		this.transform.position = move;
	}
}
