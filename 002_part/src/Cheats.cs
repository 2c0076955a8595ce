/*
 * Only holds the static cheated flag, shared by all scripts for the whole run.
 */
using UnityEngine;

public class Cheats : MonoBehaviour {

 	public static bool cheated;
 	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
