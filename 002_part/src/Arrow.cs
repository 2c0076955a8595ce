/*
 * Pushes a projectile along its local up axis with force each physics step; on a collision it
 * spawns a sound and an impact effect at the contact point, sets the shared camera shake, then
 * destroys itself.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	
	float shake = 0.05f;
	Rigidbody rb;
	[DontSaveMember]
	public GameObject sound;
	[DontSaveMember]
	public GameObject particle;
	public float bulletSpeed=10;

	void Start () {
		rb = GetComponent<Rigidbody>();
		// The tag picks the shake strength, used for both duration and amount: 0.03, 0.05, 0.1 or
		// 0.2, and any other tag keeps the 0.05 default.
		if(gameObject.tag == "Attack_Low"){
			shake = 0.03f;	
		}
		if(gameObject.tag == "Attack_Medium"){
			shake = 0.05f;	
		}
		if(gameObject.tag == "Attack_High"){
			shake = 0.1f;	
		}
		if(gameObject.tag == "Attack_Max"){
			shake = 0.2f;	
		}
	}

	void FixedUpdate (){
		rb.AddForce (transform.up * bulletSpeed);
		Destroy (gameObject, 2f);
	}
	
	void OnCollisionEnter (Collision other){
		Instantiate (sound, transform.position, Quaternion.identity);
		Instantiate (particle, other.contacts[0].point, Quaternion.identity);
		CameraShake.shakeDuration = shake;
		CameraShake.shakeAmount = shake;
		Destroy (gameObject);	
	}
}
