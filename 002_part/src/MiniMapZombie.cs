/*
 * Tracks a zombie on the minimap with the same world-to-map scaling as MiniMapPlayer. The icon
 * destroys itself once its zombie is gone.
 */
using UnityEngine;

public class MiniMapZombie : MonoBehaviour {

	public Transform zombie;
	Vector3 mapPosition;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Unity's null check is also true for destroyed objects, so the icon goes away with its
		// zombie.
		if(zombie == null) {
			Destroy(this.gameObject);
		} else {
			Map();
			
			transform.localPosition = mapPosition;
			transform.eulerAngles = new Vector3(-315, 0, 0);
		}
	}
	
	void Map() {
		mapPosition.x = zombie.localPosition.x.Remap(-103, 398, -0.672f, 0.672f);
		mapPosition.y = zombie.localPosition.z.Remap(-296.5f, 88.5f, -0.5f, 0.5f);
		mapPosition.z = 0;
	}
}
