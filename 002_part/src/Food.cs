/*
 * Makes a food drop that pops up from its spawn point and blinks away unless one of four players
 * collects it for one raw food. Start places and launches it and may start the timeout coroutine.
 * The trigger handler credits the matching player and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Food : MonoBehaviour
{
    /// <summary>
    /// Seconds before blinking starts. With the defaults the drop lasts 10 + 21 × 0.2 = 14.2
    /// seconds in total.
    /// </summary>
    public float timeOut = 10.0F;
    public float flicker = 0.2F;
    public bool timed = true;

    Renderer icon;
    public static int count = 0;

    /// <summary>
    /// Guards the raw food increment, since trigger callbacks can run again before the deferred
    /// Destroy removes the object.
    /// </summary>
    bool picked;

    [DontSaveMember]
    public GameObject particle;

    // Use this for initialization
    void Start()
    {
        icon = GetComponent<Renderer>();

        // Lifted to world height 3 before being launched.
        transform.position = new Vector3(transform.position.x, 3, transform.position.z);

        // These calls use the integer overload of Random.Range, which excludes the upper bound:
        // angles run 0 to 359, and sideways force and torque run -20 to 19.
        transform.eulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));

        GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(-20, 20));
        GetComponent<Rigidbody>().AddForce(Vector3.up * 20);
        GetComponent<Rigidbody>().AddForce(Vector3.right * Random.Range(-20, 20));

        if (timed)
        {
            // The coroutine is started by name, so the method must stay named TimeOut.
            StartCoroutine("TimeOut");
        }
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Matched by object name, not tag, so only objects named Player1 to Player4 collect it.
        if (other.gameObject.name == "Player1")
        {
			// SendMessage requires a receiver by default, so the player object needs Collect and
			// Add methods or Unity logs an error.
			other.gameObject.SendMessage("Collect");

            other.gameObject.SendMessage("Add");

            if (picked == false)
            {
                PlayerResources.player1rawfood++;
                picked = true;
            }

            if (particle != null)
            {
                Instantiate(particle, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }

        if (other.gameObject.name == "Player2")
        {
			other.gameObject.SendMessage("Collect");

            other.gameObject.SendMessage("Add");

            if (picked == false)
            {
                PlayerResources.player2rawfood++;
                picked = true;
            }

            if (particle != null)
            {
                Instantiate(particle, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }

        if (other.gameObject.name == "Player3")
        {
			other.gameObject.SendMessage("Collect");

            other.gameObject.SendMessage("Add");

            if (picked == false)
            {
                PlayerResources.player3rawfood++;
                picked = true;
            }

            if (particle != null)
            {
                Instantiate(particle, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }

        if (other.gameObject.name == "Player4")
        {
			other.gameObject.SendMessage("Collect");

            other.gameObject.SendMessage("Add");

            if (picked == false)
            {
                PlayerResources.player4rawfood++;
                picked = true;
            }

            if (particle != null)
            {
                Instantiate(particle, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Waits timeOut seconds, then toggles the renderer 21 times at flicker intervals, starting and
    /// ending hidden. After one more flicker wait it destroys the drop. Only the visuals change, so
    /// the drop stays collectable while blinking.
    /// </summary>
    IEnumerator TimeOut()
    {
        yield return new WaitForSeconds(timeOut);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);
        icon.enabled = true;

        yield return new WaitForSeconds(flicker);
        icon.enabled = false;

        yield return new WaitForSeconds(flicker);

        Destroy(gameObject);
    }

}
