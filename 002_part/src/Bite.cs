/*
 * Gives a character a melee bite. For a human player in slots 1–4, Update reads that slot's two
 * static Players button flags and starts SwingTime, which shows the teeth for swingLength seconds
 * and then waits coolDown seconds before another swing is allowed, while HUD fills the cooldown
 * meter. Separately, touching a player, a player body or another zombie while zom.bite is set
 * calls healthDown with biteStrength. BiteDelay limits this contact damage to one hit every two
 * seconds. At Start, ReadCSV can override the timing and strength from an attached CSVTable and
 * sets the teeth tag that targets read as a damage tier.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class Bite : MonoBehaviour
{
    /// <summary>
    /// Cooldown meter; SwingTime sets it to 0 and HUD raises it or pins it to 1.
    /// </summary>
    public MeleeHUD hud;
    public GameObject teeth;
    public float swingLength = 1.0f;
    public float coolDown = 3.0f;
    public float biteStrength = 1f;
    public int player;
    /// <summary>
    /// Stays false from the start of a swing until SwingTime's cooldown ends, so held buttons can't
    /// stack coroutines.
    /// </summary>
    public bool canSwing = true;
    /// <summary>
    /// Contact-damage gate shared by all three OnTriggerStay branches; BiteDelay clears it.
    /// </summary>
    bool cool;
    public Zombie zom; //Bite for Zombie, cool to use for others
    public GameObject sound;

    /// <summary>
    /// True while a swing and its cooldown are running; it switches HUD from pinning the meter to
    /// ramping it.
    /// </summary>
    bool fill;
    public bool NPC;
    bool started;
    // Use this for initialization
    void Start()
    {
        started = true;
       ReadCSV();
    }

    void ReadCSV()
    {
        // Without a CSVTable the Inspector values stay and the teeth tag is left unchanged.
        CSVTable table = GetComponent<CSVTable>(); //Checks if CSV table exists

        if (table) //If it does, run these scripts . . .
        {
            //Use these words to find the values in the table
            swingLength = (float.Parse(table.Find_id("Zombie_Bite_Duration").value, CultureInfo.InvariantCulture));
            coolDown = (float.Parse(table.Find_id("Zombie_Bite_Cooldown").value, CultureInfo.InvariantCulture));
            biteStrength = (float.Parse(table.Find_id("Zombie_Bite_Strength").value, CultureInfo.InvariantCulture));

            // Only exact values map to tags: 1 Low, 2 Medium, 3 High, 4 Max. A value such as 1.5
            // leaves the teeth tag as it was. Incubator turns these tags into 0.5, 0.75, 1 and 2
            // damage.
            if (float.Parse(table.Find_id("Zombie_Bite_Strength").value, CultureInfo.InvariantCulture) == 1)
            {
                teeth.tag = "Attack_Low";
            }

            else if (float.Parse(table.Find_id("Zombie_Bite_Strength").value, CultureInfo.InvariantCulture) == 2)
            {
                teeth.tag = "Attack_Medium";
            }
            else if (float.Parse(table.Find_id("Zombie_Bite_Strength").value, CultureInfo.InvariantCulture) == 3)
            {
                teeth.tag = "Attack_High";
            }
            else if (float.Parse(table.Find_id("Zombie_Bite_Strength").value, CultureInfo.InvariantCulture) == 4)
            {
                teeth.tag = "Attack_Max";
            }

            //Changing damage levels based on table ends
        }
    }


    // Update is called once per frame
    void Update()
    {

        //For Players
        if (!NPC)
        {
            // Player numbers outside 1–4 never swing and never update the HUD.
            if (player == 1 || player == 2 || player == 3 || player == 4)
            {
                if (player == 1)
                {
                    if (Players.p1R1 && canSwing || Players.p1R2 && canSwing)
                    {
                        StartCoroutine("SwingTime");
                        // Cleared in the same frame so the button held on the next frame doesn't
                        // start a second SwingTime.
                        canSwing = false;
                    }
                }
                else if (player == 2)
                {
                    if (Players.p2R1 && canSwing || Players.p2R2 && canSwing)
                    {
                        StartCoroutine("SwingTime");
                        canSwing = false;
                    }
                }
                else if (player == 3)
                {
                    if (Players.p3R1 && canSwing || Players.p3R2 && canSwing)
                    {
                        StartCoroutine("SwingTime");
                        canSwing = false;
                    }
                }
                else if (player == 4)
                {
                    if (Players.p4R1 && canSwing || Players.p4R2 && canSwing)
                    {
                        StartCoroutine("SwingTime");
                        canSwing = false;
                    }
                }

                // Runs every frame for the slot, whether or not a swing is in progress.
                HUD();
            }
        }
    }

    void HUD()
    {
        if (hud != null)
        {
            if (fill)
            {
                // Grows 0.9 per second from 0 with no upper clamp here; with the defaults (1 s
                // swing + 3 s cooldown) it reaches about 3.6 before fill is cleared.
                hud.coolDown += (0.9f * Time.deltaTime);
            }
            else
            {
                hud.coolDown = 1;
            }
        }
    }


    IEnumerator SwingTime()
    {
        if (started)
        {
            // The teeth object carries the Attack_ tag, so hits only land while it is active.
            teeth.SetActive(true); //Activate Teeth
            // The zombie-on-zombie branch of OnTriggerStay needs zom.bite to be true.
            if (zom != null)
            { zom.bite = true; }

            fill = true;
            if (hud != null)
            { hud.coolDown = 0; } //Reset Cooldown

            yield return new WaitForSeconds(swingLength); //Swing length based on CSV

            teeth.SetActive(false);
            
            // Total lockout is swingLength + coolDown, e.g. 1 + 3 = 4 s with the defaults.
            yield return new WaitForSeconds(coolDown); //Teeth deactivate and cooldown based on CSV

            canSwing = true;
            fill = false;
        }
    }

    /// <summary>
    /// Called on every physics step while overlapping, so the cool flag is what keeps damage to one
    /// hit per BiteDelay.
    /// </summary>
    void OnTriggerStay(Collider player) //On bump . . .
    {
        // Whichever branch matches first sets cool, so the later branches skip during that same
        // call.
        if (player.CompareTag("Player") && !cool) //If bumped is a player, do damage
        {
            player.SendMessage("healthDown", biteStrength); //If player has this script, subtract health
            StartCoroutine("BiteDelay");
            cool = true;

            if (zom != null)
            {
                zom.bite = true;
                // The sound is spawned only when zom is set; the zombie branch checks sound
                // instead.
                Instantiate(sound, transform.position, Quaternion.identity);
            }
        }

        if (player.CompareTag("PlayerBody") && !cool) //If bumped is a player, do damage
        {
            player.SendMessage("healthDown", biteStrength); //If player has this script, subtract health
            StartCoroutine("BiteDelay");
            cool = true;

            if (zom != null)
            {
                zom.eat = true;
                Instantiate(sound, transform.position, Quaternion.identity);
            }
        }

        // Zombies are hit only while zom.bite is true, which SwingTime or an earlier player bite
        // sets.
        if (teeth != null && player.CompareTag("Zombie") && !cool && zom != null && zom.bite) //Zombie eat zombie
        {
            player.SendMessage("healthDown", biteStrength); //If player has this script, subtract health
            StartCoroutine("BiteDelay");
            cool = true;

            if (sound != null)
            {
                Instantiate(sound, transform.position, Quaternion.identity);
            }
        }
    }

    void OnTriggerExit(Collider player)
    {
    }

    /// <summary>
    /// A fixed 2 s gate that does not depend on coolDown.
    /// </summary>
    IEnumerator BiteDelay()
    {
        yield return new WaitForSeconds(2f);
        cool = false;
    }
}
