/*
 * Replaces its own object with an instance of the fire prefab at the same position and rotation.
 */
using UnityEngine;

public class SetCamp : MonoBehaviour {
	
	public GameObject fire;
	
	void Start () {
		
	Instantiate(fire, transform.position,transform.rotation);
	Destroy(gameObject);
	
	}
}
