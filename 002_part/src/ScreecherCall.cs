/*
 * Runs a screamer that lures zombies. Start enables the sphere trigger and schedules Spawn, which
 * after 6 s removes the parent and leaves kidferal in its place. Meanwhile cryBaby arms once the
 * parent is above y 0.5, then screams whenever crying is false and HerdSystem.time exceeds 23.
 * Each scream spawns a 3 s effect, plays the audio and opens the trigger for cooldown seconds.
 * Zombies with a ZombieController that enter the trigger are given this transform as their sound
 * target.
 */
using UnityEngine;
using System.Collections;

public class ScreecherCall : MonoBehaviour
{
    GameObject z;
    SphereCollider col;
    public GameObject scream;
    AudioSource aud;
    float timer;
    public float cooldown;
    bool crying = true;
    public GameObject kidferal;

	bool started;
	// Use this for initialization
	void Start ()
    {
        aud = GetComponent<AudioSource>();
        col = GetComponent<SphereCollider>();
        col.enabled = true;
        StartCoroutine("Spawn");
        
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(6f); //Time for Screecher to fall

        Destroy(transform.parent.gameObject);
        Instantiate(kidferal, transform.position, transform.rotation);
    }


    void Scream()
    {
        GameObject s;
        s = Instantiate(scream, transform.position, transform.rotation) as GameObject;
        Destroy(s, 3f);

        aud.Play();
    }

	// Update is called once per frame
	void Update ()
    {
        cryBaby();
    }

    void cryBaby()
    {
		if (!started)
		{
			// The first frame the parent is above 0.5 arms the first scream.
			if (transform.parent.position.y > .5f)
			{
                crying = false;
				started = true;
			}
		}

        timer += Time.deltaTime;

        // Once started, this re-arms a scream every cooldown seconds.
        if (timer >= cooldown)
        {
            timer = 0;
            if (started)
                crying = false;
        }
        if (!crying && HerdSystem.time > 23f) //Scream if cooldown is elapsed
        {
            col.enabled = true;
            Scream();
            // ColliderOff closes the trigger after cooldown and also re-arms the next scream.
            StartCoroutine("ColliderOff");
            crying = true;
        }
    }

    void OnTriggerEnter (Collider zom)
    {
        if (zom.CompareTag("Zombie"))
        {
            z = zom.gameObject;
            if (z.GetComponent<ZombieController>())
            {
                // Only zombies that have a ZombieController are redirected.
                z.GetComponent<ZombieController>().SetSoundTarget(transform);
            }
        }
    }

    IEnumerator ColliderOff()
    {
        yield return new WaitForSeconds(cooldown);
        crying = false;
        col.enabled = false;
    }
}
