/*
 * Moves a physics-driven wandering enemy. Update counts up a wander timer and, every wanderTime
 * seconds, picks a new heading within about ±90° of the current one. Once TheHerd.started is set,
 * FixedUpdate either steers toward followMe through BRAINS or eases toward the wander heading
 * through noBRAINS, adding forward force on each step. Other objects set the target through the
 * message-style methods setTarget, startFollow and followSound, and StopF and StopF2 drop it after
 * six seconds. A hit by a Bullet, Scythe, Explosion or Fire object counts it in
 * WatcherSystem.zunits and destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class Cannibal : NetworkBehaviour
{
    /// <summary>
    /// Chase target; BRAINS runs only while this is non-null.
    /// </summary>
    GameObject followMe;
    public bool seesPlayer;
    public float zombieSpeed;

    /// <summary>
    /// Scratch rotation holding only the current yaw, used as the Slerp start.
    /// </summary>
    Quaternion smoothRotate;
    /// <summary>
    /// Wander goal heading; Update rewrites it.
    /// </summary>
    Quaternion newRot;

    Rigidbody rb;

    public float wanderTime;
    float timer;

    float dist1;
    float dist2;
    float dist3;
    float dist4;

    public float desiredDist;
    /// <summary>
    /// Set true every Update, so noBRAINS runs whenever the enemy is not chasing.
    /// </summary>
    bool inDist;

    public GameObject body;

    public bool online;
    public static bool reset;

	// Use this for initialization
	void Start ()
    {
        smoothRotate = transform.rotation;
        newRot = transform.rotation;

        rb = GetComponent<Rigidbody>();

        // Random.Range with ints excludes the max, so the start yaw is 0–359.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0, 360), transform.eulerAngles.z);
	}

    // Update is called once per frame
    void Update()
    {
        // Static flag: once any code sets it, every Cannibal destroys itself on its next Update.
        if (reset)
        {
            Destroy(gameObject);
            reset = true;
        }

        inDist = true;
            body.SetActive(true);

            timer += Time.deltaTime;

            if (timer >= wanderTime) //Wandering code
            {
                // Integer offset from -90 to 89 degrees, added to the current yaw, not to the
                // previous goal.
                newRot.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Random.Range(-90, 90), transform.eulerAngles.z);
                timer = 0;
            }
	}

    void FixedUpdate()
    {
        // No movement at all until the herd has started.
        if (TheHerd.started)
        {
            if (seesPlayer && followMe)
            {
                BRAINS();
            }
            else if (!seesPlayer && inDist)
            {
                noBRAINS();
            }
        }
    }

    void noBRAINS()
    {
        smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        // Each step turns 5% of the remaining angle from the yaw-only current rotation, so a 90°
        // gap closes 4.5° now and less later; pitch and roll are flattened to 0.
        transform.rotation = Quaternion.Slerp(smoothRotate, newRot, 0.05f);  
        // Force follows the freshly turned forward, so the actual speed depends on zombieSpeed
        // together with the Rigidbody's mass and drag.
        rb.AddForce(transform.forward * zombieSpeed);
    }
    
    void BRAINS()
    {
        if (seesPlayer)
        {
            smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            // LookRotation includes any height difference to the target, so the turn can tilt
            // toward a higher or lower target.
            Quaternion rot = Quaternion.LookRotation(followMe.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(smoothRotate, rot, 0.05f);
            rb.AddForce(transform.forward * zombieSpeed);
        }
        else
        {
            rb.velocity = new Vector3(0, 0, 0);
        }
    }

    void startFollow() //sensor asks for follow?
    {
        seesPlayer = true;
    }

    void followSound()
    {
        seesPlayer = true;
        // Passes the current followMe to StopF, so setTarget must run first; each call starts its
        // own six-second timer, and an earlier one still clears the target when it ends.
        StartCoroutine("StopF", followMe);
    }

    IEnumerator StopF(GameObject audio) //Wait for seconds then stop following
    {
        followMe = audio;
        seesPlayer = true;

        yield return new WaitForSeconds(6);

        followMe = null; //Sound followers need to also reset their followMe target
        seesPlayer = false;
    }
    void stopFollow()
    {
        seesPlayer = false;
    }
    /// <summary>
    /// Delayed version of stopFollow: the target and chase both end six seconds later.
    /// </summary>
    void stopFollowC()
    {
        StartCoroutine("StopF2");
    }

    IEnumerator StopF2() //Wait for seconds then stop following
    {
        yield return new WaitForSeconds(6);

        followMe = null; //Sound followers need to also reset their followMe target
        seesPlayer = false;
    }
    void setTarget(GameObject player)
    {
        followMe = player;
    }
    void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.CompareTag("Bullet"))
        {
            // Counted before destruction; all four tags lead to the same count-and-destroy.
            WatcherSystem.zunits++;
            if (online)
            {
                Network.Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (hit.gameObject.CompareTag("Scythe"))
        {
            WatcherSystem.zunits++;
            if (online)
            {
                Network.Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (hit.gameObject.CompareTag("Explosion"))
        {
            WatcherSystem.zunits++;
            if (online)
            {
                Network.Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (hit.gameObject.CompareTag("Fire"))
        {
            WatcherSystem.zunits++;
            if (online)
            {
                Network.Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    #region UNET
    //UNET Function
    void UNetVersion()
    {
    }

    //UNET Sync2.0
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
    #endregion
}
