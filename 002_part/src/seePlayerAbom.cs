/*
 * Child trigger that gives the parent Abomination its target when a Player-tagged object enters.
 * seesPlayer is cleared only when that stored target leaves, and no stop message is sent.
 */
using UnityEngine;

public class seePlayerAbom : MonoBehaviour {
	private GameObject target;

	void OnTriggerEnter (Collider player){
		if (player.CompareTag("Player")) {
			target = player.gameObject;
			SendMessageUpwards ("setTarget", target);
			Abomination zomScript = transform.parent.GetComponent<Abomination>();
			zomScript.seesPlayer = true;
		}
	}
	void OnTriggerExit (Collider player){
		if (player.gameObject == target)
			if (player.CompareTag("Player")) {
				Abomination zomScript = transform.parent.GetComponent<Abomination>();
				zomScript.seesPlayer = false;
			}
	}
}
