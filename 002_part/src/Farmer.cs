/*
 * Derives the player number from the object name Player1–Player4 and pushes it to the weapon,
 * animation and HUD scripts. Movement runs in FixedUpdate only while that player's settings box is
 * closed. The triangle button opts the player out.
 */
using UnityEngine;
using System.Collections;

public class Farmer : MonoBehaviour {
	
	public Players PlayerFunctions;
	public float speed;
	public int player;
	public float rotateSpeed;

	public Death deathScript;
	public Scythe weaponScript;
	public FarmerAnim animScript;
	public PlayerHUD hudScript;
	
	void Start () {
		if (gameObject.name == "Player1") {
			player = 1;
		}
		
		if (gameObject.name == "Player2") {
			player = 2;
		}
		
		if (gameObject.name == "Player3") {
			player = 3;
		}
		
		if (gameObject.name == "Player4") {
			player = 4;
		}
		if (weaponScript != null) {
			weaponScript.player = player;
		}
		if (animScript != null) {
			animScript.player = player;
		}
		if (hudScript != null) {
			hudScript.player = player;
		}

	}

	IEnumerator OptOut (){
		yield return new WaitForSeconds (2);
		if (player == 1) {
			PlayerManager.playerOne = 0;
		}
		if (player == 2) {
			PlayerManager.playerTwo = 0;
		}
		if (player == 3) {
			PlayerManager.playerThree = 0;
		}
		if (player == 4) {
			PlayerManager.playerFour = 0;
		}
	}

	void Update (){
		if (Input.GetButtonDown ("P" + player + "_Triangle")) {
			// Zeroing health with optOut set makes Death skip food healing and take the body path;
			// the coroutine clears the PlayerManager slot two seconds later.
			StartCoroutine ("OptOut");
			deathScript.health = 0;
			deathScript.optOut = true;
		}
	}

	void FixedUpdate () {
		if ((player == 1 && !PlayerManager.p1SettingsBox) || (player == 2 && !PlayerManager.p2SettingsBox) || (player == 3 && !PlayerManager.p3SettingsBox) || (player == 4 && !PlayerManager.p4SettingsBox)) { 
			if (PlayerFunctions != null) {
				PlayerFunctions.Move (player, speed, rotateSpeed);
			}
		}

	}
}
