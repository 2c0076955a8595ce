/*
 * Shows player.runFood as up to three icons, checked every frame: health1, health2 and health3
 * turn on in that order as the count rises and turn off in reverse as it falls.
 */
using UnityEngine;

public class PlayerFood : MonoBehaviour {

	public Death player;
	public GameObject health1;
	public GameObject health2;
	public GameObject health3;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Counts above 3 still show three icons. activeSelf is checked first, so SetActive runs
		// only when the state changes.
		if(player.runFood >= 3){
			if(!health3.activeSelf){
				health3.SetActive(true);
			}
			if(!health2.activeSelf){
				health2.SetActive(true);
			}
			if(!health1.activeSelf){
				health1.SetActive(true);
			}
		}
		if(player.runFood == 2){
			if(health3.activeSelf){
				health3.SetActive(false);
			}
			if(!health2.activeSelf){
				health2.SetActive(true);
			}
			if(!health1.activeSelf){
				health1.SetActive(true);
			}
		}
		if(player.runFood == 1){
			if(health3.activeSelf){
				health3.SetActive(false);
			}
			if(health2.activeSelf){
				health2.SetActive(false);
			}
			if(!health1.activeSelf){
				health1.SetActive(true);
			}
		}
		// Zero or negative hides all three icons.
		if(player.runFood <= 0) {
			if(health3.activeSelf){
				health3.SetActive(false);
			}
			if(health2.activeSelf){
				health2.SetActive(false);
			}
			if(health1.activeSelf){
				health1.SetActive(false);
			}
		}
	}
}
