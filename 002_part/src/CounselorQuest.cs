/*
 * Runs the counselor NPC's quest as a static step number that Objectives advances each frame from
 * static counters raised by CounselorObjectives. The steps are start, wood, a mushroom, the kids,
 * then a request to be taken to camp, each with its prompt in the chosen language.
 */
using UnityEngine;

public class CounselorQuest : MonoBehaviour
{
    public static bool started;

    public static int objective;
    public TextMesh text;
    private NPCController2 npc;
    public static int wood;
    public static int mushrooms;
    public static bool taken;
    public static int kids;
    public static bool failed;
    public static bool allsaved;

    public GameObject kidsobj;
    public GameObject buskids;
    public Transform kidspos;

    // Use this for initialization
    void Start()
    {
        // A static objective outlives a scene reload, so a scene loaded at step 3 resets the kid
        // counters and redoes the kid swap here.
        if (objective == 3)
        {
            failed = false;
            allsaved = false;

            kids = 0;
            Destroy(buskids);
            Instantiate(kidsobj, kidspos.position, kidspos.rotation);
            Destroy(kidspos.gameObject);

        }



        // Update's first Objectives call reads npc.started and writes npc.complete, so this object
        // needs an NPCController2.
        npc = GetComponent<NPCController2>();
    }

    // Update is called once per frame
    void Update()
    {

        Objectives();
        // Once three kids are counted, allsaved turns true and stays so until Start resets it at
        // step 3.
        if (kids >= 3)
        {
            allsaved = true;
        }

        if (CharacterSelect.counselor || Monolith.endgame)
        {
            Destroy(buskids);


        }
    }





    /// <summary>
    /// The steps are plain ifs in rising order, so one frame can pass through several. For example,
    /// with wood already 1 when step 1 begins, step 2 runs in the same frame.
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
            // Language 0 or 1 shows English and 2 shows Spanish; any other value leaves the old
            // text.
            if (Game.language <= 1)
            {
                text.text = "Gather wood!";
            }
            if (Game.language == 2)
            {
                text.text = "!Recoja leña!";
            }
            if (wood >= 1)
            {
                objective = 2;
            }

        }


        if (objective == 2)
        {
            if (Game.language <= 1)
            {
                text.text = "Gather Mushroom!";
            }
            if (Game.language == 2)
            {
                text.text = "!Recoja hongo!";
            }
            if (mushrooms >= 1)
            {
                Destroy(buskids);
                Instantiate(kidsobj, kidspos.position, kidspos.rotation);
                Destroy(kidspos.gameObject);
                objective = 3;
            }

        }

        if (objective == 3)
        {
            if (!failed)
            {
                if (Game.language <= 1)
                {
                    text.text = "Save The Kids!";
                }
                if (Game.language == 2)
                {
                    text.text = "!Salva los ninos!";
                }
            }
            else
            {
                text.text = "...";
            }

            // taken is set by the first kid destroyed inside the safe area, which ends the step
            // even if other kids failed.
            if (taken)
            {
                objective = 4;
                started = false;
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
