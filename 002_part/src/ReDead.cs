/*
 * Moves an enemy with Rigidbody forces, and only while TheHerd is started or in practice and the
 * body is above 0.2 in height. It heads toward followMe while seesPlayer is set, and otherwise
 * along a wander heading that Update changes every wanderTime seconds. Two six-second coroutines
 * clear a target. Tagged hits pay WatcherSystem.zunits, stun the enemy and then destroy it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class ReDead : NetworkBehaviour
{
	private GameObject followMe;
	public bool seesPlayer;
	public float zombieSpeed;
	/// <summary>
	/// setSpeed keeps the speed read at Start, so KnockedOut can restore it after holding the enemy
	/// at zero.
	/// </summary>
	private float setSpeed;
	private Quaternion smoothRotate;
	private Quaternion newRot;
	public int health = 2;
	public bool followPlayer;
	public bool followNoise;
	public bool followDead;
	public bool speedster;
	private Rigidbody rb;
	public float wanderTime;
	private float timer;
	public GameObject body;
	/// <summary>
	/// returned limits the zunits reward for tagged hits to the first hit.
	/// </summary>
	private bool returned;

	// Use this for initialization
	void Start()
	{
		smoothRotate = transform.rotation;
		newRot = transform.rotation;
		rb = GetComponent<Rigidbody>();
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0, 360), transform.eulerAngles.z);
		setSpeed = zombieSpeed;
	}

	// Update is called once per frame
	void Update()
	{
		timer += Time.deltaTime;

		if (timer >= wanderTime)
		{
			// Integer Random.Range excludes the top, so the new heading is the current yaw plus
			// -90 to 89 degrees.
			newRot.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Random.Range(-90, 90), transform.eulerAngles.z);
			timer = 0;
		}
		healthCare();
	}

	void FixedUpdate()
	{
		if ((TheHerd.started && transform.position.y > 0.2f) || (TheHerd.practice && transform.position.y > 0.2f))
		{
			if (seesPlayer)
			{
				// When seesPlayer is set but followMe is null, the enemy gets no force at all
				// instead of wandering.
				if (followMe)
				{
					BRAINS();
				}
			}
			else if (!seesPlayer)
			{
				noBRAINS();
			}
		}
	}

	void healthCare()
	{
        if (health <= 0)
        {
            WatcherSystem.zunits++;
        } 
    }

	IEnumerator KnockedOut()
	{
		zombieSpeed = 0;
		yield return new WaitForSeconds(5);
		zombieSpeed = setSpeed;
	}

	void noBRAINS()
	{
		smoothRotate.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
		// The turn starts from a yaw-only copy of the current rotation and covers five percent of
		// the remaining angle each physics step.
		transform.rotation = Quaternion.Slerp(smoothRotate, newRot, 0.05f);
		rb.AddForce(transform.forward * zombieSpeed);
	}

	void setTarget(GameObject player)
	{
		if (!followPlayer)
		{
			followMe = player;
		}
	}


	void BRAINS()
	{
		smoothRotate.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
		Quaternion playerRot = Quaternion.LookRotation(followMe.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(smoothRotate, playerRot, 0.05f);
		rb.AddForce(transform.forward * zombieSpeed);
	}

	void startFollow()
	{
		seesPlayer = true;
	}


	void followSound()
	{
		if (!followPlayer)
		{
			followNoise = true;
			seesPlayer = true;
			// StopF is handed the current followMe, so it keeps that target and clears it,
			// together with seesPlayer, six seconds later.
			StartCoroutine("StopF", followMe);
		}
	}

	IEnumerator StopF(GameObject audio)
	{
		followMe = audio;
		seesPlayer = true;
		yield return new WaitForSeconds(6);
		followMe = null;
		seesPlayer = false;
	}

	void stopFollowC()
	{
		StartCoroutine("StopF2");
	}

	IEnumerator StopF2()
	{
		followNoise = true;
		yield return new WaitForSeconds(6);
		followMe = null;
		seesPlayer = false;
		followNoise = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Hand")
		{
			if (speedster)
			{
				// A speedster pays ten zunits instead of one.
				WatcherSystem.zunits += 10;
			}
			else
			{
				WatcherSystem.zunits++;
			}
			Destroy(this.gameObject);
		}
	}

	void OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.CompareTag("Bullet"))
		{
			// Example with health 2: the first bullet adds one zunit, stops the enemy for five
			// seconds and sets health to 1. The second bullet destroys it without paying again.
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
			if (health > 1)
			{
				StartCoroutine("KnockedOut");
				health = 1;
			}
			else if (health == 1)
			{
				Destroy(this.gameObject);
			}
		}
		else if (hit.gameObject.CompareTag("Scythe"))
		{
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
			if (health > 1)
			{
				StartCoroutine("KnockedOut");
				health = 1;
			}
			else if (health == 1)
			{
				Destroy(this.gameObject);
			}
		}
		else if (hit.gameObject.CompareTag("Explosion"))
		{
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
			if (health > 1)
			{
				StartCoroutine("KnockedOut");
				health = 1;
			}
			else if (health == 1)
			{
				Destroy(this.gameObject);
			}
		}
		else if (hit.gameObject.CompareTag("Fire"))
		{
			if (!returned)
			{
				WatcherSystem.zunits++;
				returned = true;
			}
			if (health > 1)
			{
				StartCoroutine("KnockedOut");
				health = 1;
			}
			else if (health == 1)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
