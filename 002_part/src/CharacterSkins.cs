/*
 * Applies a player's chosen skin to the renderer of a character model once, choosing the player by
 * the name of the object three levels up the hierarchy. Start caches the Renderer. Each Update,
 * until a skin has been applied, matches that ancestor's name against Player1 to Player4 and their
 * Zombie and ZombieNPC variants, reads the matching Players skin index (0 to 3) and assigns one of
 * the One to Four materials. A dead model gets a single material, while a living one gets a
 * background material in slot 0 and a foreground material in slot 1.
 */
using UnityEngine;

public class CharacterSkins : MonoBehaviour {
	
	/// <summary>
	/// Materials for skins 0 to 3 in order. Each BG material goes into material slot 0 of a living
	/// model, beside its foreground material.
	/// </summary>
	public Material OneBG;
	public Material One;
	public Material TwoBG;
	public Material Two;
	public Material ThreeBG;
	public Material Three;
	public Material FourBG;
	public Material Four;

	private Renderer rend;
	
	/// <summary>
	/// Set after the first name match so the skin is applied only once. Later changes to dead or to
	/// the skin index are not picked up.
	/// </summary>
	private bool setSkin = false;

	/// <summary>
	/// Selects the single-material path. It must be set before the first matching Update, because
	/// the skin is not reapplied afterwards.
	/// </summary>
	public bool dead = false;

