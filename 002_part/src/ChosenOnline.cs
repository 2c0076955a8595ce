/*
 * Spawns a lobby marker the same way as the online path in ChosenOne, but character stats are kept
 * in public fields instead of being picked by a choice. On every physics step it passes them to
 * PlayerFunctions.Move for player 1; Update does nothing.
 */
using UnityEngine;

public class ChosenOnline : MonoBehaviour
{
	public bool online;

	public Players PlayerFunctions;

	public float rotateSpeed;
	
	public int choice;
	
	Transform HUD;
	GameObject HUDFinder;
	
	Vector3 size;	
	
	float position;

	public float speed;

	public Transform characterModel;
	public GameObject[] character;
	
	public RectTransform[] characterHUD;
	
	public PhysicMaterial slip;

	public GameObject mark;
	
	private GameObject lobby;
	private bool chosen;
	
	int player = 1;
	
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
			// The marker's x falls in 100–1179 and y in 100–477, because the integer Random.Range
			// excludes its maximum.
			LobbyMark.transform.position = new Vector3(Random.Range(100,1180),Random.Range(100,478),0);
		}
	}
	
	// Update is called once per frame
	void Update() 
	{

	}
		void FixedUpdate ()
	{
		if(PlayerFunctions != null)
		{
			PlayerFunctions.Move (player, speed, rotateSpeed);
		}
	}
	}
