/*
 * Once TheHerd.started becomes true, spawns the prefab at the static choice index under
 * characterModel and points the camera at it; the chosen flag makes this run only once.
 */
using UnityEngine;

public class Choose : MonoBehaviour
{
	public static int choice = 0;

	private bool chosen;
	
	public Transform characterModel;
	public GameObject[] character;

	public SmoothFollow2D cam;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (TheHerd.started == true)
		{
			if (chosen == false) 
			{
				GameObject currentCharacter = Instantiate (character[choice], transform.position, transform.rotation) as GameObject;
				currentCharacter.transform.SetParent(characterModel);
				cam.target = currentCharacter.transform;
				chosen = true;
			}
		}
	}
	void FixedUpdate()
	{
	
	}
}
