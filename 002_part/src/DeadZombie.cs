/*
 * Handles a corpse. At Start, once the tutorial is finished, it can schedule turning into a feral
 * (sooner at higher Home.level) and spawning a screamer nearby. Update removes it when it falls
 * below y 0, when the static reset flag is set, or when FPS drops under 10 outside the endgame;
 * the last two credit WatcherSystem.zunits once, using returned. Touching a Hand trigger also
 * credits it and leaves a recycle effect for 5 s. Standing in Fire sinks it 0.5 units per physics
 * step.
 */
using UnityEngine;
using System.Collections;

public class DeadZombie : MonoBehaviour
{
    public bool speedster;
    bool returned;
    public static bool reset;
    public GameObject recycle;
    public bool player;
    bool resetplyr;
    public GameObject feral;
    public float spawnTime;
    public GameObject screamer;
    // Use this for initialization
    void Start()
    {
        if (TutorialQuest.finished)
        {
            if (feral)
            {
                StartCoroutine("Feral"); //Becoming feral based on level
            }
            if (screamer)
            {
                StartCoroutine("Screech");
            }
        }

        // Each new corpse clears the shared reset flag.
        reset = false;
    }

    IEnumerator Screech()
    {
        // A random wait between spawnTime and twice that, e.g. 10 → 10–20 s; the corpse itself
        // stays.
        yield return new WaitForSeconds(Random.Range(spawnTime, (spawnTime*2)));

        // One unit up and one unit back along z from the corpse.
        Vector3 bodypos = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z - 1);

        GameObject screamBody = Instantiate(screamer, bodypos, Quaternion.identity);
        screamBody.name = "Screecher";
    }

    /// <summary>
    /// The delay shrinks with level: level 1 waits spawnTime to 2×, level 2 waits spawnTime/1.5 to
    /// spawnTime (10 → 6.7–10 s), and level 3 waits spawnTime/2. Any other level does nothing. The
    /// feral keeps the corpse's name and replaces it.
    /// </summary>
    IEnumerator Feral()
    {
        if (Home.level == 1)
        {
            yield return new WaitForSeconds(Random.Range(spawnTime, (spawnTime*2))); //Feral random time

            Vector3 bodypos = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);

            GameObject feralBody = Instantiate(feral, bodypos, Quaternion.identity);
            feralBody.name = transform.name;

            Destroy(gameObject);
        }

        if (Home.level == 2)
        {
            yield return new WaitForSeconds(Random.Range(spawnTime / 1.5f, (spawnTime) )); //Feral random time

            Vector3 bodypos = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);

            GameObject feralBody = Instantiate(feral, bodypos, Quaternion.identity);
            feralBody.name = transform.name;

            Destroy(gameObject);
        }

        if (Home.level == 3)
        {
            yield return new WaitForSeconds(Random.Range((spawnTime/2) , (spawnTime/2) )); //Feral random time

            Vector3 bodypos = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);

            GameObject feralBody = Instantiate(feral, bodypos, Quaternion.identity);
            feralBody.name = transform.name;

            Destroy(gameObject);
        }

       
    }
	// Update is called once per frame
	void Update ()
    {
        if (player && HerdSystem.time > 0)
        {
        }

        // Removed without crediting zunits.
        if (transform.position.y < 0)
        {
            Destroy(gameObject);
        }

        // && binds tighter than ||, so reset alone triggers this, as does low FPS outside the
        // endgame.
        if (reset || FPSCounter.fps < 10 && !Monolith.endgame)
        {
            // returned keeps this and the Hand trigger from crediting the same corpse twice.
            if (!returned)
            {
                if (speedster)
                {
                    WatcherSystem.zunits ++; //For each dead zombie . . .
                }
                else
                {
                    WatcherSystem.zunits++; //For each dead zombie . . .
                }
                returned = true;
            }

            Destroy(gameObject);
            // Setting the shared flag makes every other corpse clear itself on its next Update,
            // until a new corpse's Start clears it.
            reset = true;
        }
    }

    void healthDown()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        //if player enter zones
        if (other.gameObject.tag == ("Hand"))
        {
                if (!returned)
                {
                    if (speedster)
                    {
                        WatcherSystem.zunits++; //For each dead zombie . . .
                    }
                    else
                    {
                        WatcherSystem.zunits++; //For each dead zombie . . .
                    }
                    returned = true;
                }

            GameObject creal;
            creal = Instantiate(recycle, transform.position, transform.rotation) as GameObject;
            // The recycle effect is removed after 5 s.
            Destroy(creal, 5f);
            Destroy(gameObject);

 
        }
    }

    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == ("Fire"))
        {
            // Runs on every physics step while touching fire; once below y 0, Update removes the
            // corpse without credit.
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
        }
    }
}
