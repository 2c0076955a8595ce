/*
 * Raises a zombie from below ground to yPos after coolDown seconds, then removes this script. The
 * rise speed comes from an attached CSVTable when present, otherwise from the inspector.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class zomRise : MonoBehaviour {

	public float yPos;
	public float riseSpeed;
	public float coolDown;
	private Vector3 pos;
	bool spawn;

	public GameObject particles;

	// Use this for initialization
	void Start () {
		if (transform.position.y < 0.2f) {
			StartCoroutine ("Rise");
		}
		// The coroutine only sets spawn after its wait, so the table value is in place before the
		// first lift.
		ReadCSV ();
	}

	void ReadCSV(){
		CSVTable data = transform.GetComponent<CSVTable>();
		if (data) {
			riseSpeed = float.Parse (data.Find_id ("Zombie_Rise_Speed").value, CultureInfo.InvariantCulture);
		}
	}
	
	void FixedUpdate () {
		pos = transform.position;
		if (spawn == true) {
			if (pos.y < yPos) {
				// riseSpeed is added per physics step, not scaled by time.
				pos.y += riseSpeed;
			} else if (pos.y >= yPos) {
				pos.y = yPos;
				// Destroy(this) removes only this component, so the position stops being rewritten
				// and the zombie stays at yPos.
				Destroy (this);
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
