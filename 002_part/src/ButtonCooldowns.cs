/*
 * Shrinks a cooldown overlay's y scale from full to zero over the WatcherSystem cooldown time each
 * time the matching unit type is placed. Start records the full scale, collapses y to zero and
 * starts an idle lerp. In FixedUpdate a placement snaps the scale back to full and calls
 * SetDestination, which restarts the lerp from there toward zero height. The Cooled flags stop a
 * placement from restarting the lerp on every step until the scale reaches zero and clears them.
 */
using UnityEngine;

public class ButtonCooldowns : MonoBehaviour 
{
	public bool zombie, screech, abom, speedster;
	
	private bool zomCooled, screeCooled, abomCooled, speedCooled;
	
	private float fillSpeed;
	
	// Use this for initialization
	void Start () 
	{
		startPosition = transform.localScale;
		startScale = new Vector3 (transform.localScale.x,0,transform.localScale.z);
		fullScale = transform.localScale;
		startPosition = target = transform.localScale;
		transform.localScale = startScale;
		SetDestination(startScale, WatcherSystem.zombCoolTime);
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (zombie)
		{
			if (WatcherSystem.zomPlaced)
			{
				if (!zomCooled)
				{
					transform.localScale = fullScale;
					SetDestination(startScale, WatcherSystem.zombCoolTime);
					zomCooled = true;
				}
			}
		}
		
		if (screech)
		{
			if (WatcherSystem.screePlaced)
			{
				if (!screeCooled)
				{
					transform.localScale = fullScale;
					SetDestination(startScale, WatcherSystem.screCoolTime);
					screeCooled = true;
				}
			}
		}
		
		if (abom)
		{
			if (WatcherSystem.abomPlaced)
			{
				if (!abomCooled)
				{
					transform.localScale = fullScale;
					SetDestination(startScale, WatcherSystem.abomCoolTime);
					abomCooled = true;
				}
			}
		}
		
		if (speedster)
		{
			if (WatcherSystem.speedPlaced)
			{
				if (!speedCooled)
				{
					transform.localScale = fullScale;
					SetDestination(startScale, WatcherSystem.speedCoolTime);
					speedCooled = true;
				}
			}
		}
			
		if (transform.localScale.y <= 0)
		{
			zomCooled = false;
			screeCooled = false;
			abomCooled = false;
			speedCooled = false;
		}
			
		// t grows by the step time divided by the cooldown, so with a 2 second cooldown the bar is
		// half collapsed after 1 second. Vector3.Lerp clamps t at 1.
		t += Time.deltaTime / timeToReachTarget;
		transform.localScale = Vector3.Lerp(startPosition, target, t);
	}
	
	private Vector3 startScale;
	private Vector3 fullScale;
	private Vector3 targetScale;
	private float speed;
	private float t;
	
	private	Vector3 startPosition;
	private	Vector3 target;
	private	float timeToReachTarget;
	void SetDestination(Vector3 destination, float time) 
	{
		t = 0;
		startPosition = transform.localScale;
		timeToReachTarget = time;
		target = destination;
	}
}
