/*
 * Eases the local position toward the target fields, which Start sets to the current position. The
 * object rests until something changes the targets, while the start fields keep the original
 * position.
 */
using UnityEngine;

public class ObjectiveZoom : MonoBehaviour {

	Vector3 move;
	public float targetXPos;
	public float targetYPos;
	public float targetZPos;
	float targetDiffX;
	float targetDiffY;
	float targetDiffZ;
	public float startX;
	public float startY;
	public float startZ;
	float speed = 3;
	
	// Use this for initialization
	void Start () {
		move = transform.localPosition;
		targetYPos = move.y;
		targetXPos = move.x;
		targetZPos = move.z;

		startY = move.y;
		startX = move.x;
		startZ = move.z;
	}
	
	// Update is called once per frame
	void Update () {
		move = transform.localPosition;

		targetDiffY = move.y - targetYPos;
		targetDiffX = move.x - targetXPos;
		targetDiffZ = move.z - targetZPos;

		//Y
		if(move.y > targetYPos) {
			// Both branches move by -speed × diff × dt, closing 3 × dt of the remaining gap each
			// frame. For example, a gap of 10 at dt 0.02 shrinks by 0.6 to 9.4, so the approach
			// slows as it nears the target.
			move.y -= speed * targetDiffY * Time.deltaTime;
		}
		
		if(move.y < targetYPos) {
			move.y += -speed * targetDiffY * Time.deltaTime;
		}

		//X
		if(move.x > targetXPos) {
			move.x -= speed * targetDiffX * Time.deltaTime;
		}
		
		if(move.x < targetXPos) {
			move.x += -speed * targetDiffX * Time.deltaTime;
		}

		//Z
		if(move.z > targetZPos) {
			move.z -= speed * targetDiffZ * Time.deltaTime;
		}
		
		if(move.z < targetZPos) {
			move.z += -speed * targetDiffZ * Time.deltaTime;
		}

		transform.localPosition = move;
	}
}
