/*
 * Moves a shared camera target between indexed map nodes and can build those nodes itself as a
 * random chain of prefabs. Static fields carry the current map, target map, remembered world
 * position and last handled scene across scene loads. Other scripts set targetMap; this Update
 * then sets the objective, moves camTarget onto map[targetMap] and, on the next frame, commits
 * currentMap. When generate is set, Update adds one piece per frame and LateUpdate caps open ends
 * once the size budget reaches zero, then sets started. Reaching map 0 can revive every player
 * through MapChooser's death flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Globalization;


public class MapManager : MonoBehaviour
{
    public Transition transition;
    public ObjectiveZoom zoom;
    /// <summary>
    /// Map index to return to when scene 2 loads; recorded by ResetPosition while one of the listed
    /// other scenes is active.
    /// </summary>
    public static int worldPos;
    public static int currentMap;
    /// <summary>
    /// Build index last handled by ResetPosition, so each scene change is processed once.
    /// </summary>
    public static int currentscene = 0;
    public static int targetMap;
    public Transform camTarget;
    /// <summary>
    /// Map nodes indexed by map number; the generator fills it in placement order, so it needs room
    /// for every piece or the write throws.
    /// </summary>
    public Transform[] map;
    
    /// <summary>
    /// Next free slot in map, also used as each generated piece's name.
    /// </summary>
    private int currentsize;
    private int lastplaced;
    /// <summary>
    /// True once Objective.task has been set for the current move.
    /// </summary>
    private bool setObj;
    /// <summary>
    /// Latch that makes the map-0 revive run once per arrival.
    /// </summary>
    private bool reset;

    public bool generate;

    public GameObject[] Entrance;
    public GameObject[] Straight;
    public GameObject[] Turn;
    public GameObject[] TwoEntry;
    public GameObject[] ThreeEntry;
    
    public GameObject[] End;
    public GameObject[] Exit;
    public int size;
    /// <summary>
    /// Value of size right after the entrance is placed; the early branch compares against it.
    /// </summary>
    int sizeMax;
    bool entrance;
    bool playerReset;
    bool taken;

    /// <summary>
    /// Straights placed since the last two-entry or turn piece.
    /// </summary>
    int straights;

    /// <summary>
    /// Maximum straights in a row.
    /// </summary>
    int randomize;
    /// <summary>
    /// Ranges from 0 to 9; values below 3, three in ten, enable the three-entry branch near the
    /// start.
    /// </summary>
    int skip;
    public static bool started;
    bool exitplaced;

    void Awake()
    {
        skip = UnityEngine.Random.Range(0, 10);
        
        // Generation counts as unfinished in every new scene until EndZone sets this.
        started = false;
        

        // Integer Random.Range excludes its upper bound, so Range(1, 2) always gives 1.
        randomize = UnityEngine.Random.Range(1, 2);
    }
    void Start()
    {
        
        // Scene position is restored only after the cutscene has started.
        if (Cutscene.started)
        {
            ResetPosition();
        }
        
        
    }
    void ResetPosition()
    {
        // Runs once per scene change: scene 2 returns the camera to worldPos, and other scenes
        // reset the target to 0 and record a world position; for example, scene 12 stores 9, so
        // the next load of scene 2 targets map[9].
        if (SceneManager.GetActiveScene().buildIndex != currentscene)
        {
            if (SceneManager.GetActiveScene().buildIndex == 2) //home
            {
                targetMap = worldPos;
                // If the camera target has to move, currentMap is left unchanged and Update
                // commits it on a later frame once the positions match.
                if (camTarget.position != map[targetMap].position)
                {
                    camTarget.position = map[targetMap].position;
                }
                else
                {
                    currentMap = targetMap;
                    setObj = false;
                    
                }
            }
            
            
            else {
                // Build indexes not listed below keep the previous worldPos.
                targetMap = 0;
                if(SceneManager.GetActiveScene().buildIndex == 3 || SceneManager.GetActiveScene().buildIndex == 10 || SceneManager.GetActiveScene().buildIndex == 11 )
                {
                    worldPos = 1;
                }
                if(SceneManager.GetActiveScene().buildIndex == 4 || SceneManager.GetActiveScene().buildIndex == 12 || SceneManager.GetActiveScene().buildIndex == 13)
                {
                    worldPos = 9;
                }
                if (SceneManager.GetActiveScene().buildIndex == 5 || SceneManager.GetActiveScene().buildIndex == 14 || SceneManager.GetActiveScene().buildIndex == 15)
                {
                    worldPos = 88;
                }
                if (SceneManager.GetActiveScene().buildIndex == 6)
                {
                    worldPos = 18;
                }
                if (SceneManager.GetActiveScene().buildIndex == 7)
                {
                    worldPos = 16;
                }
                if (SceneManager.GetActiveScene().buildIndex == 8)
                {
                    worldPos = 124;
                }
                if (SceneManager.GetActiveScene().buildIndex == 9)
                {
                    worldPos = 61;
                }
            }
            
           
            currentscene = SceneManager.GetActiveScene().buildIndex;
        }
    }

    void Generator()
    {
        // The first call places an Entrance at the manager's own pose in slot 0, spends one unit
        // of size and fixes sizeMax.
        if (!entrance)
        {
            GameObject g = Instantiate(Entrance[UnityEngine.Random.Range(0, Entrance.Length)]);
            g.transform.parent = transform;
            map[currentsize] = g.transform;
            g.transform.name = (currentsize).ToString();
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            currentsize += 1;
            if (size != 0)
            {
                size -= 1;
                sizeMax = size;
            }
            
            
            entrance = true;
        }
        else
        {
            // Near the start, with skip below 3, a straight is followed by a three-entry piece;
            // later pieces alternate between straights and two-entry pieces, and the last is a
            // straight or a turn. With size 6 and no early branch: Entrance leaves 5, then
            // Straight, TwoEntry, Straight, TwoEntry, Straight brings size to 0.
            if(size >= sizeMax - randomize && skip < 3)
            {
                
                // Each piece is placed on the object named Entry, which is then destroyed so a
                // later search finds another opening; with no Entry found, nothing is placed and
                // size is unchanged.
                GameObject g = GameObject.Find("Entry");
                if (g)
                {
                    
                    if (straights < randomize)
                    {
                        GameObject j = Instantiate(Straight[UnityEngine.Random.Range(0, Straight.Length)], g.transform.position, g.transform.rotation);
                        j.transform.parent = transform;
                        map[currentsize] = j.transform;
                        j.transform.name = (currentsize).ToString();

                        currentsize += 1;
                        Destroy(g);
                        size -= 1;
                        straights += 1;
                    }
                    else
                    {

                        // straights is not reset here, so the piece after a three-entry is never a
                        // straight.
                        GameObject j = Instantiate(ThreeEntry[UnityEngine.Random.Range(0, ThreeEntry.Length)], g.transform.position, g.transform.rotation);
                        j.transform.parent = transform;
                        map[currentsize] = j.transform;
                        j.transform.name = (currentsize).ToString();

                        currentsize += 1;
                        Destroy(g);
                        size -= 1;
                       
                    }
                }

            }
            else
            {
                if (size >= 2)
                {
                    GameObject g = GameObject.Find("Entry");
                    if (g)
                    {
                        if (straights < randomize)
                        {
                            GameObject j = Instantiate(Straight[UnityEngine.Random.Range(0, Straight.Length)], g.transform.position, g.transform.rotation);
                            j.transform.parent = transform;
                            map[currentsize] = j.transform;
                            j.transform.name = (currentsize).ToString();
                           
                            currentsize += 1;
                            Destroy(g);
                            size -= 1;
                            straights += 1;
                        }
                        else
                        {

                            // A two-entry piece ends the straight run.
                            GameObject j = Instantiate(TwoEntry[UnityEngine.Random.Range(0, TwoEntry.Length)]);
                            j.transform.parent = transform;
                            map[currentsize] = j.transform;
                            j.transform.name = (currentsize).ToString();
                            if (g)
                            {
                                j.transform.position = g.transform.position;
                                j.transform.rotation = g.transform.rotation;
                            }

                            currentsize += 1;
                            Destroy(g);
                            size -= 1;
                            straights = 0;
                        }
                    }
                }
                else if (size == 1)
                {
                    // The final piece takes the Entry pose if one is found, otherwise it keeps the
                    // prefab's own pose; size still drops to 0.
                    GameObject g = GameObject.Find("Entry");
                    if (straights < randomize)
                    {
                        GameObject j = Instantiate(Straight[UnityEngine.Random.Range(0, Straight.Length)]);
                        j.transform.parent = transform;
                        map[currentsize] = j.transform;
                        j.transform.name = (currentsize).ToString();
                        if (g)
                        {
                            j.transform.position = g.transform.position;
                            j.transform.rotation = g.transform.rotation;
                        }

                        currentsize += 1;
                        Destroy(g);
                        size -= 1;
                        straights += 1;
                    }
                    else
                    {
                        GameObject j = Instantiate(Turn[UnityEngine.Random.Range(0, Turn.Length)]);
                        j.transform.parent = transform;
                        map[currentsize] = j.transform;
                        j.transform.name = (currentsize).ToString();
                        if (g)
                        {
                            j.transform.position = g.transform.position;
                            j.transform.rotation = g.transform.rotation;
                        }

                        currentsize += 1;
                        Destroy(g);
                        size -= 1;
                        straights = 0;
                    }
                }
            }
           
            
            
            
        }
    }

    void EndZone()
    {
        // Once size is 0, the first open Entry gets an Exit and each later one an End cap, one per
        // frame, until none remains and started is set.
        if(size == 0)
        {
            GameObject g = GameObject.Find("Entry");
            if (g)
            {
                if (!exitplaced)
                {

                    GameObject t = Instantiate(Exit[UnityEngine.Random.Range(0, Exit.Length)]);
                    t.transform.parent = transform;
                    map[currentsize] = t.transform;
                    t.transform.name = (currentsize).ToString();
                    t.transform.position = g.transform.position;
                    t.transform.rotation = g.transform.rotation;
                    exitplaced = true;
                }
                else
                {
                    GameObject t = Instantiate(End[UnityEngine.Random.Range(0, End.Length)]);
                    t.transform.parent = transform;
                    map[currentsize] = t.transform;
                    t.transform.name = (currentsize).ToString();
                    t.transform.position = g.transform.position;
                    t.transform.rotation = g.transform.rotation;
                }
                currentsize += 1;
                Destroy(g);
            }
            else
            {
                started = true;
            }
           
           
            
        }
       
    }

    void ReadCSV()
    {
        CSVTable tb = transform.GetComponent<CSVTable>();
        if (tb)
        {
            // A Players_Reset value above 0 enables reviving all players at map 0; the invariant
            // culture makes a dot decimal read the same in every locale, and an unparsable value
            // throws.
            if (float.Parse(tb.Find_id("Players_Reset").value, CultureInfo.InvariantCulture) > 0)
            {
                playerReset = true;
            }
            else
            {
                playerReset = false;
            }
        }
    }
    /// <summary>
    /// Zooms the objective view to (0, 0, 0.4) for two seconds, then restores the zoom's start
    /// values and allows the objective to be set again.
    /// </summary>
    IEnumerator ShowObjective()
    {
       
        zoom.targetXPos = 0;
        zoom.targetYPos = 0;
        zoom.targetZPos = 0.4f;
        yield return new WaitForSeconds(2);
        zoom.targetXPos = zoom.startX;
        zoom.targetYPos = zoom.startY;
        zoom.targetZPos = zoom.startZ;
        setObj = false;
    }
    void LateUpdate()
    {
        
        if (generate)
        {
            
            // Runs after Update, so caps are added only after that frame's generator step.
            EndZone();
            
        }
       
    }

    void Update()
    {
        if (generate)
        {
            
            Generator();
           
           
        }
       
        // A move takes two frames: the first sets the objective and moves camTarget onto the node,
        // and the next sees equal positions and commits currentMap; an empty slot leaves the move
        // pending.
        if (targetMap != currentMap)
        {
            
            if(!setObj)
            {
                Objective.task = targetMap;
                setObj = true;
            }
            if (map[targetMap] != null)
            {
                if (camTarget.position != map[targetMap].position)
                {
                    camTarget.position = map[targetMap].position;
                }
                else
                {
                    currentMap = targetMap;
                    setObj = false;
                   
                }
            }
           
        }

        // Arriving at map 0 revives all four players when playerReset is on, once per arrival;
        // moving to any map above 0 rearms it.
        if (currentMap == 0 && !reset)
        {
            if (playerReset)
            {
                MapChooser.player1Dead = false;
                MapChooser.player2Dead = false;
                MapChooser.player3Dead = false;
                MapChooser.player4Dead = false;
            }
            setObj = false;
            reset = true;
        }
        if (currentMap > 0)
        {
            reset = false;
        }
    }
}
