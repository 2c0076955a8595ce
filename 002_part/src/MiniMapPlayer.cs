/*
 * Places a minimap icon at the tracked player's position and turns it with the player's heading.
 * The icon is hidden while no player is assigned.
 */
using UnityEngine;

public class MiniMapPlayer : MonoBehaviour {

	public Transform player;
	Vector3 mapPosition;
	SpriteRenderer sprite;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null) {
			sprite.enabled = false;
		} else {
			sprite.enabled = true;
			
			Map();
			
			transform.localPosition = mapPosition;
			// The negated world yaw becomes the icon's z roll, so the icon turns with the player.
			transform.eulerAngles = new Vector3(-315, 0, -player.transform.eulerAngles.y);
		}
	}
	
	void Map() {
		// World x from -103 to 398 maps to -0.672 to 0.672, so x = 147.5 lands at 0. World z from
		// -296.5 to 88.5 maps to -0.5 to 0.5.
		mapPosition.x = player.localPosition.x.Remap(-103, 398, -0.672f, 0.672f);
		mapPosition.y = player.localPosition.z.Remap(-296.5f, 88.5f, -0.5f, 0.5f);
		mapPosition.z = 0;
	}
}
