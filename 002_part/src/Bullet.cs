/*
 * Moves a projectile by pushing it along its local up axis on every physics step. On its first
 * collision it spawns a sound and an impact effect, counts a hit when the other object is tagged
 * Zombie, sets the shared camera shake from its own tag, and then destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
	Rigidbody rb;
	
	[DontSaveMember]
	public GameObject sound;
	
	[DontSaveMember]
	public GameObject particle;
	
	public float bulletSpeed = 10;
	
	float shake = 0.05f;

	// Use this for initialization
	void Start() 
	{
		rb = GetComponent<Rigidbody>();	
		// Tags not listed here keep the default of 0.05, the same value as Attack_Medium.
		if (gameObject.tag == "Attack_Low")
		{
			shake = 0.03f;
		}
		if (gameObject.tag == "Attack_Medium")
		{
			shake = 0.05f;
		}
		if (gameObject.tag == "Attack_High")
		{
			shake = 0.1f;
		}
		if (gameObject.tag == "Attack_Max")
		{
			shake = 0.2f;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		rb.AddForce(transform.up * bulletSpeed);
	}
	void OnCollisionEnter(Collision other) 
	{
		//GUNSHOT SOUND
		Instantiate (sound, transform.position, Quaternion.identity);
		
		//IMPACT PARTICLE
		Instantiate (particle, other.contacts[0].point, Quaternion.identity);
		
		if (other.gameObject.tag == "Zombie")
		{
		TrackTotal.landed++;
		}
		
		//SCREEN SHAKE
		CameraShake.shakeDuration = shake;
		CameraShake.shakeAmount = shake;
		
		
		Destroy(gameObject);
		
	}  

}
