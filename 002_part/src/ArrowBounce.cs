/*
 * Moves the object back and forth along one local axis each frame with Mathf.PingPong on Time.time
 * times 3; the first true flag of left, up and forward picks the axis and base value, and with
 * none set it moves on x from 6.5.
 */
using UnityEngine;

public class ArrowBounce : MonoBehaviour 
{
	public bool left, up, forward;
	
	public float offset = 8;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// At Time.time 0.1, PingPong(0.3, 1) is 0.3, so x becomes -6.7; x cycles between -7 and -6
		// every two thirds of a second.
		if (left)
		{
			transform.localPosition = new Vector3(-7 + Mathf.PingPong(Time.time * 3, 1), transform.localPosition.y, transform.localPosition.z);
		}		
		else if (up)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, offset + Mathf.PingPong(Time.time * 3, .5f), transform.localPosition.z);
		}
		else if (forward)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, offset + Mathf.PingPong(Time.time * 3, 1));
		}
		else
		{	
			transform.localPosition = new Vector3(6.5f + Mathf.PingPong(Time.time * 3, 1), transform.localPosition.y, transform.localPosition.z);
		}
	}
}
