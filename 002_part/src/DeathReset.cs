/*
 * Once all four MapChooser death flags are set, waits two seconds and then sets the scene
 * transition's target to entrance (3 by default). Start finds the SceneTransition by its absolute
 * hierarchy path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathReset : MonoBehaviour {

	private SceneTransition st;
	public int entrance = 3;

	// Use this for initialization
	void Start () {
		GameObject hud = GameObject.Find ("/Cameras/HUD CAM/SceneTransition");
		st = hud.GetComponent<SceneTransition> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (MapChooser.player1Dead && MapChooser.player2Dead && MapChooser.player3Dead && MapChooser.player4Dead) {
			StartCoroutine (Reset ());
		}
	}

	IEnumerator Reset () {
		yield return new WaitForSeconds (2);
		st.targetScene = entrance;
	}
}
