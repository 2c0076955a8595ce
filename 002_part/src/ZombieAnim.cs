/*
 * Turns a ZombieController's walk, bite, hit and eat flags into the Animator "state" integer.
 * Later checks win, so eat (4) overrides hit (3), bite (2), walk (1) and idle (0). bite and hit
 * are cleared once read.
 */
using UnityEngine;

public class ZombieAnim : MonoBehaviour {

	public int animState;

	public ZombieController zom;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (zom.walk) {
			animState = 1;
		}
		else {
			animState = 0;
		}

		if (zom.bite) {
			animState = 2;
			zom.bite = false;
		}

		if (zom.hit) {
			animState = 3;
			zom.hit = false;
		}

		if (zom.eat) {
			animState = 4;
		}

		if (GetComponent<Animator>() != null) {
			GetComponent<Animator>().SetInteger("state", animState);
		}
	}
}
