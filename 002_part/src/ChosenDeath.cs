/*
 * Sets starting health from ChosenOne.choice. When health reaches zero, it disables the collider
 * and physics, hides the live model and the camera HUD, and spawns the matching dead model. The
 * dead flag keeps that swap to a single run.
 */
using UnityEngine;

public class ChosenDeath : MonoBehaviour 
{
	int health;
	BoxCollider col;
	Rigidbody rb;

	public GameObject[] deadModel;

	public GameObject character;
	
	GameObject HUD;
	
	bool dead;

	// Use this for initialization
	void Start () 
	{
		HUD = GameObject.Find( "/Camera1/Cam1HUD");
		col = GetComponent<BoxCollider>();
		rb = GetComponent<Rigidbody>();
		// A choice outside 0–3 leaves health at 0, so the death swap runs on the first Update.
		if (ChosenOne.choice == 0)
		{	
			health = 2;
		}
		else if (ChosenOne.choice == 1)
		{	
			health = 3;
		}
		else if (ChosenOne.choice == 2)
		{	
			health = 2;
		}
		else if (ChosenOne.choice == 3)
		{	
			health = 2;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (health <= 0 && dead == false)
		{
			//Colliders
			col.enabled = false;
			
			//Disable Rigidbody
			rb.isKinematic = true;
			
			//Remove Character Model
			character.SetActive (false);
			
			//Remove HUD
			HUD.SetActive (false);
			
			//Model
			Instantiate (deadModel[ChosenOne.choice], transform.position,  Quaternion.Euler(7.514282f,transform.eulerAngles.y + 0.1f,transform.eulerAngles.z));
			
			dead = true;
		}
	}
	void healthDown()
	{
			health = health - 1;
	}
}
