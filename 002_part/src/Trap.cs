/*
 * Manages a placed trap that a player can pick back up and that enemies wear down. While a player
 * touches it, the options menu is shown and that player's number is recorded. If the player's
 * Circle or Square flag on Players is set, the trap is swapped for the move prefab and the flag is
 * cleared. Zombie collisions and Bite triggers drain health, and at zero the destroyed prefab
 * replaces the trap.
 */
using UnityEngine;
using System.Collections;

public class Trap : MonoBehaviour
{
    //prefabs
    [DontSaveMember]
    public GameObject destroyed;
    /// <summary>
    /// Blocks Bite damage while the CoolDown coroutine runs, limiting bites to one point per two
    /// seconds.
    /// </summary>
    bool cool = false;

    //gui
    bool menu = false;
    [DontSaveMember]
    public GameObject options;

    //item
    [DontSaveMember]
    public GameObject move;
    [DontSaveMember]
    public GameObject upgrade;

    //stats
    int player = 1;
    /// <summary>
    /// Zombie contact costs 0.5 and each Bite costs 1, so the default 3 lasts six zombie collisions
    /// or three bites spaced at least two seconds apart, e.g. at 0, 2 and 4 seconds.
    /// </summary>
    public float health = 3;
       
	/// <summary>
	/// Sets options to world identity rotation once, so the menu appears unrotated whichever way
	/// the trap was placed.
	/// </summary>
	void Start () 
    {
        //reset rototation
        options.transform.rotation = Quaternion.identity;	
	}

    void Update()
    {
        if (menu == true)
        {
            if (options.activeSelf == false)
                options.SetActive(true);

            // Only the flags of the player last recorded by a stay callback are checked; player
            // starts at 1 and keeps its old value when the touching object is not named Player1 to
            // Player4.
            if (player == 1)
            {
                if (Players.p1Circle == true)
                {
                    // Destroy is deferred to the end of the frame, so the spawn below still reads
                    // this transform; if Circle and Square are both set, both blocks run, two
                    // items appear and both flags are cleared.
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    // Named Item plus the player number, e.g. Item3 for player 3.
                    item.transform.name = "Item" + player;
                    Players.p1Circle = false;
                }

                if (Players.p1Square == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p1Square = false;
                }
            }

            if (player == 2)
            {
                if (Players.p2Circle == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p2Circle = false;
                }

                if (Players.p2Square == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p2Square = false;
                }
            }

            if (player == 3)
            {
                if (Players.p3Circle == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p3Circle = false;
                }

                if (Players.p3Square == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p3Square = false;
                }
            }

            if (player == 4)
            {
                if (Players.p4Circle == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p4Circle = false;
                }

                if (Players.p4Square == true)
                {
                    Destroy(this.gameObject);
                    GameObject item = Instantiate(move, this.transform.position, Quaternion.identity) as GameObject;
                    item.transform.name = "Item" + player;
                    Players.p4Square = false;
                }
            }
        }

        else
        {
            // Hides the menu once no player is in contact; the activeSelf check skips redundant
            // SetActive calls each frame.
            if (options.activeSelf == true)
                options.SetActive(false);
        }

        // Health is checked here rather than in the damage callbacks, so the trap breaks on the
        // next Update after health reaches zero.
        if (health <= 0)
        {
            Instantiate(destroyed, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }
	
    void OnCollisionEnter(Collision hit)
    {
        // Touching a CantPlace object removes the trap without spawning the destroyed prefab.
        if (hit.gameObject.CompareTag("CantPlace"))
        {
            Destroy(this.gameObject);
        }

        if (hit.gameObject.CompareTag("Zombie"))
        {
            health -= 0.5f;
        }
    }

    void OnCollisionStay(Collision hit)
    {
        // The collision and trigger paths both set player and menu, so the trap responds with
        // either collider type.
        if (hit.gameObject.CompareTag("Player"))
        {
            if (hit.gameObject.transform.name == "Player1")
                player = 1;
            if (hit.gameObject.transform.name == "Player2")
                player = 2;
            if (hit.gameObject.transform.name == "Player3")
                player = 3;
            if (hit.gameObject.transform.name == "Player4")
                player = 4;
            menu = true;
        }
    }

    void OnCollisionExit(Collision hit)
    {
        if (hit.gameObject.CompareTag("Player"))
        {
            // Any Player leaving hides the menu, even if another player is still touching the
            // trap.
            menu = false;
        }
    }

    void OnTriggerStay(Collider hit)
    {
        if (hit.gameObject.CompareTag("Player"))
        {
            if (hit.gameObject.transform.name == "Player1")
                player = 1;
            if (hit.gameObject.transform.name == "Player2")
                player = 2;
            if (hit.gameObject.transform.name == "Player3")
                player = 3;
            if (hit.gameObject.transform.name == "Player4")
                player = 4;
            menu = true;
        }

        if (hit.gameObject.CompareTag("Bite") && cool == false)
        {
            health--;
            // The coroutine starts before cool is set, but it resets cool only after its
            // two-second wait, so the order of these two lines does not matter.
            StartCoroutine("CoolDown");
            cool = true;
        }
    }

    void OnTriggerExit(Collider hit)
    {
        if (hit.gameObject.CompareTag("Player"))
        {
            menu = false;
        }
    }

    IEnumerator CoolDown()
    {
        yield return new WaitForSeconds(2f);
        cool = false;
    }
}
