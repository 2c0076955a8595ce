/*
 * Fires a projectile prefab when the bound player's gamepad bumper or trigger, or keyboard action
 * button, is pressed while the round has started or practice is on. Each shot locks firing for
 * coolDown seconds. The Cool coroutine drives the linked BowHUD bar: it zeroes the bar, HUD grows
 * it every frame while fill is set, and the bar snaps to 1 once the cooldown ends. Camp sets
 * player from the object name.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using InControl;

public class Bow : NetworkBehaviour {
	
	public bool canShoot = true;
	public BowHUD hud;
	public GameObject bullet;
	int shots;
	public float coolDown;
	public int player = 1;
	bool fill;
	public bool online;

	void Start () {
	
	}
	
	void Update () {
		if(TheHerd.started||TheHerd.practice){
		if(player==1){
				// Player n reads InControl device n-1, and the count check skips a player whose
				// controller is absent.
				InputDevice device = InputManager.Devices.Count > 0 ? InputManager.Devices[0] : null;
				if (device != null) {
					if (canShoot && (device.RightBumper.WasPressed||device.RightTrigger.WasPressed)) {
						Fire();
						StartCoroutine("Cool");
						canShoot = false;
					}
				}
			}
			if(player==2){
				InputDevice device = InputManager.Devices.Count > 1 ? InputManager.Devices[1] : null;
				if (device != null) {
					if (canShoot && (device.RightBumper.WasPressed||device.RightTrigger.WasPressed)) {
						Fire();
						StartCoroutine("Cool");
						canShoot = false;
					}
				}
			}
			if(player==3){
				InputDevice device = InputManager.Devices.Count > 2 ? InputManager.Devices[2] : null;
				if (device != null) {
					if (canShoot && (device.RightBumper.WasPressed||device.RightTrigger.WasPressed)) {
						Fire();
						StartCoroutine("Cool");
						canShoot = false;
					}
				}
			}
			if(player==4){
				InputDevice device = InputManager.Devices.Count > 3 ? InputManager.Devices[3] : null;
				if (device != null) {
					if (canShoot && (device.RightBumper.WasPressed||device.RightTrigger.WasPressed)) {
						Fire();
						StartCoroutine("Cool");
						canShoot = false;
					}
				}
			}		
			if (Input.GetButtonDown("P" + player.ToString() + "_Action")){
				if(canShoot){
					Fire ();	
					StartCoroutine ("Cool");
					canShoot = false;
				}
			}
			HUD ();
		}
	}

	void HUD (){
		if (fill) {
			// At 1.25 per second the bar fills from 0 to 1 in 0.8 seconds, whatever coolDown is.
			hud.coolDown += 1.25f * Time.deltaTime;
		} else {
			hud.coolDown = 1;	
		}

	}

	void Fire () {
		// Offline shots are local instances; online shots go through Network.Instantiate in group
		// 0.
		if (!online) {
						Instantiate (bullet, transform.position, transform.rotation);
		} else {
			Network.Instantiate(bullet, transform.position, transform.rotation, 0);
		}
	}
	IEnumerator Cool () {		
		fill = true;
		hud.coolDown = 0;
		yield return new WaitForSeconds(coolDown);
		canShoot = true;
		fill = false;
	}
	private void UNetVersion()
	{

	}
	public override bool OnSerialize (NetworkWriter writer, bool forceAll)
	{
		return false;
	}
	public override void OnDeserialize (NetworkReader reader, bool initialState)
	{
	}
}
