/*
 * Launches the rock at start with one upward and one backward force. On its first collision it
 * spawns the explosion prefab there and destroys itself.
 */
using UnityEngine;

public class Rock : MonoBehaviour {    
    Rigidbody rb;
    public GameObject explosion;
    public float upSpeed = 10;
    public float forwardSpeed = 5;

	void Start ()
    {
        rb = GetComponent<Rigidbody>();
        rb.AddForce(transform.up * upSpeed);
        rb.AddForce(transform.forward * -forwardSpeed);
    }
	
	void Update ()
    {

	}
    void OnCollisionEnter()
    {
        Instantiate(explosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
