/*
 * Plays one player's legacy Animation clips: idle and walk are on layer 0, and attack is on layer
 * 1, mixed only into the spine so the upper body can attack while the legs walk. Update records
 * any action-button press, and FixedUpdate, which may run zero or several times a frame, uses it
 * once. FixedUpdate plays the clip for animState, then picks the next state from the movement
 * axes, or from the Zombie's walk flag when isZombie is set.
 */
using UnityEngine;

public class CampAnim : MonoBehaviour {

	public int player;
	public float speed;
	public Bow bow;
	public int animState;
	AudioSource aud;
	public Zombie zom;
	public bool zombie;
	public bool isZombie;
	bool actionPressed;
		void Start () {
		aud=GetComponent<AudioSource>();
			GetComponent<Animation> ()["idle"].layer = 0;
			GetComponent<Animation> ()["walk"].layer = 0;
			GetComponent<Animation> ()["attack"].layer = 1;
			Transform spine = transform.Find ("Root9/Spine");
			GetComponent<Animation> ()["attack"].AddMixingTransform(spine);
	}
	void Update () {
		if (Input.GetButtonDown("P" + player + "_Action")||Input.GetButtonDown("P" + player + "_X")||Input.GetButtonDown("P" + player + "_Square")||Input.GetButtonDown("P" + player + "_Circle")){
			actionPressed = true;
		}
	}
	void FixedUpdate () {
		// Copy and clear the recorded press so that one press leads to at most one attack check.
		bool pressed = actionPressed;
		actionPressed = false;
		if((player==1&&!PlayerManager.p1SettingsBox)||(player==2&&!PlayerManager.p2SettingsBox)||(player==3&&!PlayerManager.p3SettingsBox)||(player==4&&!PlayerManager.p4SettingsBox)){
		if(transform.parent.name == "Player1"){
			player = 1;	
		}
		if(transform.parent.name == "Player2"){
			player = 2;	
		}
		if(transform.parent.name == "Player3"){
			player = 3;	
		}
		if(transform.parent.name == "Player4"){
			player = 4;	
		}
		// Clips are applied before animState is recomputed below, so the clip that plays lags the
		// input by one physics step.
		if(animState==0){
			GetComponent<Animation> ()["idle"].speed = 1;
			GetComponent<Animation> ().CrossFade ("idle");
		}
		if(animState==1){
			if(zombie){
				// The movement speed sets the playback rate of the zombie or walk clip.
				GetComponent<Animation> ()["zombie"].speed = speed;
				GetComponent<Animation> ().CrossFade ("zombie");
			}else{
				GetComponent<Animation> ()["walk"].speed = speed;
				GetComponent<Animation> ().CrossFade ("walk");
			}
		}
		if(animState==2){
			GetComponent<Animation> ().Play ("attack");
		}
		if(!isZombie){
			if(Input.GetAxis("P" + player + "_Vertical")!=0 || Input.GetAxis("P" + player + "_Horizontal")!=0){
				animState=1;
					if(!aud.isPlaying){
					}
				}else{
					if(aud.isPlaying){
				aud.Stop();
				}
				animState=0;
			}
		}else{
			if(zom.walk||Input.GetAxis("P" + player + "_Vertical")!=0 || Input.GetAxis("P" + player + "_Horizontal")!=0){

				animState=1;
					if(!aud.isPlaying){
					}
			}else{
				if(aud.isPlaying){
					aud.Stop();
				}
				animState=0;
			}
		}
		
		if (pressed){
			// An attack press overrides the movement state only while the bow can shoot.
			if(bow.canShoot){
				animState=2;
			}
		}
		}else{
			// While this player's settings box is open, audio stops and idle plays at normal
			// speed.
			if(aud.isPlaying){
				aud.Stop();
			}
			GetComponent<Animation> ()["idle"].speed = 1;
			GetComponent<Animation> ().CrossFade ("idle");
		}
	}
}
