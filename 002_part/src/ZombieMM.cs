/*
 * At Start, spawns a zombie minimap icon under the object named "MiniZombie" and links the icon to
 * this transform. The icon then follows the zombie and removes itself when the zombie is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class ZombieMM : NetworkBehaviour {

	public GameObject minimap;
	GameObject map;

	// Use this for initialization
	void Start () {
		map = GameObject.Find("MiniZombie");
		
		if(map != null) {			
			GameObject parent = Instantiate(minimap, transform.position, transform.rotation);
			parent.GetComponent<MiniMapZombie>().zombie = transform;
			parent.transform.SetParent(map.transform);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
