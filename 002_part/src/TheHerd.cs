using UnityEngine;

/// <summary>
/// Holds the global practice and started flags that the menus and game scripts share. Both flags
/// are reset in Start, because static values survive scene loads.
/// </summary>
public class TheHerd : MonoBehaviour {

	public static bool practice = true;
	public static bool started;

	// Use this for initialization
	void Start () {
		practice = true;
		started = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
