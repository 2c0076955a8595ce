/*
 * Spawns the sound prefab once at this object's position, on Start.
 */
using UnityEngine;

public class spawn_sound : MonoBehaviour
{
	public GameObject sound;
	// Use this for initialization
	void Start ()
	{
		Instantiate (sound, transform.position, Quaternion.identity);
	}
}
