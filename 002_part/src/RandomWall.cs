/*
 * Start activates one random wall from the array and deactivates the rest. With chance set, there
 * is first a coin flip, and the other outcome hides every wall and marks noWall. With hide set,
 * Update hides the chosen wall whenever it sits below the camera target in z and within 11 units
 * of it in x, and shows it otherwise.
 */
using UnityEngine;

public class RandomWall : MonoBehaviour {

	public GameObject[] wall;
	public bool chance;
	public bool hide;
	private GameObject target;
	private bool noWall;

	public int choice;

	// Use this for initialization
	void Start () {
		target = GameObject.Find ("/Map/CameraTarget");
		if (chance) {
			// The integer Range excludes its upper bound, so the result is 0 or 1, an even split.
			int yep = Random.Range (0, 2);
			if (yep == 0) {
				choice = Random.Range (0, wall.Length);
				for (int i = 0; i < wall.Length; i++) {
					if (i == choice) {
						wall [i].SetActive (true);
					} else {
						wall [i].SetActive (false);
					}
				}
			} else {
				noWall = true;
				for (int i = 0; i < wall.Length; i++) {
					wall [i].SetActive (false);
				}
			}
		} else {
			choice = Random.Range (0, wall.Length);
			for (int i = 0; i < wall.Length; i++) {
				if (i == choice) {
					wall [i].SetActive (true);
				} else {
					wall [i].SetActive (false);
				}
			}
		}
	}

	void Update () {
		// Indexes wall[choice], so hide needs a non-empty array.
		if (hide && !noWall) {
			if (transform.position.z < target.transform.position.z && transform.position.x > target.transform.position.x - 11 && transform.position.x < target.transform.position.x + 11) {
				if (wall [choice].activeSelf) {
					wall [choice].SetActive (false);
				}
			} else {
				if (!wall [choice].activeSelf) {
					wall [choice].SetActive (true);
				}
			}
		}
	}
}
