/*
 * Runs a stationary spawner with health. Start takes 5 from WatcherSystem.zunitGen when it is
 * above 5 and remembers that, so the 5 can be returned on death. Each frame, Update zeroes health
 * in the endgame, healthCare handles death, childBirth spawns a zom every cooldown seconds while
 * FPS is above 24, and the static reset flag destroys it. Collisions with Attack_ tagged objects,
 * such as Bite's teeth, subtract 0.5, 0.75, 1 or 2 health by tier.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Incubator : NetworkBehaviour
{
    Quaternion smoothRotate;
    Quaternion newRot;
    float dist;
    public GameObject body;
    public bool online;
    public float health;
    public GameObject zom;
    float timer;
    public float cooldown;

    public static bool reset;
    public GameObject blood;

    public GameObject hitSound;
    public GameObject deadSound;

    //Levels of attack
    float attackLow = 0.5f;
    /// <summary>
    /// Damage per hit for the Attack_Medium, Attack_High and Attack_Max tags.
    /// </summary>
    float attackMid = 0.75f;
    float attackHigh = 1f;
    float attackMax = 2f;

    //No spawn
    bool lowerZunitRate;

    void Start ()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(-117, -225), transform.eulerAngles.z);

        // Only above 5: 8 becomes 3, while 5 or less is left alone and nothing is owed back.
        if (WatcherSystem.zunitGen > 5)
        {
            WatcherSystem.zunitGen -= 5;
            lowerZunitRate = true;
        }
        timer = 0.0f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Monolith.endgame)
        {
            health = 0;
        }

        healthCare();

            // While FPS is 24 or lower, childBirth isn't called, so its timer doesn't advance.
            if (FPSCounter.fps > 24) //Don't max limit
            {
                childBirth();
            }

        if (reset)
        {
            Destroy(gameObject);
            reset = true;
        }
    }

    void healthCare()
    {
        // Destroy takes effect after the frame, so the death count runs once.
        if (health <= 0)
        {
            WatcherSystem.zunits++;

            if (online)
            {
                Network.Destroy(gameObject);
            }
            else
            {
                // Only the offline path leaves a body.
                Instantiate(body, transform.position, transform.rotation);
                Destroy(gameObject);
            }

            // Returns exactly the 5 taken in Start.
            if (lowerZunitRate)
                WatcherSystem.zunitGen += 5;
        }
    }

    void childBirth()
    {
        timer += Time.deltaTime;

        // Resetting to 0 drops any overshoot: with cooldown 5, a frame that reaches 5.02 starts
        // the next count from 0.
        if (timer >= cooldown && FPSCounter.fps > 24)
        {
            timer = 0;

            // Integer Random.Range(-2,2) gives offsets from -2 to 1, and the height is fixed at
            // -1.
            Instantiate(zom, new Vector3(transform.position.x + Random.Range(-2,2), -1, transform.position.z + Random.Range(-2, 2)), Quaternion.identity);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == ("Hand")) //If player reaches zones
        {
            // Credits 10 at once and leaves no body; the borrowed zunitGen isn't returned on this
            // path.
            WatcherSystem.zunits += 10; //For every killed . . .
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Example: health 3 takes two Attack_Max hits → -1, and the next Update's healthCare destroys
    /// it.
    /// </summary>
    void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.CompareTag("Attack_Max"))
        {
            if (hitSound != null)
            {
                Instantiate(hitSound, transform.position, Quaternion.identity);
            }

            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            // The blood effect stays for 100 s.
            Destroy(blood1, 100f); //Delete it after time

            health = health - attackMax;
        }

        else if (hit.gameObject.CompareTag("Attack_High"))
        {
            if (hitSound != null)
            {
                Instantiate(hitSound, transform.position, Quaternion.identity);
            }
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            health = health - attackHigh;
        }

        else if (hit.gameObject.CompareTag("Attack_Medium"))
        {
            if (hitSound != null)
            {
                Instantiate(hitSound, transform.position, Quaternion.identity);
            }
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            health = health - attackMid;
        }

        else if (hit.gameObject.CompareTag("Attack_Low"))
        {
            if (hitSound != null)
            {
                Instantiate(hitSound, transform.position, Quaternion.identity);
            }
            GameObject blood1;
            blood1 = Instantiate(blood, transform.position, transform.rotation); //Instantiate blood
            Destroy(blood1, 100f); //Delete it after time

            health = health - attackLow;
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
