/*
 * When the inspector flag playstation is set, Start sets PS4 and gives all four players control
 * setting 1.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	public bool playstation;
	public static bool PS4;

	// Use this for initialization
	void Start () 
	{
		if (playstation)
		{
			PS4 = true;
			Players.p1Control = 1;
			Players.p2Control = 1;
			Players.p3Control = 1;
			Players.p4Control = 1;
		}
	}
}
