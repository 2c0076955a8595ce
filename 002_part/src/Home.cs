/*
 * Holds the camp's static stock, level and health, loaded once from the CSV for a new game and
 * reloaded when reset is set. Each frame it clamps resource to 0..9999 and food to 0..999. While
 * any player is building or placing before the last 15 seconds of the herd countdown, it shows the
 * ghost bubble and planks instead of the solid ones.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Home : MonoBehaviour
{

    public static int resource = 0;
    public static int level = 1;

    public static int food;

    public static float health = 3;
    public static float healthMax = 3;

    public static bool started = false;

    public static bool building;

    public static bool reset = false;

    public static bool moved = false;

    public static bool bed = false;

    public GameObject bubble;
    public GameObject bubbleGhost;

    public GameObject planks;
    public GameObject ghostplanks;

    // Use this for initialization
    void Start()
    {
        if (started == false && Game.newGame == true)
        {
            ReadCSV();

            started = true;
        }

        // Health is refilled to three per level, up to level 3. Higher levels leave health as it
        // is.
        if (level <= 1)
        {
            healthMax = 3;
            health = 3;
        }
        if (level == 2)
        {
            healthMax = 6;
            health = 6;
        }
        if (level == 3)
        {
            healthMax = 9;
            health = 9;

        }
    }

    void ReadCSV()
    {
        CSVTable table = transform.GetComponent<CSVTable>();
        if (table)
        {
            resource = int.Parse(table.Find_id("Home_Resource").value);
            food = int.Parse(table.Find_id("Home_Food").value);
            level = int.Parse(table.Find_id("Home_Level").value);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (resource > 9999)
        {
            resource = 9999;
        }

        if (food > 999)
        {
            food = 999;
        }

        // reset is a one-shot flag. It reloads CSV values, which also requires a CSVTable on this
        // object.
        if (reset == true)
        {
            ReadCSV();
            reset = false;
        }

        if (level < 1)
        {
            level = 1;
        }

        // Any of the four player build flags, or an active placement, counts as building.
        if (PlayerManager.p1Build == true || PlayerManager.p2Build == true || PlayerManager.p3Build == true || PlayerManager.p4Build == true)
        {
            building = true;
        }
        else if (Place.placing == true)
        {
            building = true;
        }
        else
        {
            building = false;
        }

        // Null checks let scenes leave any of the four objects unassigned.
        if (building == true && HerdSystem.time > 15)
        {
            if (bubbleGhost != null && bubbleGhost.activeSelf == false)
            {
                bubbleGhost.SetActive(true);
            }

            if (bubble != null && bubble.activeSelf == true)
            {
                bubble.SetActive(false);
            }

            if (planks != null && planks.activeSelf == true)
            {
                planks.SetActive(false);
            }

            if (ghostplanks != null && ghostplanks.activeSelf == false)
            {
                ghostplanks.SetActive(true);
            }
        }
        else
        {
            if (bubbleGhost != null && bubbleGhost.activeSelf == true)
            {
                bubbleGhost.SetActive(false);
            }

            if (bubble != null && bubble.activeSelf == false)
            {
                bubble.SetActive(true);
            }

            if (planks != null && planks.activeSelf == false)
            {
                planks.SetActive(true);
            }

            if (ghostplanks != null && ghostplanks.activeSelf == true)
            {
                ghostplanks.SetActive(false);
            }
        }

        if (resource < 0)
        {
            resource = 0;
        }
        if (food < 0)
        {
            food = 0;
        }
    }

}
