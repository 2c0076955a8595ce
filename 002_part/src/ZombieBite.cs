/*
 * Applies a zombie's bite by sending healthDown to Player and PlayerBody colliders inside its
 * trigger, with a 2-second cooldown between bites. When player is 1 to 4, Players input flags also
 * start swings, and the HUD is updated. A PlayerBody bite sets zom.eat and stores the target;
 * Update clears eat once that object is gone. Values are read from a CSVTable at Start.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class ZombieBite : MonoBehaviour {

	public float swingLength = 1, coolDown = 3, biteStrength = 1;
	public MeleeHUD hud;
	public int player;
	/// <summary>
	/// Blocks trigger bites until BiteDelay clears it 2 seconds later.
	/// </summary>
	private bool cool;
	public bool canSwing = true;
	public ZombieController zom;
	public GameObject sound;

	void Start () {
		ReadCSV ();
	}

	void ReadCSV(){
		CSVTable csv = GetComponent<CSVTable> ();
		if (csv) {
			swingLength = float.Parse(csv.Find_id ("Zombie_Bite_Duration").value, CultureInfo.InvariantCulture);
			coolDown = float.Parse (csv.Find_id ("Zombie_Bite_Cooldown").value, CultureInfo.InvariantCulture);
			biteStrength = float.Parse (csv.Find_id ("Zombie_Bite_Strength").value, CultureInfo.InvariantCulture);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Any other player value skips input and HUD handling.
		if (player == 1 || player == 2 || player == 3 || player == 4) {
			if (player == 1){						
				// Either R1 or R2 starts a swing; canSwing stays false until SwingTime ends.
				if (Players.p1R1 && canSwing || Players.p1R2 && canSwing){		
					StartCoroutine("SwingTime");
					canSwing = false;				
				}			
			}
			if (player == 2){						
				if (Players.p2R1 && canSwing || Players.p2R2 && canSwing){		
					StartCoroutine("SwingTime");
					canSwing = false;				
				}			
			}
			if (player == 3){						
				if (Players.p3R1 && canSwing || Players.p3R2 && canSwing){		
					StartCoroutine("SwingTime");
					canSwing = false;				
				}			
			}
			if (player == 4){						
				if (Players.p4R1 && canSwing || Players.p4R2 && canSwing){		
					StartCoroutine("SwingTime");
					canSwing = false;				
				}			
			}
		HUD ();
		}

		// A destroyed target compares equal to null under Unity's object equality, which ends
		// eating.
		if (started && !target) {
			zom.eat = false;
			started = false;
		}
	}

	void HUD(){
		if (hud != null){
			hud.coolDown = 1;
		}
	}

	void OnTriggerStay(Collider player){
		if (player.CompareTag("Player") && !cool && player.transform.name != "NPC")	{
			player.SendMessage("healthDown", biteStrength);
			StartCoroutine ("BiteDelay");
			cool = true;
			if (zom != null){
				zom.bite = true;
				Instantiate (sound, transform.position, Quaternion.identity);
			}
		}

		// Objects named NPC are bitten only within 1 unit, even while they overlap the trigger.
		if (player.CompareTag("Player") && !cool && player.transform.name == "NPC")	{
			float dist = Vector3.Distance (transform.position, player.transform.position);

			if (dist < 1){
				player.SendMessage("healthDown", biteStrength);
				StartCoroutine ("BiteDelay");
				cool = true;
				if (zom != null){
					zom.bite = true;
					Instantiate (sound, transform.position, Quaternion.identity);
				}
			}
			
		}

		if (player.CompareTag("PlayerBody") && !cool && player.transform.name != "NPC")	{
			player.SendMessage("healthDown", biteStrength);
			StartCoroutine ("BiteDelay");
			cool = true;
			if (zom != null){
				zom.eat = true;
				started = true;
				target = player.gameObject;
				Instantiate (sound, transform.position, Quaternion.identity);
			}
		}
	}

	GameObject target;
	bool started;

	void OnTriggerExit(Collider player){
		if (player.CompareTag("PlayerBody") && !cool && transform.name != "NPC")	{
			zom.eat = false;
		}
	}


	/// <summary>
	/// canSwing returns after swingLength plus coolDown; the defaults give 1 + 3 = 4 seconds.
	/// </summary>
	IEnumerator SwingTime(){
		if (zom != null){
			zom.bite = true;
		}
		yield return new WaitForSeconds(swingLength);
		yield return new WaitForSeconds(coolDown);
		canSwing = true;
	}

	IEnumerator BiteDelay(){
		yield return new WaitForSeconds(2);
		cool = false;
	}
}
