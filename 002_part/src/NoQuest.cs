/*
 * Sets up an NPC with no quest. It is marked complete at once and may be moved to one of several
 * spawn markers. Each frame it shows a plea to be taken to camp, or a different line when flagged
 * as the mountain man.
 */
using UnityEngine;

public class NoQuest : MonoBehaviour
{

    public TextMesh text;
    private NPCController2 npc;
    public GameObject[] spot;
    public bool notrandom;
    int rand;
    public bool mountainMan;

    // Use this for initialization

    void Start()
    {
        npc = GetComponent<NPCController2>();
        npc.complete = true;


        // Each draw picks a marker, moves the NPC there and destroys the marker, and a null entry
        // leads to another draw. At most three random draws are made; if all of them land on null
        // entries, the NPC keeps its placed position.
        if (spot != null && notrandom == false)
        {
            // The int Random.Range excludes its upper bound, so rand is always a valid index.
            rand = Random.Range(0, spot.Length);
            if ( spot[rand] != null)
            {
                transform.position = spot[rand].transform.position;
                Destroy(spot[rand]);



            }
            else
            {
                rand = Random.Range(0, spot.Length);
                if (spot[rand] != null)
                {
                    transform.position = spot[rand].transform.position;
                    Destroy(spot[rand]);

                }
                else
                {
                    if (spot[rand] != null)
                    {
                        transform.position = spot[rand].transform.position;
                        Destroy(spot[rand]);

                    }
                    else
                    {
                        rand = Random.Range(0, spot.Length);
                        if (spot[rand] != null)
                        {
                            transform.position = spot[rand].transform.position;
                            Destroy(spot[rand]);

                        }
                    }
                }
            }

        }

    }
     
    // Update is called once per frame
    void Update()
    {
        // The text is rewritten every frame, so a language change shows at once.
        if (mountainMan)
        {
            if (Game.language <= 1)
            {
                text.text = "You have a better\nhandle on things,\nyou should lead!";
            }
            if (Game.language == 2)
            {
                text.text = "!Eres mejor que yo\nMejor guias tu!";
            }

        }
        else
        {
            if (Game.language <= 1)
            {
                text.text = "Please Take me\nTo Your Camp!";
            }
            if (Game.language == 2)
            {
                text.text = "!Porfavor Llevame a\ntu Campamento!";
            }

        }
    }
}
