/*
 * Shows the zombies object while the target is closer than distance to this object and hides it
 * otherwise, checking every frame but only after the one-second delay that Start sets up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HideZombies : MonoBehaviour
{
    public GameObject target;
    public GameObject zombies;
    public float distance = 2.0f;
    private float dist;
    private bool started;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine("Starter");
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (started)
        {
            dist = Vector3.Distance(target.transform.position, transform.position);

            if (dist < distance)
            {
                // SetActive is called only when the state changes; with distance 2, a target at
                // 1.5 units turns the zombies on once.
                if (!zombies.activeSelf)
                {
                    zombies.SetActive(true);
                }
            }
            else
            {
                if (zombies.activeSelf)
                {
                    zombies.SetActive(false);
                }
            }
        }
    }
   
    IEnumerator Starter()
    {
        yield return new WaitForSeconds(1.0f);
        started = true;
    }
}
