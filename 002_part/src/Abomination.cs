/*
 * Drives one enemy's movement and damage tally. Update and FixedUpdate steer it by adding forces
 * to its Rigidbody: it either wanders toward a new random heading every wanderTime seconds or
 * turns toward followMe while seesPlayer is set. The private message methods set the chase flag
 * and target, and StopF2 clears both six seconds after it starts. Tagged hits lower health, and
 * the first hit adds one to WatcherSystem.zunits; reaching zero health adds one more and destroys
 * the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Abomination :  NetworkBehaviour
{
    private GameObject followMe;
    public bool seesPlayer;
    public float zombieSpeed;
    private Quaternion smoothRotate;

    private Quaternion newRot;

    private Rigidbody rb;
    public float wanderTime;
    private float timer;
    public int health;
    private bool returned;

	public static bool reset;

    // Use this for initialization
    void Start ()
    {
        smoothRotate = transform.rotation;
        newRot = transform.rotation;
		rb = GetComponent<Rigidbody>();
        // Only the yaw is randomised, so each copy starts facing a different way while keeping its
        // pitch and roll.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0, 360), transform.eulerAngles.z);
    }

    void Update()
    {
		// Forcing health to zero lets healthCare below destroy the object in this same frame.
		if (Monolith.endgame)
		{
			health = 0;
		}

		if (reset)
		{
			Destroy(gameObject);
			reset = true;
		}

        timer += Time.deltaTime;
        // Each time the timer passes wanderTime, the wander heading newRot turns by a whole-number
        // angle from -90 to 89 degrees; noBRAINS then eases toward it.
        if (timer >= wanderTime)
        {
            newRot.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Random.Range(-90, 90), transform.eulerAngles.z);
            timer = 0;
        }
        healthCare();
    }


    void FixedUpdate()
	{
		// && binds tighter than ||, so this reads (started or practice) and above y 0.2; a body at
		// or below 0.2 gets no steering force.
		if (TheHerd.started && transform.position.y > 0.2f || TheHerd.practice && transform.position.y > 0.2f)
		{
	        // If seesPlayer is true but followMe is null, neither branch runs, so the enemy
	        // neither chases nor wanders.
	        if (seesPlayer && followMe)
	        {
	            BRAINS();
	        }
	        else
	        {
	            if (seesPlayer == false)
	            {
	                noBRAINS();
	            }
	        }
		}
    }

    void healthCare()
    {
        if(health <= 0 )
        {
			WatcherSystem.zunits++;
            Destroy(gameObject);
        }
    }

    void noBRAINS ()
    {
        smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
        // With t 0.05, each physics step covers 5% of the turn from the current yaw (pitch and
        // roll dropped) toward newRot.
        transform.rotation = Quaternion.Slerp(smoothRotate, newRot,0.05f);
        rb.AddForce(transform.forward * zombieSpeed);

    }

    void BRAINS()
    {
        if (seesPlayer == true)
        {
            smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
            // This looks along the full offset, so the heading can tilt when the target is at a
            // different height.
            Quaternion targetRotation = Quaternion.LookRotation(followMe.transform.position - transform.position); 
            transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation,0.05f);
            rb.AddForce(transform.forward * zombieSpeed);
        }
        else
        {
            rb.velocity = new Vector3(0, 0, 0);
        }

    }

	void startFollow()
	{
		seesPlayer = true;
	}

	void followSound()
	{
		seesPlayer = true;
		// A sound starts a chase and schedules StopF2, so the enemy is drawn for only six seconds.
		StartCoroutine("StopF2");
	}
     
	void stopFollow()
	{
		seesPlayer = false;
	}
	void stopFollowC()
	{	
		StartCoroutine("StopF2");
	}
	
	/// <summary>
	/// Clears both the target and the flag after six seconds; stopFollow clears only the flag, and
	/// does so at once.
	/// </summary>
	IEnumerator StopF2()
	{
		yield return new WaitForSeconds(6f);
		followMe = null;
		seesPlayer = false;
	}

	void setTarget(GameObject player)
	{
		followMe = player;
	}


    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Hand")
        {
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
            Destroy(gameObject);
        }

    }

    void OnCollisionEnter(Collision hit)
    {
        //How do I take damage?
        if (hit.gameObject.CompareTag("Bullet"))
        {
			// The returned flag keeps zunits from counting more than once per enemy across all hit
			// tags and the Hand trigger, but health still drops by one on every hit.
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
            --health;
        }else if (hit.gameObject.CompareTag("Scythe"))
        {
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
            --health;
        }else if (hit.gameObject.CompareTag("Explosion"))
        {
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
            --health;
        }else if (hit.gameObject.CompareTag("Fire"))
        {
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
            --health;
        }
    }
	
}
