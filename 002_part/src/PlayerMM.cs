/*
 * At Start, spawns a minimap icon under the object named "Map" and points it at this transform.
 * Nothing is spawned if no such object exists.
 */
using UnityEngine;

public class PlayerMM : MonoBehaviour {

	public GameObject minimap;
	GameObject map;

	// Use this for initialization
	void Start () {
		map = GameObject.Find("Map");
		
		if(map != null) {	
			GameObject parent = Instantiate(minimap, transform.position, transform.rotation);
			parent.GetComponent<MiniMapPlayer>().player = transform;
			parent.transform.SetParent(map.transform);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
