/*
 * During a started or practice round, the action button throws a bottle. Cool then locks tossing
 * for coolDown seconds while HUD fills DrunkHUD.coolDown at 0.5 per second from 0, e.g. a 2-second
 * cooldown reaches 1.
 */
using UnityEngine;
using System.Collections;

public class Molotov : MonoBehaviour {

	public GameObject bottle;
	public int player = 3;
	public float coolDown;
	public bool canToss = true;
	private bool fill;
	
	void Start () {
	}

	void Update () {
		if (TheHerd.started || TheHerd.practice) {
			if (Input.GetButtonDown ("P" + player.ToString () + "_Action") && canToss) {
				Fire ();
				StartCoroutine ("Cool");
				canToss = false;
			}
			HUD ();
		}
	}

	void HUD () {
		if (fill) {
			DrunkHUD.color = .5f;
			DrunkHUD.coolDown += .5f * Time.deltaTime;
		} else {
			DrunkHUD.color = 1;
			DrunkHUD.coolDown = 1;
		}
	}
		
	void Fire (){
		Instantiate (bottle, transform.position, transform.rotation);
	}

	IEnumerator Cool () {
		fill = true;
		DrunkHUD.coolDown = 0;
		yield return new WaitForSeconds(coolDown);
		canToss = true;
		fill = false;
	}
}
