/*
 * Moves one zombie with physics forces. Each wanderTime seconds it picks a random heading and
 * pushes forward. When seesPlayer and followMe are both set, it steers toward followMe instead.
 * When player is set, it faces away from followMe and pushes backward, which moves it toward
 * followMe. Tuning is read from a CSVTable at Start. Health drops through healthDown and through
 * collisions with objects tagged Attack_*; a non-player at zero health is swapped for deadBody.
 * Follow state is changed through private methods that this class never calls itself, and the
 * static reset flag clears zombies.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class Zombie : MonoBehaviour {

	/// <summary>
	/// zombieTurn is the Slerp fraction applied each physics step: 0.05 covers 5% of the remaining
	/// angle per step, so turns ease out.
	/// </summary>
	public float zombieTurn = .05f,zombieSpeed;
	private GameObject followMe;
	public bool seesPlayer;
	/// <summary>
	/// smoothRotate holds the current yaw with pitch and roll zeroed; newRot is the wander target
	/// heading.
	/// </summary>
	private Quaternion smoothRotate, newRot;
	private Rigidbody rb;
	public float wanderTime;
	private float timer;
	public GameObject body;
	/// <summary>
	/// Static, so it is shared by every Zombie; once true, each instance destroys itself on its
	/// next Update.
	/// </summary>
	public static bool reset;
	/// <summary>
	/// Keeps WatcherSystem.zunits from being counted twice for one zombie, whether it is removed by
	/// reset or by a Hand trigger.
	/// </summary>
	private bool returned;
	public GameObject deadBody, blood, recycle, spotted;
	public float health = 1f;
	public bool player;
	public bool walk, bite, hit, eat;
	public GameObject hitSound, deadSound;
	/// <summary>
	/// Gates the spotted effect so it spawns once per chase.
	/// </summary>
	private bool spot;

	// Melee Attack Variables //
	private float attackLow = .5f, attackMid = .75f, attackHigh = 1f, attackMax = 2f;



	void Start(){
		smoothRotate = transform.rotation;
		newRot = transform.rotation;
		rb = GetComponent<Rigidbody>();
		// The integer overload of Random.Range excludes its maximum, so the starting yaw is 0 to
		// 359 degrees.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0, 360), transform.eulerAngles.z);
		// Must come after rb is fetched, because ReadCSV writes rb.mass and rb.drag.
		ReadCSV ();
	}

	/// <summary>
	/// Parses with the invariant culture so "0.75" reads the same on any system locale. Player
	/// instances take only the attack values; their health, speed, turn, mass and drag keep their
	/// Inspector values.
	/// </summary>
	void ReadCSV(){
		CSVTable csv = GetComponent<CSVTable> ();
		if (csv) {
			attackLow = float.Parse(csv.Find_id ("Attack_Low").value, CultureInfo.InvariantCulture);
			attackMid = float.Parse (csv.Find_id ("Attack_Medium").value, CultureInfo.InvariantCulture);
			attackHigh = float.Parse (csv.Find_id ("Attack_High").value, CultureInfo.InvariantCulture);
			attackMax = float.Parse (csv.Find_id ("Attack_Max").value, CultureInfo.InvariantCulture);

			if (!player) {
				health = float.Parse (csv.Find_id ("Zombie_Health").value, CultureInfo.InvariantCulture);
				zombieSpeed = float.Parse (csv.Find_id ("Zombie_Speed").value, CultureInfo.InvariantCulture);
				zombieTurn = float.Parse (csv.Find_id ("Zombie_Turn").value, CultureInfo.InvariantCulture);
				rb.mass = float.Parse (csv.Find_id ("Zombie_Weight").value, CultureInfo.InvariantCulture);
				rb.drag = float.Parse (csv.Find_id ("Zombie_Drag").value, CultureInfo.InvariantCulture);
			}
		}
		
	}

	void Update (){
		// Forcing health to zero lets the death check later in this same Update remove non-player
		// zombies.
		if (Monolith.endgame) {
			health = 0;
		}
		if (reset){
			if(!returned){
				WatcherSystem.zunits += 1;
				returned = true;	
			}
			Destroy(this.gameObject);
			reset = true;
		}


		timer += Time.deltaTime;

		// With wanderTime 3, every 3 seconds the target yaw becomes the current yaw plus -90 to 89
		// degrees.
		if (timer >= wanderTime){
			newRot.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Random.Range(-90, 90), transform.eulerAngles.z);
			timer = 0;
		}

		if (health <= 0 && !player){
			// The herd count is decremented only while HerdSystem.time is under 20 and the map
			// index is below 10.
			if (HerdSystem.time < 20 && MapManager.currentMap < 10){
				HerdSystem.zomAmount--;
			}
			Ragdoll();
		}
	}

	void FixedUpdate(){

		if (player){
			if (rb.velocity != Vector3.zero || eat){
				walk = true;
			}
			else {
				walk = false;
			}
		}

		// walk is true while the zombie moves or eats.
		if (rb.velocity != Vector3.zero || eat) {
			walk = true;
		} else {
			walk = false;
		}
			

		if (eat) {
			// Eating pins the zombie in place on every physics step.
			rb.velocity = Vector3.zero;
		}

		// A chase needs both the flag and a target; with seesPlayer true but followMe null,
		// neither branch runs and no force is added.
		if (seesPlayer && followMe) {
			BRAINS ();		
		} else if (!seesPlayer && !player){

			noBRAINS ();

		}

	}

	void noBRAINS(){
		smoothRotate.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);

		// Wandering turns toward newRot and pushes at 75% of zombieSpeed.
		transform.rotation = Quaternion.Slerp(smoothRotate, newRot, zombieTurn);
		
		rb.AddForce(transform.forward * zombieSpeed * .75f);
	}

	void BRAINS(){

		if (seesPlayer) {

			
			smoothRotate.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
			
			var lookRot = Quaternion.LookRotation (followMe.transform.position - transform.position);
			
			if (player){
				// The reversed vector makes a player unit face away from followMe, so the -forward
				// force below drives it toward followMe.
				lookRot = Quaternion.LookRotation(transform.position - followMe.transform.position);
				transform.rotation = Quaternion.Slerp(smoothRotate, lookRot, zombieTurn);
			} else {
				transform.rotation = Quaternion.Slerp(smoothRotate, lookRot, zombieTurn);
			}



			if (!eat){
				if (player){
					rb.AddForce (-transform.forward * zombieSpeed);
				} else {
					rb.AddForce (transform.forward * zombieSpeed);
				}
			}

			if (!spot){
				GameObject FX = Instantiate (spotted, transform.position, Quaternion.identity)as GameObject;
				// The effect is placed at world height 2.5, above the zombie's position.
				FX.transform.position = new Vector3(transform.position.x,  2.5f, transform.position.z); 
				spot = true;
			}

		} else {
			rb.velocity = new Vector3 (0, 0, 0); 

			spot = false;
		}

	}

	IEnumerator SpottedCool(){
		yield return new WaitForSeconds (5);
		spot = false;
	}

	void startFollow(){
		seesPlayer = true;
	}

	void followSound(){
		seesPlayer = true;
		// StopF reassigns followMe, holds the chase for 6 seconds, then clears it. Overlapping
		// calls each clear when their own timer ends.
		StartCoroutine("StopF", followMe);
	}


	IEnumerator StopF(GameObject audio){
		followMe = audio;
		seesPlayer = true;
		yield return new WaitForSeconds(6);
		followMe = null;
		seesPlayer = false;
	}


	void stopFollow(){
		seesPlayer = false;
	}

	void stopFollowC(){
		// The chase stops after a 6-second delay.
		StartCoroutine("StopF2");
	}

	IEnumerator StopF2(){
		yield return new WaitForSeconds(6);
		followMe = null;
		seesPlayer = false;
	}


	void Ragdoll(){
		// Destroy takes effect at the end of the frame, so the lines after it can still read
		// transform. The corpse keeps the zombie's name.
		Destroy (this.gameObject);
		if (deadSound != null) {
			Instantiate(deadSound, transform.position, Quaternion.identity);
		}
		GameObject go = Instantiate (deadBody, transform.position, transform.rotation)as GameObject;
		go.transform.name = transform.name;
	}

	/// <summary>
	/// ZombieBite sends this by name. Blood effects last 100 seconds.
	/// </summary>
	void healthDown(float strength){
		if (this.hitSound != null) {
			Instantiate(this.hitSound, transform.position, Quaternion.identity);
		}

		GameObject FX = Instantiate (blood, transform.position, transform.rotation)as GameObject;
		Destroy (FX, 100);

		health -= strength;
	}


	void setTarget(GameObject player){
		followMe = player;
	}

	void OnTriggerEnter (Collider other){
		// Being touched by a Hand recycles the zombie: it is counted back once, and the recycle
		// effect is shown for 5 seconds.
		if (other.gameObject.tag == "Hand"){

			if(!returned){
				WatcherSystem.zunits += 1;
				returned = true;	
			}
			GameObject FX = Instantiate (recycle, transform.position, transform.rotation)as GameObject;
			Destroy (FX, 5);
			Destroy (this.gameObject);
		}
	}

	void OnCollisionStay(Collision hit) {
		if (!player && hit.gameObject.CompareTag("Tree")) {
			// While touching a tree, a sideways push slides the zombie around it.
			rb.AddForce(transform.right * 50);
		}
	}

	void OnCollisionEnter(Collision hit){ 
		if (!player) {
			
			// Tags are checked from strongest to weakest, and only the first match applies. With
			// the default health of 1, an Attack_Medium hit leaves 0.25, and a second hit kills.
			if (hit.gameObject.CompareTag ("Attack_Max")) {			
				if (this.hitSound != null) {
					Instantiate(this.hitSound, transform.position, Quaternion.identity);
				}

				GameObject FX = Instantiate (blood, transform.position, transform.rotation)as GameObject;
				Destroy (FX, 100);

				health -= attackMax;
				
			}
			
			else if (hit.gameObject.CompareTag ("Attack_High")) {
				if (this.hitSound != null) {
					Instantiate(this.hitSound, transform.position, Quaternion.identity);
				}

				GameObject FX = Instantiate (blood, transform.position, transform.rotation)as GameObject;
				Destroy (FX, 100);

				health -= attackHigh;

			}
			
			else if (hit.gameObject.CompareTag ("Attack_Medium")) {	
				if (this.hitSound != null) {
					Instantiate(this.hitSound, transform.position, Quaternion.identity);
				}

				GameObject FX = Instantiate (blood, transform.position, transform.rotation)as GameObject;
				Destroy (FX, 100);

				health -= attackMid;
				
			}
			
			else if (hit.gameObject.CompareTag ("Attack_Low")) {						
				if (this.hitSound != null) {
					Instantiate(this.hitSound, transform.position, Quaternion.identity);
				}

				GameObject FX = Instantiate (blood, transform.position, transform.rotation)as GameObject;
				Destroy (FX, 100);

				health -= attackLow;	
			}
		}
	}

}
