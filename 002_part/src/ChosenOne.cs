/*
 * Sets up the local player's character once the game starts. On the first Update after
 * TheHerd.started is true, it fetches the HUD, collider and rigidbody, applies movement and
 * physics values for the static choice, spawns that choice's model and HUD panel, and resizes the
 * collider. On every physics step it passes speed and rotateSpeed to PlayerFunctions.Move for
 * player 1. When online is set, Start also places a lobby marker at a random spot under the Lobby
 * object.
 */
using UnityEngine;

public class ChosenOne : MonoBehaviour
{
	public bool online;
	
	public static int choice = 0;

	public Players PlayerFunctions;
	
	float speed;
	
	float rotateSpeed;
	
	Transform HUD;
	GameObject HUDFinder;

	
	BoxCollider col;
	Rigidbody rb;
	
	Vector3 size;	
	
	float position;

	/// <summary>
	/// Nothing in this class changes this value, so Move is always called for player one.
	/// </summary>
	int player = 1;
		
	public Transform characterModel;
	public GameObject[] character;
	
	public RectTransform[] characterHUD;
		
	public PhysicMaterial slip;

	public GameObject mark;
	
	private GameObject lobby;
	private bool chosen;
	
	// Use this for initialization
	void Start() 
	{
		if (online == true)
		{
			//LOBBIES
			lobby = GameObject.Find ("Lobby");
			
			//Loby Player Mark
			GameObject LobbyMark = Instantiate (mark, transform.position, transform.rotation) as GameObject;
			LobbyMark.transform.SetParent(lobby.transform);
			// Random.Range with int arguments excludes its maximum, so x falls in 100–1179 and y
			// in 100–477.
			LobbyMark.transform.position = new Vector3(Random.Range(100,1180),Random.Range(100,478),0);
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (TheHerd.started == true)
		{
			// The chosen flag limits setup to one frame; without it a new model and HUD would be
			// instantiated on every frame.
			if (chosen == false) 
			{
				//Get the HUD, collider and rigidbody
				HUDFinder = GameObject.Find ("Camera1/Cam1HUD");
				HUD = HUDFinder.transform;
				col = GetComponent<BoxCollider>();
				rb = GetComponent<Rigidbody>();
			
				//MECHANIC
				if (choice == 0)
				{
					//Tank
					col.material = null;
					speed = 300;
					rotateSpeed = 6;
					size = new Vector3 (1,2,1);
					rb.mass = 1;
					rb.drag = 1;
					rb.angularDrag = 10;
					transform.localPosition = new Vector3(transform.localPosition.x, 1, transform.localPosition.z);
					
					//Instantiate Model
					GameObject currentCharacter = Instantiate (character[0], transform.position, transform.rotation) as GameObject;
					currentCharacter.transform.SetParent(characterModel);
					
					//HUD
					RectTransform currentHUD = Instantiate (characterHUD[0], transform.position, transform.rotation) as RectTransform;
					currentHUD.transform.SetParent(HUD);
					currentHUD.transform.localPosition = new Vector3(-335,-205,0);
					currentHUD.transform.eulerAngles = new Vector3(-315,0,0);
					currentHUD.transform.localScale = new Vector3(2,0.2f,2);
				}
				else if (choice == 1)
				{
					//Speedy
					col.material = null;
					speed = 280;
					rotateSpeed = 4;
					size = new Vector3 (1.5f,2.5f,1);
					rb.mass = 1;
					rb.drag = 1;
					rb.angularDrag = 10;
					transform.localPosition = new Vector3(transform.localPosition.x, 1, transform.localPosition.z);
					
					//Instantiate Model
					GameObject currentCharacter = Instantiate (character[1], transform.position, transform.rotation) as GameObject;
					currentCharacter.transform.SetParent(characterModel);
					
					//HUD
					RectTransform currentHUD = Instantiate (characterHUD[1], transform.position, transform.rotation) as RectTransform;
					currentHUD.transform.SetParent(HUD);
					currentHUD.transform.localPosition = new Vector3(-335,-205,0);
					currentHUD.transform.eulerAngles = new Vector3(-315,0,0);
					currentHUD.transform.localScale = new Vector3(2,0.2f,2);
				}
				else if (choice == 2)
				{
					//Slippery
					col.material = slip;
					speed = 50;
					rotateSpeed = 5;
					size = new Vector3 (0.7f,2,1);
					rb.mass = 1;
					rb.drag = 0;
					rb.angularDrag = 0;
					transform.localPosition = new Vector3(transform.localPosition.x, 1, transform.localPosition.z);
					
					//Instantiate Model
					GameObject currentCharacter = Instantiate (character[2], transform.position, transform.rotation) as GameObject;
					currentCharacter.transform.SetParent(characterModel);	
					
					//HUD
					RectTransform currentHUD = Instantiate (characterHUD[2], transform.position, transform.rotation) as RectTransform;
					currentHUD.transform.SetParent(HUD);
					currentHUD.transform.localPosition = new Vector3(-335,-205,0);
					currentHUD.transform.eulerAngles = new Vector3(-315,0,0);
					currentHUD.transform.localScale = new Vector3(2,0.2f,2);
				}
			col.size = size;
            chosen = true;
			}
		}
	}
		void FixedUpdate ()
	{
		// Before setup runs, speed and rotateSpeed are 0, so Move receives zeros until a character
		// has been chosen.
		if(PlayerFunctions != null)
		{
			PlayerFunctions.Move (player, speed, rotateSpeed);
		}
	}
	}
