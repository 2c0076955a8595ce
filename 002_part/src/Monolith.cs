/*
 * While a player stands in the trigger, shows one marker per shard: index 1 if Shards has
 * collected it, index 0 if not. When all three are collected, it draws the collected markers into
 * the ball, points the camera zoom at the ball and raises top toward y 0.1. Once top passes y
 * 0.05, it activates the ball and sets endgame, which then brightens the light. When a
 * Player-tagged collider leaves, it hides all six markers and clears CameraPan.zoom every frame.
 * Each shard array needs at least two elements.
 */
using UnityEngine;

public class Monolith : MonoBehaviour {

	public GameObject ball;
	public GameObject top;
	public GameObject[] caveShard;
	public GameObject[] cryptShard;
	public GameObject[] hospitalShard;
	private CameraPan campan;
	private bool active;
	public static bool endgame;
	public GameObject clear;
	public Light lit;
	private float size;

	// Use this for initialization
	void Start () {
		GameObject cam = GameObject.Find ("Cameras");
		campan = cam.GetComponent<CameraPan> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Adds about 1 intensity per second until the value reaches 3; the last step can overshoot
		// slightly.
		if (endgame && lit.intensity < 3) {
			lit.intensity += Time.deltaTime;
		}
		if (active) {
			if (Shards.cave) {
				if (!caveShard [1].activeSelf) {
					caveShard [1].SetActive (true);
				}
			} else {
				if (!caveShard [0].activeSelf) {
					caveShard [0].SetActive (true);
				}
			}
			if (Shards.crypt) {
				if (!cryptShard [1].activeSelf) {
					cryptShard [1].SetActive (true);
				}
			} else {
				if (!cryptShard [0].activeSelf) {
					cryptShard [0].SetActive (true);
				}
			}
			if (Shards.hospital) {
				if (!hospitalShard [1].activeSelf) {
					hospitalShard [1].SetActive (true);
				}
			} else {
				if (!hospitalShard [0].activeSelf) {
					hospitalShard [0].SetActive (true);
				}
			}
			if (Shards.cave && Shards.crypt && Shards.hospital) {
				// Lerp by Time.deltaTime moves each marker that fraction of its remaining distance
				// per frame, roughly 1/60 of the gap at 60 fps, so it approaches the ball without
				// a fixed arrival time.
				caveShard [1].transform.position = Vector3.Lerp (caveShard [1].transform.position, ball.transform.position, Time.deltaTime);
				cryptShard [1].transform.position = Vector3.Lerp (cryptShard [1].transform.position, ball.transform.position, Time.deltaTime);
				hospitalShard [1].transform.position = Vector3.Lerp (hospitalShard [1].transform.position, ball.transform.position, Time.deltaTime);
				campan.zoomtarget = ball.transform;
				CameraPan.zoom = true;
				Vector3 yup = new Vector3 (top.transform.localPosition.x, 0.1f, top.transform.localPosition.z);
				// At a rate of 0.5 of the remaining gap per second, top starting at y 0 crosses
				// 0.05 (halfway to 0.1) after roughly 1.4 s.
				top.transform.localPosition = Vector3.Lerp (top.transform.localPosition, yup, Time.deltaTime * 0.5f);
				if (top.transform.localPosition.y > 0.05f && !ball.activeSelf) {
					ball.SetActive (true);
					endgame = true;
				}
			}
		} else {
			CameraPan.zoom = false;
			if (caveShard [0].activeSelf) {
				caveShard [0].SetActive (false);
			}
			if (caveShard [1].activeSelf) {
				caveShard [1].SetActive (false);
			}
			if (cryptShard [0].activeSelf) {
				cryptShard [0].SetActive (false);
			}
			if (cryptShard [1].activeSelf) {
				cryptShard [1].SetActive (false);
			}
			if (hospitalShard [0].activeSelf) {
				hospitalShard [0].SetActive (false);
			}
			if (hospitalShard [1].activeSelf) {
				hospitalShard [1].SetActive (false);
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		// Entry is matched by the names Player1 to Player4, while exit below is matched by the
		// Player tag.
		if (other.gameObject.name == "Player1" && !active || other.gameObject.name == "Player2" && !active || other.gameObject.name == "Player3" && !active || other.gameObject.name == "Player4" && !active) {
			active = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "Player" && active) {
			active = false;
		}
	}
}
