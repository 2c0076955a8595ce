/*
 * Child trigger that gives the parent TestZombie the first player entering it as its target and
 * marks that player as seen and chased. Only that same player leaving clears both flags.
 */
using UnityEngine;

public class TestseePlayer : MonoBehaviour {
	private GameObject target;

	void OnTriggerEnter (Collider player){
		if (player.CompareTag ("Player") && target == null) {
			target = player.gameObject;
			SendMessageUpwards ("setTarget", target);
			TestZombie zomScript = transform.parent.GetComponent<TestZombie> ();
			zomScript.seesPlayer = true;
			zomScript.followPlayer = true;

		}
	}
	void OnTriggerExit (Collider player){
		if (player.gameObject == target && player.CompareTag ("Player")) {
			TestZombie zomScript = transform.parent.GetComponent<TestZombie> ();
			zomScript.seesPlayer = false;
			zomScript.followPlayer = false;
			target = null;
		}
	}
}
