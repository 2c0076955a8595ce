/*
 * Same sensor pattern as the player trigger, aimed at Zombie-tagged objects. Entering makes the
 * parent Zombie target that object and set seesPlayer; that same object leaving clears the flag.
 */
using UnityEngine;

public class seeZombie : MonoBehaviour {
	private GameObject target;

	void OnTriggerEnter (Collider player){
		if (player.CompareTag ("Zombie")) {
			target = player.gameObject;
			SendMessageUpwards ("setTarget", target);
			Zombie zomScript = transform.parent.GetComponent<Zombie>();
			zomScript.seesPlayer = true;
		}
	}
	void OnTriggerExit (Collider player){
		if (player.gameObject == target)
			if (player.CompareTag ("Zombie")) {
				Zombie zomScript = transform.parent.GetComponent<Zombie>();
				zomScript.seesPlayer = false;
			}
	}
}
