/*
 * Emits a herd one zombie at a time, with cooldown and count copied from HerdSystem at Start.
 * Later changes to the statics do not reach an existing spawner. Each spawn picks a type from a
 * 0..9 roll gated by collected shards and total wave size, then Cool moves the spawner along its
 * local z.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnHerd : MonoBehaviour {

    public GameObject zombie;
    public GameObject prego;
    public GameObject abom;
    public GameObject feral;

    bool spawn = false;
    float cooldown;
    int zomAmount = 0;

    GameObject zom;

	// Use this for initialization
	void Start () {
        cooldown = HerdSystem.cooldown;
        zomAmount = HerdSystem.zomAmount;
	}

    void Spawn()
    {
        int shardCount = 0;

        if (Shards.cave)
        {
            shardCount += 1;
        }
        if (Shards.crypt)
        {
            shardCount += 1;
        }
        if (Shards.hospital)
        {
            shardCount += 1;
        }

        // Spawning pauses while the frame rate is 10 or below.
        if (spawn == false && zomAmount > 0 && FPSCounter.fps > 10)
        {
            // The roll runs from 0 to 9. A roll of 0-3 can give prego, 7-9 can give abom, and 5
            // can give feral. Any failed gate gives the basic zombie.
            int chance = Random.Range(0, 10);
            if (chance <= 3 && prego != null && shardCount > 1 && FPSCounter.fps > 10 && HerdSystem.zomAmount > 10)
            {
                zom = Instantiate(prego, transform.position, Quaternion.identity) as GameObject;
            }

            else if (chance >= 7 && abom != null && shardCount > 2 && FPSCounter.fps > 10 && HerdSystem.zomAmount > 20)
            {
                zom = Instantiate(abom, transform.position, Quaternion.identity) as GameObject;
            }
            else if (chance == 5 && feral != null && shardCount >= 3 && FPSCounter.fps > 10 && HerdSystem.zomAmount > 30)
            {
                zom = Instantiate(feral, transform.position, Quaternion.identity) as GameObject;
            }
            else
            {
                zom = Instantiate(zombie, transform.position, Quaternion.identity) as GameObject;
            }

            // Zombies go under the spawner's parent, so destroying that parent removes them.
            zom.transform.parent = transform.parent;

            StartCoroutine("Cool");

            spawn = true;
            zomAmount--;
        }
    }

    IEnumerator Cool()
    {
        yield return new WaitForSeconds(cooldown);
        // The integer Random.Range gives a new local z from -20 to 19.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Random.Range(-20, 20));
        spawn = false;
    }

	// Update is called once per frame
	void Update () {
        Spawn();
	}
}