	// Use this for initialization
	void Start () {	
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each name test walks transform.parent three times, so the object needs at least three
		// ancestors. Because && binds tighter than ||, each test means "not yet set and the name
		// is one of the three variants". If no name matches, setSkin stays false and the checks
		// repeat every frame.
		if (dead) {
			if (transform.parent.parent.parent.name == "Player1" && !setSkin || transform.parent.parent.parent.name == "Player1Zombie" && !setSkin || transform.parent.parent.parent.name == "Player1ZombieNPC" && !setSkin) {
				if (Players.p1Skin == 0) {
					rend.material = One;
				} 
				if (Players.p1Skin == 1) {
					rend.material = Two;
				} 
				if (Players.p1Skin == 2) {
					rend.material = Three;
				} 
				if (Players.p1Skin == 3) {
					rend.material = Four;
				} 
				// A skin index outside 0..3 still marks the skin as set without changing the
				// material.
				setSkin = true;
			}
			
			if (transform.parent.parent.parent.name == "Player2" && !setSkin || transform.parent.parent.parent.name == "Player2Zombie" && !setSkin  || transform.parent.parent.parent.name == "Player2ZombieNPC" && !setSkin) {
				if (Players.p2Skin == 0) {
					rend.material = One;
				} 
				if (Players.p2Skin == 1) {
					rend.material = Two;
				} 
				if (Players.p2Skin == 2) {
					rend.material = Three;
				} 
				if (Players.p2Skin == 3) {
					rend.material = Four;
				} 
				setSkin = true;
			}
			if (transform.parent.parent.parent.name == "Player3" && !setSkin || transform.parent.parent.parent.name == "Player3Zombie" && !setSkin || transform.parent.parent.parent.name == "Player3ZombieNPC" && !setSkin) {
				if (Players.p3Skin == 0) {
					rend.material = One;
				} 
				if (Players.p3Skin == 1) {
					rend.material = Two;
				} 
				if (Players.p3Skin == 2) {
					rend.material = Three;
				} 
				if (Players.p3Skin == 3) {
					rend.material = Four;
				} 
				setSkin = true;
			}
			if (transform.parent.parent.parent.name == "Player4" && !setSkin || transform.parent.parent.parent.name == "Player4Zombie" && !setSkin || transform.parent.parent.parent.name == "Player4ZombieNPC" && !setSkin) {
				if (Players.p4Skin == 0) {
					rend.material = One;
				} 
				if (Players.p4Skin == 1) {
					rend.material = Two;
				} 
				if (Players.p4Skin == 2) {
					rend.material = Three;
				} 
				if (Players.p4Skin == 3) {
					rend.material = Four;
				} 
				
				setSkin = true;
			}
		} else {
		
	
			if (transform.parent.parent.parent.name == "Player1" && !setSkin || transform.parent.parent.parent.name == "Player1Zombie" && !setSkin || transform.parent.parent.parent.name == "Player1ZombieNPC" && !setSkin) {
				if (Players.p1Skin == 0) {
					// Renderer.materials returns a copy of the array, so the edited array must be
					// assigned back for the change to take effect. The renderer needs at least two
					// material slots, or mats[1] throws.
					Material[] mats = rend.materials;
					mats[0] = OneBG;
					mats[1] = One;
					rend.materials = mats;
				} 
				if (Players.p1Skin == 1) {
					Material[] mats = rend.materials;
					mats[0] = TwoBG;
					mats[1] = Two;
					rend.materials = mats;
				} 
				if (Players.p1Skin == 2) {
					Material[] mats = rend.materials;
					mats[0] = ThreeBG;
					mats[1] = Three;
					rend.materials = mats;
				} 
				if (Players.p1Skin == 3) {
					Material[] mats = rend.materials;
					mats[0] = FourBG;
					mats[1] = Four;
					rend.materials = mats;
				} 
				setSkin = true;
			}
			
			if (transform.parent.parent.parent.name == "Player2" && !setSkin || transform.parent.parent.parent.name == "Player2Zombie" && !setSkin  || transform.parent.parent.parent.name == "Player2ZombieNPC" && !setSkin) {
				if (Players.p2Skin == 0) {
					Material[] mats = rend.materials;
					mats[0] = OneBG;
					mats[1] = One;
					rend.materials = mats;
				} 
				if (Players.p2Skin == 1) {
					Material[] mats = rend.materials;
					mats[0] = TwoBG;
					mats[1] = Two;
					rend.materials = mats;
				} 
				if (Players.p2Skin == 2) {
					Material[] mats = rend.materials;
					mats[0] = ThreeBG;
					mats[1] = Three;
					rend.materials = mats;
				} 
				if (Players.p2Skin == 3) {
					Material[] mats = rend.materials;
					mats[0] = FourBG;
					mats[1] = Four;
					rend.materials = mats;
				} 
				setSkin = true;
			}
			if (transform.parent.parent.parent.name == "Player3" && !setSkin || transform.parent.parent.parent.name == "Player3Zombie" && !setSkin || transform.parent.parent.parent.name == "Player3ZombieNPC" && !setSkin) {
				if (Players.p3Skin == 0) {
					Material[] mats = rend.materials;
					mats[0] = OneBG;
					mats[1] = One;
					rend.materials = mats;
				} 
				if (Players.p3Skin == 1) {
					Material[] mats = rend.materials;
					mats[0] = TwoBG;
					mats[1] = Two;
					rend.materials = mats;
				} 
				if (Players.p3Skin == 2) {
					Material[] mats = rend.materials;
					mats[0] = ThreeBG;
					mats[1] = Three;
					rend.materials = mats;
				} 
				if (Players.p3Skin == 3) {
					Material[] mats = rend.materials;
					mats[0] = FourBG;
					mats[1] = Four;
					rend.materials = mats;
				} 
				setSkin = true;
			}
			if (transform.parent.parent.parent.name == "Player4" && !setSkin || transform.parent.parent.parent.name == "Player4Zombie" && !setSkin || transform.parent.parent.parent.name == "Player4ZombieNPC" && !setSkin) {
				if (Players.p4Skin == 0) {
					Material[] mats = rend.materials;
					mats[0] = OneBG;
					mats[1] = One;
					rend.materials = mats;
				} 
				if (Players.p4Skin == 1) {
					Material[] mats = rend.materials;
					mats[0] = TwoBG;
					mats[1] = Two;
					rend.materials = mats;
				} 
				if (Players.p4Skin == 2) {
					Material[] mats = rend.materials;
					mats[0] = ThreeBG;
					mats[1] = Three;
					rend.materials = mats;
				} 
				if (Players.p4Skin == 3) {
					Material[] mats = rend.materials;
					mats[0] = FourBG;
					mats[1] = Four;
					rend.materials = mats;
				} 
				
				setSkin = true;
			}
		}

	}

}
