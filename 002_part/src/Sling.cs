/*
 * Throws a bottle prefab from the sling's pose on an Action press while TheHerd.started or
 * practice is set, then blocks throws for coolDown seconds. Cooldown progress goes to static
 * GirlScoutHUD fields, so any sling writes the same HUD values.
 */
using UnityEngine;
using System.Collections;

public class Sling : MonoBehaviour {
    
    public GameObject bottle;
    public float coolDown;
    bool fill;
    public int player = 3;
    public bool canToss = true;

    void Start ()
    {
	    
	}
	
	void Update ()
    {
        if (TheHerd.started == true || TheHerd.practice == true)
        {
            if (Input.GetButtonDown("P" + player + "_Action"))
            {
                if (canToss == true)
                {
                    Fire();
                    StartCoroutine("Cool");
                    canToss = false;
                }
            }

            HUD();
        }
    }

    void HUD()
    {
        if (fill == true)
        {
            GirlScoutHUD.color = 0.5f;
            // Rises 0.5 per second from 0, so with coolDown set to 2 the bar reaches 1 exactly as
            // canToss returns.
            GirlScoutHUD.coolDown += 0.5f * Time.deltaTime;
        }

        else
        {
            GirlScoutHUD.color = 1;
            GirlScoutHUD.coolDown = 1;
        }
    }

    void Fire()
    {
        Instantiate(bottle, transform.position, transform.rotation);
    }

    IEnumerator Cool()
    {
        fill = true;
        GirlScoutHUD.coolDown = 0;

        yield return new WaitForSeconds(coolDown);

        canToss = true;
        fill = false;
    }
}
