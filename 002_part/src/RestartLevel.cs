/*
 * Waits one second, then shows the press-start prompt and reloads scene 2 on Start. Any Start
 * press during that first second is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour {

	bool started;
	public GameObject pressstart;

	// Use this for initialization
	void Start () {
		StartCoroutine("Cooldown");
	}
	
	// Update is called once per frame
	void Update () {
		if(started) {
			pressstart.SetActive(true);

			if(Input.GetButtonDown("Start")) {
				// The static target is set before the load begins.
				Loading.targetScene = 2;
				SceneManager.LoadScene(2);
			}
		}
	}

	IEnumerator Cooldown() {
		yield return new WaitForSeconds(1);
		started = true;
	}
}
