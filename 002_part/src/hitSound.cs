/*
 * On each collision, spawns the sound prefab at this object and the particle prefab at the first
 * contact point, then sets the CameraShake strength from the attack tag.
 */
using UnityEngine;

public class hitSound : MonoBehaviour
{
	public GameObject sound;
	public GameObject particle;
	private bool placed;
	
	private float shake = 0.05f;
	
	// Use this for initialization
	void Start ()
	{
		// Shake by tag: Low 0.03, High 0.1, Max 0.2, and any other tag 0.05. Duration and amount
		// get the same value.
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
	void Update ()
	{
	}
	
	void OnCollisionEnter(Collision other)
    {
		if (!placed)
		{
			Instantiate (sound, transform.position, Quaternion.identity);
			Instantiate(particle, other.contacts[0].point, Quaternion.identity);
			placed = true;

			CameraShake.shakeDuration = shake;
			CameraShake.shakeAmount = shake;
		}
		placed = false;
    }
}
