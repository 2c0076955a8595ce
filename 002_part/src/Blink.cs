/*
 * Flips a flag every 0.3 seconds through InvokeRepeating and copies it onto the SpriteRenderer
 * each frame, so the sprite blinks.
 */
using UnityEngine;

public class Blink : MonoBehaviour 
{
	private SpriteRenderer sprite;
	private bool on;
	private float rate = .3f;
	
	void Start () 
	{
		sprite = GetComponent<SpriteRenderer>();
		InvokeRepeating("Blinker", 0, rate);
	}

	void Update () 
	{
		if (on)
		{
			sprite.enabled = true;
		}
		else
		{
			sprite.enabled = false;
		}
	}
	
	void Blinker ()
	{
		on = !on;
	}
}
