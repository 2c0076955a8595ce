/*
 * Replaces an NPC with a zombie after a delay read from a CSVTable, four seconds by default.
 * WakeUp waits, then CreateZombie spawns the zombie prefab and destroys the NPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class ZombifyNPC : MonoBehaviour
{

    public GameObject zombie;
    public int bites;
    public bool woke;
    public float cooldown = 4;
    public float yPos = 1.005f;

    // Use this for initialization
	void Start () {
        ReadCSV();
        StartCoroutine("WakeUp");
	}

    void ReadCSV()//Get csv table and read
    {
        CSVTable table = transform.GetComponent<CSVTable>();
        if (table != null)
        {
            cooldown = float.Parse(table.Find_id("Player_Resurection_Time").value, CultureInfo.InvariantCulture);
        }
    }

    void healthDown()
    {
        bites++;
    }


    void CreateZombie()
    {
        // Here yPos is an absolute height, not an offset: the zombie appears at y = 1.005 whatever
        // the NPC's height, at the NPC's X and Z.
        Vector3 zompos = new Vector3(transform.position.x, yPos, transform.position.z);
        Instantiate(zombie, zompos, Quaternion.identity);
        Destroy(gameObject);
    }


    IEnumerator WakeUp()
    {
        yield return new WaitForSeconds(cooldown);
        if (woke == false)
        {
            CreateZombie();
            woke = true;

        }
    }

}
