/*
 * Raises a zombie that spawns below 0.2 height up to yPos. Start shows the particles and waits
 * coolDown seconds. After that, each physics step lifts it by riseSpeed and clamps it at yPos, and
 * the particles are hidden past half of yPos, e.g. above 1 when yPos is 2.
 */
using UnityEngine;
using System.Collections;

public class TestzomRise : MonoBehaviour {

	public float yPos;
	public float riseSpeed;
	public float coolDown;
	private Vector3 pos;
	bool spawn;

	public GameObject particles;

/// <summary>
/// Use this for initialization
/// </summary>
	void Start () {
		if (transform.position.y < 0.2f) {
			StartCoroutine ("Rise");
		}
	}

	void FixedUpdate () {
		pos = transform.position;
		if (spawn == true) {
			if (pos.y < yPos) {
				pos.y += riseSpeed;
			} else if (pos.y >= yPos) {
				pos.y = yPos;
			}
			if (pos.y > yPos / 2f) {
				if (particles != null) {
					particles.SetActive (false);
				}
			}
		}
		transform.position = pos;
	}

	IEnumerator Rise(){
		if (particles != null) {
			particles.SetActive (true);
		}
		yield return new WaitForSeconds (coolDown);
		spawn = true;
	}

}
