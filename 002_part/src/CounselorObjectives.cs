/*
 * Marks a scene object as a counselor-quest mushroom or kid and reports it to CounselorQuest's
 * static counters when it is destroyed. Mushrooms also show a detached guide arrow while the quest
 * runs.
 */
using UnityEngine;

public class CounselorObjectives : MonoBehaviour
{


    public bool mushroom;
    public bool kid;

    public GameObject arrow;

    void Awake()
    {


        if (mushroom)
        {

            // Unparenting keeps the arrow in place and upright as the mushroom moves, and keeps it
            // alive when the mushroom is destroyed.
            arrow.transform.parent = null;
            arrow.transform.rotation = Quaternion.identity;

        }
    }

    // Use this for initialization
    void Start()
    {

        if (CounselorQuest.started == true && mushroom == true && CounselorQuest.mushrooms < 6)
        {
            if (arrow.activeSelf == false)
            {
                arrow.SetActive(true);
            }
        }

    }

    void OnDestroy()
    {
        if (kid == true)
        {
            // A kid counts as saved only when destroyed strictly inside the square from -30 to 30
            // on X and Z; at x = 30 it fails.
            if (transform.position.x > -30 && transform.position.x < 30 && transform.position.z > -30 && transform.position.z < 30)
            {
                CounselorQuest.taken = true;
                CounselorQuest.kids++;
            }
            else
            {
                CounselorQuest.failed = true;

            }
        }

        if (mushroom == true && CounselorQuest.started == true)
        {
            CounselorQuest.mushrooms++;
        }


    }
}
