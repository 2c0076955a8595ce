/*
 * Runs the drunk NPC's quest as a static step number checked each frame against static counters:
 * gas, plus the pizza and bottle counts raised by DrunkObjectives. Gas spawns the fire, the first
 * pizza spawns the bottle set, and forty smashed bottles complete the NPC, which then asks to be
 * taken to camp.
 */
using UnityEngine;

public class DrunkQuest : MonoBehaviour
{
    public static int objective;
    public TextMesh text;
    private NPCController2 npc;
    public static bool started;
    public static int pizza;
    public static int bottles;
    public static bool gas;

    public GameObject fire;
    public Transform firepos;

    public GameObject bottlesobjs;
    public Transform bottlepos;

    // Use this for initialization
    void Start()
    {
        npc = GetComponent<NPCController2>();

    }

    // Update is called once per frame
    void Update()
    {
        Objectives();

    }

    /// <summary>
    /// The steps are sequential ifs, so one frame can advance several. Each spawning step runs only
    /// once, because objective moves past it in the same block.
    /// </summary>
    void Objectives()
    {
        if (objective == 0)
        {
            if (npc.started == true)
            {
                started = true;
                objective = 1;
            }

        }
        if (objective == 1)
        {
            if (Game.language <= 1)
            {
                text.text = "Gather some Gas!";
            }
            if (Game.language == 2)
            {
                text.text = "!Recoja Gas!";
            }
            if (gas)
            {
                Instantiate(fire, firepos.position, firepos.rotation);

                objective = 2;
            }

        }
        if (objective == 2)
        {
            if (Game.language <= 1)
            {
                text.text = "Find Pizza!";
            }
            if (Game.language == 2)
            {
                text.text = "!Encuentra Pizza!";
            }
            if (pizza >= 1)
            {
                Instantiate(bottlesobjs, bottlepos.position, bottlepos.rotation);
                objective = 3;
            }

        }

        if (objective == 3)
        {
            if (Game.language <= 1)
            {
                text.text = "Smash bottles!";
            }
            if (Game.language == 2)
            {
                text.text = "!Rompe Las Botellas!";
            }
            // bottles counts only destructions while started is true, so clearing started here
            // stops any further counting.
            if (bottles >= 40)
            {
                objective = 4;
                npc.complete = true;
                started = false;
            }

        }

        if (objective == 4)
        {
            if (Game.language <= 1)
            {
                text.text = "Take me\nTo Your Camp!";
            }
            if (Game.language == 2)
            {
                text.text = "!Llevame a\ntu Campamento!";
            }
        }
    }
}
