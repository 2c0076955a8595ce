/*
 * Drives a networked zombie's physics movement and its removal. Update picks a new wander heading
 * on a timer. FixedUpdate runs only once the round or practice is on and the body is above 0.2
 * height; it either steers toward followMe or eases toward the wander heading, and pushes the
 * Rigidbody forward in both cases. Child trigger scripts set seesPlayer, followPlayer and the
 * target through setTarget, and the noise coroutines clear them after six seconds. Hits from
 * tagged weapons add to the shared WatcherSystem score and destroy the zombie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class TestZombie : NetworkBehaviour {
	GameObject followMe;
	public bool seesPlayer;
	public float zombieSpeed;
	/// <summary>
	/// Working copy of the current yaw, rebuilt as (0, y, 0) each step so pitch and roll are
	/// dropped before the slerp.
	/// </summary>
	Quaternion smoothRotate;
	private Quaternion newRot;
	public bool followPlayer;
	public bool followNoise;
	public bool followDead;
	public bool speedster;

	Rigidbody rb;

	public float wanderTime;
	private float timer;

	public GameObject body;
	// Use this for initialization
	void Start () {
		smoothRotate = transform.rotation;
		newRot = transform.rotation;
		rb = GetComponent<Rigidbody>();
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, Random.Range (0, 360), transform.eulerAngles.z);
	}

	void Update(){
		timer += Time.deltaTime;

		if (timer >= wanderTime) {
			// The offset is a whole number from -90 to 89 degrees relative to the current yaw.
			// Between picks, the zombie keeps easing toward the same absolute heading.
			newRot.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Random.Range(-90, 90), transform.eulerAngles.z);
			timer = 0;
		}
	}

	void FixedUpdate(){
		// The 0.2 height test holds a zombie still while it is rising out of the ground. When
		// seesPlayer is true but followMe is null, neither branch runs and no force is applied.
		if ((TheHerd.started == true && transform.position.y > 0.2f) || (TheHerd.practice == true && transform.position.y > 0.2f)) {
			if (seesPlayer && followMe) {
				BRAINS ();
			} else if (seesPlayer == false) {
				noBRAINS ();
			} 
		}
	}

	void noBRAINS(){
		smoothRotate.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		// A slerp factor of 0.05 covers 5% of the remaining angle each physics step, so turns ease
		// in rather than snap.
		transform.rotation = Quaternion.Slerp (smoothRotate, newRot, 0.05f);
		rb.AddForce (transform.forward * zombieSpeed);
	}

	void setTarget (GameObject player){
		// Ignored while followPlayer is set, so a sound or a second player cannot replace a player
		// already being chased.
		if (followPlayer == false) {
			followMe = player;
		}
	}
	void BRAINS(){
		smoothRotate.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		Quaternion rotation = Quaternion.LookRotation (followMe.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp (smoothRotate, rotation, 0.05f);
		rb.AddForce (transform.forward * zombieSpeed);
	}
	void startFollow(){
		seesPlayer = true;
	}

	void followSound(){
		if (followPlayer == false) {
			followNoise = true;
			seesPlayer = true;
			StartCoroutine ("StopF", followMe);
		}
	}

	IEnumerator StopF(GameObject audio){
		followMe = audio;
		seesPlayer = true;
		yield return new WaitForSeconds (6f);
		followMe = null;
		seesPlayer = false;

	}
	void stopFollowC(){
		StartCoroutine ("StopF2");
	}
	IEnumerator StopF2(){
		followNoise = true;
		yield return new WaitForSeconds (6f);
		followMe = null;
		seesPlayer = false;
		followNoise = false;

	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Hand") {
			if (speedster) {
				// Speedster zombies are worth 10 and others 1. This hand path leaves zunitGen
				// unchanged, unlike the weapon hits below.
				WatcherSystem.zunits += 10;
			} else {
				WatcherSystem.zunits += 1;
			}
			Destroy (this.gameObject);
		}
	}
	void OnCollisionEnter(Collision hit){
		if (hit.gameObject.CompareTag("Bullet")){
			if (speedster) {
				WatcherSystem.zunits += 10;
			} else {
				WatcherSystem.zunits += 1;
			}
			WatcherSystem.zunitGen = 10;
			Destroy(this.gameObject);
		}
		if (hit.gameObject.CompareTag("Scythe")){
			if (speedster) {
				WatcherSystem.zunits += 10;
			} else {
				WatcherSystem.zunits += 1;
			}
			WatcherSystem.zunitGen = 10;
			Destroy(this.gameObject);
		}
		if (hit.gameObject.CompareTag("Explosion")){
			if (speedster) {
				WatcherSystem.zunits += 10;
			} else {
				WatcherSystem.zunits += 1;
			}
			WatcherSystem.zunitGen = 10;
			Destroy(this.gameObject);
		}
		if (hit.gameObject.CompareTag("Fire")){
			if (speedster) {
				WatcherSystem.zunits += 10;
			} else {
				WatcherSystem.zunits += 1;
			}
			WatcherSystem.zunitGen = 10;
			Destroy(this.gameObject);
		}
	}
	void UNetVersion(){
	}
	public override bool OnSerialize(NetworkWriter writer, bool forceAll){
		bool something = new bool();
		return something;
	}
	public override void OnDeserialize(NetworkReader reader, bool initialState){
		
	}
}
