/*
 * Pulses the object's uniform scale between min and max, and turns direction whenever a bound is
 * reached.
 */
using UnityEngine;

public class ButtonBounce : MonoBehaviour 
{
	private bool bounce;
	public float size = 1, speed = 3, max = 1.5f, min = 1;
	public bool paused = true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!bounce)
		{
			if (size < max)
			{
				// With paused true the step is scaled by Time.deltaTime; otherwise the full speed
				// is added each frame, so size 1 plus 3 jumps straight to 4 before turning back.
				if (paused)
				{
					size += speed * Time.deltaTime;
				}
				else
				{
					size += speed;
				}
			}
			else
			{
				bounce = !bounce;
			}
		}
		else
		{
			if (size > min)
			{
				if (paused)
				{
					size -= speed * Time.deltaTime;
				}
				else
				{
					size -= speed;
				}
			}
			else
			{
				bounce = !bounce;
			}
		}
		
		transform.localScale = new Vector3(size, size, size);
	}
}
