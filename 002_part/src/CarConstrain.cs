/*
 * Cancels the body's velocity along its own forward (local z) axis every frame, leaving only local
 * x and y motion.
 */
using UnityEngine;

public class CarConstrain : MonoBehaviour {

	Rigidbody rigid;
	Vector3 localVelocity;

	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody>();
	}

	// Update is called once per frame
	void Update () {
		localVelocity = transform.InverseTransformDirection(rigid.velocity);
		localVelocity.z = 0;
		
		rigid.velocity = transform.TransformDirection(localVelocity);
	}
}
