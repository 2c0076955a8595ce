/*
 * Turns input into the Animator "state" integer: 0 idle, 1 walk, 2 swing. Update latches any of
 * four buttons into actionPressed, and FixedUpdate consumes it, so a press between physics steps
 * is used once. While the player's settings box is open, the state is forced to idle and audio
 * stops.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FarmerAnim : NetworkBehaviour {

	public int player;
	public float speed;
	public Scythe scythe;
	public int animState;
	public bool canSwing;
	public Zombie zom;
	public bool zombie;
	public bool isZombie;
	public bool npc;
	AudioSource aud;
	bool actionPressed;
	
	void Start () {
		aud = GetComponent<AudioSource> ();
	}

	void Update () {
		if (Input.GetButtonDown ("P" + player.ToString () + "_Action") || Input.GetButtonDown ("P" + player.ToString () + "_X") || Input.GetButtonDown ("P" + player.ToString () + "_Square") || Input.GetButtonDown ("P" + player.ToString () + "_Circle")) {
			actionPressed = true;
		}
	}

	void FixedUpdate () {
		// Copied and cleared up front, so a press made while the settings box is open is
		// discarded.
		bool pressed = actionPressed;
		actionPressed = false;
		if ((player == 1 && !PlayerManager.p1SettingsBox) || (player == 2 && !PlayerManager.p2SettingsBox) || (player == 3 && !PlayerManager.p3SettingsBox) || (player == 4 && !PlayerManager.p4SettingsBox)) { 
			if (scythe != null) {
				if (scythe.canSwing) {
					canSwing = true;
				} else {
					canSwing = false;
				}
			}

			// The parent's name overrides the player number every step, and the axis names below
			// use it.
			if (transform.parent.name == "Player1") {
				player = 1;
			}

			if (transform.parent.name == "Player2") {
				player = 2;
			}

			if (transform.parent.name == "Player3") {
				player = 3;
			}

			if (transform.parent.name == "Player4") {
				player = 4;
			}

			if (isZombie == false) {
				if (Input.GetAxis ("P" + player.ToString () + "_Vertical") != 0 || Input.GetAxis ("P" + player.ToString () + "_Horizontal") != 0) {
					animState = 1;
					if (!aud.isPlaying) {
					}
				
				} else {
					if (aud.isPlaying) {
						aud.Stop ();
					}
					animState = 0;
				}
			} else {
				// && binds tighter than ||, so npc zombies ignore stick input but still walk while
				// zom.walk is set.
				if (zom.walk || (Input.GetAxis ("P" + player.ToString () + "_Vertical") != 0 && !npc || Input.GetAxis ("P" + player.ToString () + "_Horizontal") != 0 && !npc)) {
					animState = 1;
					if (!aud.isPlaying) {
					}
				} else {
					if (aud.isPlaying) {
						aud.Stop ();
					}
					animState = 0;
				}
			}

			// A swing overrides walk or idle only when allowed; with no scythe, canSwing keeps its
			// last value.
			if (canSwing) {
				if (pressed) {
					animState = 2;
				}
			}
		} else { //Not validated to play game because of settlers settings box
			if (aud.isPlaying) {
				aud.Stop ();
			}
			animState = 0;
		}
		if (GetComponent<Animator> () != null) {
			GetComponent<Animator> ().SetInteger ("state", animState);
		}
	}

	void UNetVersion ()
	{
		
	}

	/// <summary>
	/// Writes nothing and reports nothing changed, so no state is sent.
	/// </summary>
	public override bool OnSerialize (NetworkWriter writer, bool forceAll)
	{
		bool dirty = default(bool);
		
		return dirty;
	}
	
	public override void OnDeserialize (NetworkReader reader, bool initialState)
	{
	}
}
