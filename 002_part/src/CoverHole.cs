/*
 * Decides whether an opening shows its wall or its optional door. Before the map starts, off is
 * false, so the door shows and the wall is hidden (the reverse when opposite is set). Once
 * MapManager.started is true, Closer sets close after half a second. The next Update sets off
 * once, and OnTriggerStay clears it again while any collider stays in the trigger. One second
 * later the collider and this script are destroyed, which freezes whichever state was reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoverHole : MonoBehaviour {

	private bool off;
	public GameObject wall;
	private bool close;
	private bool started;
	public bool opposite;
	public GameObject seal;
	public GameObject door;
	private bool spawned;

	// Use this for initialization
	void Start () {
	}
	
	void Update () {
		// Sets off only once, on the first frame after close; after that, only OnTriggerStay can
		// change it.
		if (close && !started) {
			off = true;
			started = true;
		}
		if (!opposite) {
			if (!off) {
				if (wall.activeSelf) {
					wall.SetActive (false);
				}
				if (door && !door.activeSelf) {
					door.SetActive (true);
				}
				// The seal prefab is spawned at most once, and only after close, in the state
				// where the door is shown.
				if (!spawned && seal && close) {
					Instantiate (seal, transform.position, transform.rotation);
					spawned = true;
				}
			} else {
				if (!wall.activeSelf) {
					wall.SetActive (true);
				}
				if (door && door.activeSelf) {
					door.SetActive (false);
				}
			}
		} else {
			if (off) {
				if (wall.activeSelf) {
					wall.SetActive (false);
				}
				if (door && !door.activeSelf) {
					door.SetActive (true);
				}
				if (!spawned && seal && close) {
					Instantiate (seal, transform.position, transform.rotation);
					spawned = true;
				}
			} else {
				if (!wall.activeSelf) {
					wall.SetActive (true);
				}
				if (door && door.activeSelf) {
					door.SetActive (false);
				}
			}
		}
		if (!close && MapManager.started) {
			StartCoroutine (Closer ());
		}
	}

	/// <summary>
	/// Timeline: close becomes true after 0.5 s, then the trigger collider and this component are
	/// removed at 1.5 s.
	/// </summary>
	IEnumerator Closer () {
		yield return new WaitForSeconds (0.5f);
		close = true;
		yield return new WaitForSeconds (1f);
		Destroy (gameObject.GetComponent<Collider> ());
		Destroy (this);
	}

	/// <summary>
	/// Any collider still overlapping after close reopens the hole, whatever its tag.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if (close && started) {
			off = false;
		}
	}
}
