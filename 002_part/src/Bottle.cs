/*
 * Thrown bottle: Start pushes it up and backward along its facing and adds a random spin. Any
 * collision spawns the explosion prefab at its pose and destroys the bottle.
 */
using UnityEngine;

public class Bottle : MonoBehaviour {

	Rigidbody rb;
	public float upSpeed = 20f;
	public float forwardSpeed = 10f;
	[DontSaveMember]
	public GameObject explosion;
	
	void Start () {
		rb = GetComponent <Rigidbody> ();

		rb.AddForce (transform.up * upSpeed);
		rb.AddForce (transform.forward * -forwardSpeed);
		rb.AddTorque (Vector3.up * Random.Range (-20, 20));
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter (){
		Instantiate (explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}

}
