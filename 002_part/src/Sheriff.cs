/*
 * Drives one player's character. Start derives the player number 1–4 from the object's name and
 * passes it to the weapon, melee, animation and HUD scripts. FixedUpdate moves the player unless
 * that player's settings box is open. Update handles the opt-out button and, for non-zombies,
 * colours the aim renderer by whatever a ray cast toward the local back direction hits.
 */
using UnityEngine;
using System.Collections;

public class Sheriff : MonoBehaviour
{
	public Players PlayerFunctions;
	
	public float speed;

	public int player;

	public float rotateSpeed;

	public Death deathScript;
	public Gun weaponScript;
	public SheriffAnim animScript;
	public PlayerHUD hudScript;

	public Material luz;
	public Material red;
	public Material green;

	public Renderer aim;

	public bool zombie;

	// Use this for initialization
	void Start () 
	{
		// A name other than Player1 to Player4 keeps the player value set in the inspector.
		if (gameObject.name == "Player1")
		{
			player = 1;
		}
		if (gameObject.name == "Player2")
		{
			player = 2;
		}
		if (gameObject.name == "Player3")
		{
			player = 3;
		}
		if (gameObject.name == "Player4")
		{
			player = 4;
		}
		if (weaponScript != null)
		{
			weaponScript.player = player;
			weaponScript.GetComponent<Melee>().player = player;
		}
		if (animScript != null)
		{
			animScript.player = player;
		}
		if (hudScript != null)
		{
			hudScript.player = player;
		}
	}
	
	void FixedUpdate () 
	{
		if ((player == 1 && PlayerManager.p1SettingsBox == false) ||
		    (player == 2 && PlayerManager.p2SettingsBox == false) ||
		    (player == 3 && PlayerManager.p3SettingsBox == false) ||
		    (player == 4 && PlayerManager.p4SettingsBox == false))
		{
			if(PlayerFunctions != null)
			{
				PlayerFunctions.Move (player, speed, rotateSpeed);
			}
		}
	}
	/// <summary>
	/// Started by name from Update. Health is zeroed at once, while this waits two seconds before
	/// freeing the player's slot by zeroing the matching PlayerManager entry.
	/// </summary>
	IEnumerator OptOut ()
	{
		yield return new WaitForSeconds (2);
		if (player == 1)
		{
			PlayerManager.playerOne = 0;
		}
		if (player == 2)
		{
			PlayerManager.playerTwo = 0;
		}
		if (player == 3)
		{
			PlayerManager.playerThree = 0;
		}
		if (player == 4)
		{
			PlayerManager.playerFour = 0;
		}
	}
	void Update()
	{
		if (Input.GetButtonDown("P" + player + "_Triangle"))
		{
            StartCoroutine("OptOut");
			deathScript.health = 0;
			deathScript.optOut = true;
		}
		if (zombie == false)
		{
			RaycastHit hit;
			Vector3 vec = transform.TransformDirection(-Vector3.forward);
			if (Physics.Raycast(transform.position, vec, out hit))
			{
				if (hit.transform.tag == "Zombie")
				{
					aim.material = red;
				}
				else
				{
					aim.material = luz;
				}
				// This check runs after the Zombie/else pair, so a hit on a Player ends on green.
				// A ray that hits nothing leaves the previous material in place.
				if (hit.transform.tag == "Player")
				{
					aim.material = green;
				}	
			}
		}
	}
}
