/*
 * Highlights one character slot from the static SinglePlayer state. While browsing, the slot whose
 * thisOne equals choice shows the selector. After confirmation, that slot shows the selected mark
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Selector : MonoBehaviour {

	public int thisOne;
	public Image selector;
	public Image selected;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(SinglePlayer.selected == false) {
			if(thisOne == SinglePlayer.choice) {
				selector.enabled = true;
			} else {
				selector.enabled = false;
			}
			
			selected.enabled = false;
		} else {
			selector.enabled = false;
			
			if(thisOne == SinglePlayer.choice) {
				// The mark is not cleared in this branch; it clears once selected returns to
				// false.
				selected.enabled = true;
			}
		}
	}
}
