/*
 * Writes a player number into the ChosenOnline component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void Choose(int playerNum) {
		GetComponent<ChosenOnline>().choice = playerNum;
	}
}
