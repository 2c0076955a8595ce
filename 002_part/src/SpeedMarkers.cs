/*
 * Shows one, two or three arrow markers by Home.level once the herd has started and its clock has
 * passed 15; before that all arrows are hidden.
 */
using UnityEngine;

public class SpeedMarkers : MonoBehaviour {

	public GameObject arrow;
	public GameObject arrow2;
	public GameObject arrow3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (HerdSystem.time <= 15 || HerdSystem.started == false) {

			// The activeSelf checks mean SetActive is called only when the state actually changes.
			if (arrow.activeSelf) {
				arrow.SetActive (false);

			}

			if (arrow2.activeSelf) {
				arrow2.SetActive (false);

			}
			if (arrow3.activeSelf) {
				arrow3.SetActive (false);

			}
		} else {

			// Level 1 shows all three arrows, level 2 the last two, level 3 only arrow3; any other
			// level leaves them as they were.
			if (Home.level == 1) {

				if (!arrow.activeSelf) {

					arrow.SetActive (true);
				}

				if (!arrow2.activeSelf) {

					arrow2.SetActive (true);
				}

				if (!arrow3.activeSelf) {

					arrow3.SetActive (true);
				}


			}


			if (Home.level == 2) {

				if (arrow.activeSelf) {

					arrow.SetActive (false);
				}

				if (!arrow2.activeSelf) {

					arrow2.SetActive (true);
				}

				if (!arrow3.activeSelf) {

					arrow3.SetActive (true);
				}
			}

			if (Home.level == 3) {

				if (arrow.activeSelf) {

					arrow.SetActive (false);
				}

				if (arrow2.activeSelf) {

					arrow2.SetActive (false);
				}

				if (!arrow3.activeSelf) {

					arrow3.SetActive (true);
				}
			}
		
		}
	}
}
