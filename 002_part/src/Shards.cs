/*
 * The static flags record which of the three shards have been collected and are read elsewhere,
 * for example by the monolith and the boss levels. A ball marked caveBall, cryptBall or
 * hospitalBall reacts when hit by an Attack_* tagged collision and its shard is not yet collected.
 * It is destroyed, spawns its fx and sound at its position, and sets the flag. After that, other
 * balls of the same kind ignore hits.
 */
using UnityEngine;

public class Shards : MonoBehaviour {

	public static bool cave;
	public static bool crypt;
	public static bool hospital;
	public bool caveBall;
	public bool cryptBall;
	public bool hospitalBall;
	public GameObject sound;
	public GameObject fx;
	
	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Attack_Low" || other.gameObject.tag == "Attack_Medium" || other.gameObject.tag == "Attack_High" || other.gameObject.tag == "Attack_Max") {
			if (caveBall && !cave) {
				// Destroy takes effect at the end of the frame, so the following Instantiate calls
				// still read this transform.
				Destroy (gameObject);
				Instantiate (fx, transform.position, transform.rotation);
				Instantiate (sound, transform.position, transform.rotation);
				cave = true;
			}
			if (cryptBall && !crypt) {
				Destroy (gameObject);
				Instantiate (fx, transform.position, transform.rotation);
				Instantiate (sound, transform.position, transform.rotation);
				crypt = true;
			}
			if (hospitalBall && !hospital) {
				Destroy (gameObject);
				Instantiate (fx, transform.position, transform.rotation);
				Instantiate (sound, transform.position, transform.rotation);
				hospital = true;
			}
		}
	}
}
