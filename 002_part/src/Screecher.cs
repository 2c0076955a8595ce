/*
 * Handles an enemy with integer health that loses one point per Attack_ tagged hit, whatever the
 * tier. Each frame, Update zeroes health in the endgame and runs healthCare, which leaves
 * deadBody, counts the kill in WatcherSystem.zunits and destroys it. A Hand trigger credits it
 * once through returned and leaves a recycle effect for 5 s. The shared static reset flag destroys
 * every instance.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Screecher : NetworkBehaviour
{
    Quaternion smoothRotate;
    Quaternion newRot;
    public GameObject deadBody;
    public GameObject blood;
    public GameObject recycle;
    public bool online;
    public int health;

    public static bool reset;
    /// <summary>
    /// Guards only the Hand path against double credit.
    /// </summary>
    bool returned;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Monolith.endgame)
        {
            health = 0;
        }

        healthCare();

        // Once set, the flag stays true, so each Screecher destroys itself on its next Update.
        if (reset)
        {
            Destroy(gameObject);
            reset = true;
        }
    }

    void healthCare()
    {
        if (health <= 0)
        {
            // No returned check here; the deferred Destroy makes it fire once.
            WatcherSystem.zunits++;

            if (online)
            {
                // The body is spawned before destruction so it takes this transform's position and
                // rotation.
                Ragdoll();
                Network.Destroy(gameObject);
            }
            else
            {
                Ragdoll();
                Destroy(gameObject);
            }
        }
    }

    void Ragdoll()
    {
        Instantiate(deadBody, transform.position, transform.rotation);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == ("Hand")) //If player reaches zones
        {
            if (!returned)
            {
                WatcherSystem.zunits++; //For each dead zombie . . .
                returned = true;
            }

            GameObject crecyle;
            crecyle = Instantiate(recycle, transform.position, transform.rotation) as GameObject;
            // The recycle effect is removed after 5 s.
            Destroy(crecyle, 5f);
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.CompareTag("Attack_Max"))
        {
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            // Every tier costs exactly one point: health 3 dies on the third hit of any tier.
            health--;
        }

        else if (hit.gameObject.CompareTag("Attack_High"))
        {
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            health--;
        }

        else if (hit.gameObject.CompareTag("Attack_Medium"))
        {
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            health--;
        }

        else if (hit.gameObject.CompareTag("Attack_Low"))
        {
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            health--;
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
