/*
 * Holds static game-wide counters and a component that adds to them. On its first frame, and only
 * while Monolith.endgame is false, a Tracker adds one to the TrackTotal counter for each flag
 * ticked on it and then removes itself. Each tracked object is therefore counted once per spawn.
 */
using UnityEngine;

public class TrackTotal : MonoBehaviour {

    /// <summary>
    /// Static, so every Tracker adds to the same totals; nothing shown here resets them.
    /// </summary>
    public static int zombies;
    public static int food;
    public static int resources;
    public static int bones;
    public static int treescut;
    public static int trees;
    public static int herd;
    public static int shots;
    public static int landed;
    public static int lives;

    void Start()
    {
    }

    void Update()
    {
    }
}

public class Tracker : MonoBehaviour {

    public bool zombies;
    public bool food;
    public bool resources;
    public bool bones;
    public bool treescut;
    public bool trees;
    public bool herd;
    public bool shots;
    public bool landed;
    public bool lives;

    void Start () {

        // When endgame is true, the component counts nothing and is not destroyed.
        if (!Monolith.endgame)
        {
            if (zombies)
            {
                TrackTotal.zombies += 1;
                // Destroy is deferred to the end of the frame, so the checks below still run: a
                // Tracker with zombies and food both ticked adds one to each.
                Destroy(this);
            }
            if (food)
            {
                TrackTotal.food += 1;
                Destroy(this);
            }
            if (resources)
            {
                TrackTotal.resources += 1;
                Destroy(this);
            }
            if (bones)
            {
                TrackTotal.bones += 1;
                Destroy(this);
            }
            if (treescut)
            {
                TrackTotal.treescut += 1;
                Destroy(this);
            }
            if (trees)
            {
                TrackTotal.trees += 1;
                Destroy(this);
            }
            if (herd)
            {
                TrackTotal.herd += 1;
                Destroy(this);
            }
            if (shots)
            {
                TrackTotal.shots += 1;
                Destroy(this);
            }
            if (landed)
            {
                TrackTotal.landed += 1;
                Destroy(this);
            }
            if (lives)
            {
                TrackTotal.lives += 1;
                Destroy(this);
            }
        }
    }
}
