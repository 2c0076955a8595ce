/*
 * Switches between the practice setup and the real game every frame, based on TheHerd.practice,
 * which starts true here. PracticeEnd clears that flag.
 */
using UnityEngine;

public class Practice : MonoBehaviour {

	public GameObject game;
	public GameObject construct;
	
	// Use this for initialization
	void Start () {
		TheHerd.practice = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(TheHerd.practice) {
			game.SetActive(false);
			construct.SetActive(true);
		} else {
			game.SetActive(true);
			construct.SetActive(false);
		}
	}
}
