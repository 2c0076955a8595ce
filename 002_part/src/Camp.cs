/*
 * Controls one player: on start it takes the number 1–4 from the object name and passes it to the
 * bow, animation and HUD components. Each physics step, movement goes to Players.Move unless that
 * player's settings box is open. Each frame, the gamepad's Action3 or the keyboard Triangle button
 * makes the player leave by zeroing Death's health and setting optOut. For non-zombies, a ray
 * along the local -Z axis colours the aim marker by what it hits.
 */
using UnityEngine;
using InControl;

public class Camp : MonoBehaviour {

	public float speed;
	public int player;
	public float rotateSpeed;
	public Death deathScript;
	public Bow weaponScript;
	public CampAnim animScript;
	public Players PlayerFunctions;
	public PlayerHUD hudScript;

	public Material luz;	
	public Material red;
	public Material green;
	public Renderer aim;	
	public bool zombie;

	/// <summary>
	/// Any other name leaves player at its Inspector value, and the linked components then get that
	/// value.
	/// </summary>
	void Start () {
		if(this.gameObject.name == "Player1"){
			player = 1;	
		}
		if(this.gameObject.name == "Player2"){
			player = 2;	
		}
		if(this.gameObject.name == "Player3"){
			player = 3;	
		}
		if(this.gameObject.name == "Player4"){
			player = 4;	
		}
		if(weaponScript!=null){
		weaponScript.player = player;
		}
		if(animScript!=null){
		animScript.player = player;
		}
		if(hudScript!=null){
		hudScript.player = player;
		}



	}
	void FixedUpdate (){
		// Only the settings flag that belongs to this player's number is checked; a player number
		// outside 1–4 never moves.
		if((player==1&&!PlayerManager.p1SettingsBox)||(player==2&&!PlayerManager.p2SettingsBox)||(player==3&&!PlayerManager.p3SettingsBox)||(player==4&&!PlayerManager.p4SettingsBox)){
		if(PlayerFunctions!=null){
			PlayerFunctions.Move(player, speed, rotateSpeed);
			}
		}
	}

	void Update () {
		if(player==1){
			InputDevice device = InputManager.Devices.Count > 0 ? InputManager.Devices[0] : null;
			if (device != null) {
				if (device.Action3.WasPressed) {
					deathScript.health=0;
					deathScript.optOut = true;
				}
			}
		}
		if(player==2){
			InputDevice device = InputManager.Devices.Count > 1 ? InputManager.Devices[1] : null;
			if (device != null) {
				if (device.Action3.WasPressed) {
					deathScript.health=0;
					deathScript.optOut= true;
				}
			}
		}
		if(player==3){
			InputDevice device = InputManager.Devices.Count > 2 ? InputManager.Devices[2] : null;
			if (device != null) {
				if (device.Action3.WasPressed) {
					deathScript.health=0;
					deathScript.optOut = true;
				}
			}
		}
		if(player==4){
			InputDevice device = InputManager.Devices.Count > 3 ? InputManager.Devices[3] : null;
			if (device != null) {
				if (device.Action3.WasPressed) {
					deathScript.health=0;
					deathScript.optOut = true;
				}
			}
		}		
			if (Input.GetButtonDown("P" + player + "_Triangle")){
				deathScript.health=0;
				deathScript.optOut= true;
			}if(!zombie){
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection (-Vector3.forward);
		// Red for a Zombie hit, green for a Player hit, and luz for anything else; when the ray
		// hits nothing, the marker keeps its last material.
		if (Physics.Raycast(transform.position, fwd, out hit)) {
			if(hit.transform.tag == "Zombie"){
				aim.material = red;
			}else{
			aim.material = luz;
			}
			if(hit.transform.tag == "Player"){
				aim.material = green;
				}
		}
		}
	}
}
