/*
 * Child trigger that targets the first object tagged Player or PlayerBody that enters it, for the
 * parent Zombie. When that same object leaves, it sends stopFollow upward and clears seesPlayer;
 * other objects leaving are ignored.
 */
using UnityEngine;

public class seePlayer : MonoBehaviour {
	private GameObject target;

	void OnTriggerEnter (Collider player){
		if (player.CompareTag("Player")||player.CompareTag("PlayerBody")) {
			target = player.gameObject;
			SendMessageUpwards ("setTarget", target);
			Zombie zomScript = transform.parent.GetComponent<Zombie>();
			zomScript.seesPlayer = true;
		}
	}
	void OnTriggerExit (Collider player){
		if (player.gameObject == target)
			if (player.CompareTag("Player")||player.CompareTag("PlayerBody")) {
				SendMessageUpwards ("stopFollow");
				Zombie zomScript = transform.parent.GetComponent<Zombie>();
				zomScript.seesPlayer = false;
			}
	}
}
