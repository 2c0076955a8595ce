/*
 * Moves this object in local space at speed units per second, along +X when sideways is set and
 * along -Z otherwise. When circles is set, it instead spins the object 5 degrees per frame about
 * Y. With norotate, the rotation captured in Start is restored every frame before moving.
 */
using UnityEngine;

public class AutoPilot : MonoBehaviour {

    public float speed = 1;
    public bool sideways;
    public bool circles;
    public bool norotate;
    private Quaternion startrot;

	// Use this for initialization
	void Start () {
		if(norotate) {
            startrot = transform.rotation;
        }
	}
	
	// Update is called once per frame
	void Update () {

		if(norotate) {
            transform.rotation = startrot;
        }

		if(!circles) {
            if(sideways) {
	        	transform.localPosition = new Vector3(transform.localPosition.x + (speed)*Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
	        }
	        else {
	        	transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - (speed)*Time.deltaTime);
	        }
        }
        else {
        	transform.Rotate(0, 5, 0);
        }
	}
}
