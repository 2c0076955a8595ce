/*
 * The static open flag is shared by every seal. Each seal shows particles and enables its collider
 * only while open is true and it lies within 11 units of Map/CameraTarget. Setting openTest flips
 * open once, and all four players being dead forces it false.
 */
using UnityEngine;

public class DoorSeal : MonoBehaviour {

	public static bool open;
	private ParticleSystem fx;
	private Collider col;
	public bool openTest;
	private GameObject target;
	private float dist;

	// Use this for initialization
	void Start () {
		target = GameObject.Find ("Map/CameraTarget");
		// Snaps the seal to ground height (y = 0) before it starts measuring distance.
		transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
		fx = GetComponent<ParticleSystem> ();
		col = GetComponent<Collider> ();
	}

	void Update () {
		dist = Vector3.Distance (transform.position, target.transform.position);
		if (openTest) {
			open = !open;
			openTest = false;
		}
		if (open && dist < 11) {
			var fxOn = fx.emission;
			fxOn.enabled = true;
			col.enabled = true;
		} else {
			var fxOn = fx.emission;
			fxOn.enabled = false;
			col.enabled = false;
		}
		if (MapChooser.player1Dead && MapChooser.player2Dead && MapChooser.player3Dead && MapChooser.player4Dead) {
			open = false;
		}
	}
}
