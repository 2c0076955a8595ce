/*
 * Handles pausing during a non-practice game. The Start button toggles a pause panel and sets
 * Time.timeScale to 0 or 1. Cancel while paused quits to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {

	public GameObject pause;
	bool down;
	bool paused;
	bool canPause;
	public GameObject loading;
	
	// Use this for initialization
	void Start () {
		EndGame.end = false;
	}

	void Update () {
		if(TheHerd.started && TheHerd.practice == false) {
			// The flag latches: once set here, later practice changes do not clear it.
			canPause = true;
		}
			
		if(TheHerd.started && canPause) {
			if(Input.GetButtonDown("Start") && !down && !EndGame.end) {
				if(paused == false) {
					pause.SetActive(true);
					Time.timeScale = 0;
					paused = true;
				} else {
					pause.SetActive(false);
					Time.timeScale = 1;
					paused = false;
				}

				// The down flag limits each Start press to one toggle until the button is
				// released.
				down = true;
			}

			if(paused == true && Input.GetButtonDown("Cancel")) {
				loading.SetActive(true);
				TheHerd.started = false;
				// timeScale is global and survives scene loads, so it must be restored before
				// leaving.
				Time.timeScale = 1;
				SceneManager.LoadScene(0);
			}
			
			if(Input.GetButtonUp("Start") && down == true) {
				down = false;
			}
		}
	}
}
