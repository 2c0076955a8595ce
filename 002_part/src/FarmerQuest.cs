/*
 * Runs the farmer NPC's quest as a static step number that Objectives advances each frame from
 * counters raised by FarmerObjectives. Starting spawns a hole at one random spot; then twelve
 * zombies must be cleared, the fence fixed and eighteen crops harvested, which completes the NPC.
 */
using UnityEngine;

public class FarmerQuest : MonoBehaviour
{

    public static bool started;

    public static int objective;
    public TextMesh text;
    public static bool fence;
    public static int zombies;
    public static int corns;
    private NPCController2 npc;
    public static bool harvest;

    public GameObject hole;
    public Transform[] randomspots;

    // Use this for initialization
    void Start()
    {
        npc = GetComponent<NPCController2>();

        // The statics outlive scene reloads, so each load of this scene restarts the quest from
        // step 0.
        started = false;
        objective = 0;
        fence = false;
        zombies = 0;
        corns = 0;
        harvest = false;

    }

    // Update is called once per frame
    void Update()
    {
        Objectives();
        // harvest turns true once 18 crops are counted, and crops destroyed before step 3 still
        // count toward that total.
        if (corns >= 18)
        {
            harvest = true;
        }
    }

    void Objectives()
    {
        if (objective == 0)
        {
            if (npc.started == true)
            {
                started = true;
                // The int overload of Random.Range excludes its upper bound, so with four spots
                // rand is 0 to 3.
                int rand = Random.Range(0, randomspots.Length);
                Instantiate(hole, randomspots[rand].position, randomspots[rand].rotation);
                Destroy(randomspots[rand].gameObject);
                objective = 1;
            }

        }
        if (objective == 1)
        {
            if (Game.language <= 1)
            {
                // The text counts down: with 5 zombies destroyed it shows 7/12.
                text.text = "Clear the dead!\n" + (12 - zombies) + "/12";
            }
            if (Game.language == 2)
            {
                text.text = "!Despeja los muertos!\n" + (12 - zombies) + "/12";
            }
            if (zombies >= 12)
            {
                objective = 2;
            }

        }


        if (objective == 2)
        {
            if (Game.language <= 1)
            {
                text.text = "Fix My Fence!";
            }
            if (Game.language == 2)
            {
                text.text = "!Aregla mi\nCerca!";
            }
            if (fence == true)
            {
                objective = 3;
            }

        }

        if (objective == 3)
        {
            if (Game.language <= 1)
            {
                text.text = "Harvest my crops!";
            }
            if (Game.language == 2)
            {
                text.text = "!Cosecha el maiz!";
            }
            if (harvest == true)
            {
                objective = 4;
                npc.complete = true;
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
