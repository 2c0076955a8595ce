/*
 * Removes generated blocks that overlap the map's center or a higher-numbered block, plus a region
 * of build index 3. A block named "0" is spared from both name checks. Once MapManager.started is
 * true, the component removes itself after 5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyBlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnDisable () {
		GetComponent<BoxCollider> ().enabled = false;
	}
	
	void Update () {
		if (MapManager.started) {
			Destroy (this, 5);
		}
		if (SceneManager.GetActiveScene ().buildIndex == 3) {
			if (transform.position.z < -20 && transform.position.x < 40 && transform.position.x > -40) {
				Destroy (gameObject);
			}
		}
		if (transform.position.z < 5 && transform.position.z > -5 && transform.position.x < 5 && transform.position.x > -5 && transform.name != "0") {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter (Collider other) {
		// Block names must parse as integers, or int.Parse throws; on overlap, the lower-numbered
		// block is destroyed.
		if (other.CompareTag ("Blocks") && transform.name != "0" && int.Parse (other.transform.name) > int.Parse (transform.name)) {
			Destroy (gameObject);
		}
	}
}
