using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Holds networked lobby state: the player count, the players' choices and the started flag.
/// Waiting reads the count and sets started.
/// </summary>
public class TheHerdOnline : NetworkBehaviour {

	public int players;
	public int[] playerChoice;
	public bool started;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
