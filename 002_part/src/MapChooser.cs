/*
 * Acts as a selectable map node: characters standing in its trigger are flagged, and once every
 * needed living player is inside, it sends MapManager to this node's level. Update re-evaluates
 * each frame from those flags and the shared static death flags. It drives the player markers, the
 * light and the per-player indicator objects, and enables the trigger only near the camera. Levels
 * of 137 and above act instead as locked nodes, opened by a rising bar when the matching character
 * flag is set. OnTriggerStay sets the presence flags; OnTriggerExit and OnEnable clear them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapChooser : MonoBehaviour
{
    
    /// <summary>
    /// When set, Start replaces level with a random value from levelMin to levelMax, both ends
    /// included.
    /// </summary>
    public bool random;
    /// <summary>
    /// Map index this node sends MapManager to; values of 137 and above switch to locked-node
    /// handling, and 137 to 140 each tie the unlock to one CharacterSelect flag.
    /// </summary>
    public int level;
    public int levelMin;
    public int levelMax;
    
    /// <summary>
    /// Whether the object named Player1 to Player4 is inside the trigger; every launch clears all
    /// four.
    /// </summary>
    private bool playerOne;
    private bool playerTwo;
    private bool playerThree;
    private bool playerFour;
    /// <summary>
    /// Light object shown while a living player waits on a node other than the current map.
    /// </summary>
    public GameObject luz;
    public GameObject markers;
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    /// <summary>
    /// Shown per living player when more than one player is needed.
    /// </summary>
    public GameObject marker1;
    public GameObject marker2;
    public GameObject marker3;
    public GameObject marker4;
    /// <summary>
    /// When set, Update turns the light back on whenever any of the four presence flags is false.
    /// </summary>
    public bool lit;

    /// <summary>
    /// Shared death flags, starting true so every player counts as dead until MapManager revives
    /// them on reaching map 0 with player reset enabled; a dead player's slot never blocks a
    /// launch.
    /// </summary>
    public static bool player1Dead = true;
    public static bool player2Dead = true;
    public static bool player3Dead = true;
    public static bool player4Dead = true;

    /// <summary>
    /// Shared count of players that must be accounted for before a launch; values outside 1 to 4
    /// match no launch branch, though markers still follow the death flags.
    /// </summary>
    public static int neededPlayers;
    /// <summary>
    /// Rogue nodes take level from their grandparent's name and keep their collider state
    /// regardless of camera distance.
    /// </summary>
    public bool rogue;
    BoxCollider col;
    GameObject cam;
    
    /// <summary>
    /// While set, every non-rogue node disables its trigger.
    /// </summary>
    public static bool loading;
    /// <summary>
    /// Lock object and the bar inside it whose local y follows pos.
    /// </summary>
    public GameObject locked;
    public GameObject lockbar;
    /// <summary>
    /// Lock bar height: starts at -0.2 and rises 1 unit per second of trigger contact, so the lock
    /// is destroyed after about 0.85 seconds, once pos reaches 0.65.
    /// </summary>
    float pos = -0.2f;
    void OnDestroy()
    {
        // Clears the shared loading flag when this node is destroyed, letting the remaining nodes
        // re-enable their triggers.
        loading = false;
    }
    void Start()
    {
       
        // The lock starts hidden; OnTriggerStay shows it while a Player-tagged object is inside.
        if (locked && locked.activeSelf)
        {
            locked.SetActive(false);
        }
        
        // Root object named Cameras; its distance to this node gates the trigger in Update.
        cam = GameObject.Find("/Cameras");
        // Starting with all four players dead after the cutscene has begun sends the map back to 0
        // after three seconds if a different map was targeted.
        if (player1Dead && player2Dead && player3Dead && player4Dead && Cutscene.started)
        {
            if (MapManager.targetMap != 0)
            {
                StartCoroutine("AllDead");
            }
            playerOne = false;
            playerTwo = false;
            playerThree = false;
            playerFour = false;
        }
        if (random)
        {
            // Integer Random.Range excludes its upper bound, hence the +1: levelMin 5 and levelMax
            // 8 give 5, 6, 7 or 8.
            level = Random.Range(levelMin, levelMax + 1);
        }
        if (rogue)
        {
            // Runs after the random pick, so rogue overrides it; the grandparent's name must parse
            // as an int or a FormatException is thrown. MapManager names each generated piece with
            // its index in map, so a node two levels below piece "12" gets level 12.
            level = int.Parse(transform.parent.parent.name);
        }
        // Fetched here, so col must exist on this object before the first Update reads it.
        col = GetComponent<BoxCollider>();
    }

    void OnEnable()
    {
        // Clears presence so a re-enabled node does not launch from stale flags.
        playerOne = false;
        playerTwo = false;
        playerThree = false;
        playerFour = false;
        
    }
    /// <summary>
    /// Waits three seconds, then targets map 0; MapManager's Update then moves the camera target
    /// there.
    /// </summary>
    IEnumerator AllDead()
    {
        yield return new WaitForSeconds(3f);
        MapManager.targetMap = 0;
    }

    void Update()
    {
        // Non-rogue triggers work only within 75 units of the camera and while no load is in
        // progress, so distant nodes cannot be entered.
        if (!rogue)
        {
            float dist = Vector3.Distance(cam.transform.position, transform.position);
            if (dist <= 75 && !loading)
            {
                if (!col.enabled)
                    col.enabled = true;
            }
            else
            {
                if (col.enabled)
                    col.enabled = false;
            }
        }

        
        // Whichever player number PlayerManager.chosenOne holds is marked dead on every frame, so
        // that player never counts as needed.
        if (PlayerManager.chosenOne == 1)
        {
            player1Dead = true;
        }
        if (PlayerManager.chosenOne == 2)
        {
            player2Dead = true;
        }
        if (PlayerManager.chosenOne == 3)
        {
            player3Dead = true;
        }
        if (PlayerManager.chosenOne == 4)
        {
            player4Dead = true;
        }
        
        // Single-player mode launches as soon as Player1 is inside and hides all four markers.
        if (neededPlayers == 1)
        {
            if (playerOne == true)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            // A dead sole player clears presence and, after the cutscene has started, sets off the
            // return to map 0.
            if (player1Dead)
            {
                if (MapManager.targetMap != 0 && Cutscene.started)
                {
                   
                    StartCoroutine("AllDead");
                }
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            marker1.SetActive(false);
            marker2.SetActive(false);
            marker3.SetActive(false);
            marker4.SetActive(false);
        }
        else
        {
            // With more than one player needed, each marker shows whether that player is alive;
            // the branches below hide the markers beyond the needed count.
            if (player1Dead)
            {
                marker1.SetActive(false);
            }
            else
            {
                marker1.SetActive(true);
            }
            if (player2Dead)
            {
                marker2.SetActive(false);
            }
            else
            {
                marker2.SetActive(true);
            }
            if (player3Dead)
            {
                marker3.SetActive(false);
            }
            else
            {
                marker3.SetActive(true);
            }
            if (player4Dead)
            {
                marker4.SetActive(false);
            }
            else
            {
                marker4.SetActive(true);
            }
        }

        
        // Each case launches when every needed player is either inside or dead and at least one of
        // them is inside: with two needed, Player1 in and Player2 dead launches, while both dead
        // does not.
        if (neededPlayers == 2)
        {
            marker3.SetActive(false);
            marker4.SetActive(false);
            if (playerOne && playerTwo)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && player2Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && player2Dead)
            {
                if (MapManager.targetMap != 0 && Cutscene.started)
                {
                    StartCoroutine("AllDead");
                }
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
        }
        
        // Three needed: the seven combinations below cover every mix of present and dead players
        // except all three dead.
        if (neededPlayers == 3)
        {
            marker4.SetActive(false);
            if (playerOne && playerTwo && playerThree)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo && playerThree)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
           
            if (playerOne && player2Dead && playerThree)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            
            if (playerOne && playerTwo && player3Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            
            if (playerOne && player2Dead && player3Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo && player3Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && player2Dead && playerThree)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            // All three dead after the cutscene started: presence is cleared, and a non-zero
            // target is reset to 0 after three seconds.
            if (player1Dead && player2Dead && player3Dead && Cutscene.started)
            {
                if (MapManager.targetMap != 0)
                {
                    StartCoroutine("AllDead");
                }
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
        }
       
        // Four needed: fifteen combinations, one per non-empty set of present players with the
        // rest dead; for example, Player2 and Player4 inside with Player1 and Player3 dead matches
        // the player1Dead, playerTwo, player3Dead, playerFour case.
        if (neededPlayers == 4)
        {
            if (playerOne && playerTwo && playerThree && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo && playerThree && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && player2Dead && playerThree && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && playerTwo && player3Dead && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }

            if (playerOne && playerTwo && playerThree && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }

            if (player1Dead && player2Dead && playerThree && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo && player3Dead && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo && playerThree && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && player2Dead && player3Dead && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && player2Dead && playerThree && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && playerTwo && player3Dead && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (playerOne && player2Dead && player3Dead && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && playerTwo && player3Dead && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && player2Dead && playerThree && player4Dead)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && player2Dead && player3Dead && playerFour)
            {
                MapManager.targetMap = level;
                CameraPan.zoom = false;
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
            if (player1Dead && player2Dead && player3Dead && player4Dead && Cutscene.started)
            {
                if (MapManager.targetMap != 0)
                {
                    StartCoroutine("AllDead");
                }
                playerOne = false;
                playerTwo = false;
                playerThree = false;
                playerFour = false;
            }
        }
       
        // The light turns on while any living player is inside, but not when this node is already
        // the current map.
        if (playerOne && !player1Dead
            || playerTwo && !player2Dead
            || playerThree && !player3Dead
            || playerFour && !player4Dead)
        {
            if (!luz.activeSelf && level != MapManager.currentMap)
            {
                luz.SetActive(true);
            }
            
        }
        else
        {
            if (luz.activeSelf)
            {
                luz.SetActive(false);
            }
        }
        // With lit set, the light is turned back on here even after the check above switched it
        // off, unless all four presence flags are true.
        if (!playerOne || !playerTwo || !playerThree || !playerFour) {
            if (!lit)
            {
                if (luz.activeSelf)
                {
                    luz.SetActive(true);
                }
            }
            else
            {
                if (!luz.activeSelf)
                {
                    luz.SetActive(true);
                }
            }
        }
        // Each indicator p1 to p4 mirrors the matching presence flag and is toggled only on
        // change.
        if (playerOne)
        {
            if (!p1.activeSelf)
            {
                p1.SetActive(true);

            }
            
        }
        else
        {
            if (p1.activeSelf)
            {
                p1.SetActive(false);
            }
        }
        if (playerTwo)
        {
            if (!p2.activeSelf)
            {
                p2.SetActive(true);
            }

        }
        else
        {
            if (p2.activeSelf)
            {
                p2.SetActive(false);
            }
        }
        if (playerThree)
        {
            if (!p3.activeSelf)
            {
                p3.SetActive(true);
            }

        }
        else
        {
            if (p3.activeSelf)
            {
                p3.SetActive(false);
            }
        }
        if (playerFour)
        {
            if (!p4.activeSelf)
            {
                p4.SetActive(true);
            }

        }
        else
        {
            if (p4.activeSelf)
            {
                p4.SetActive(false);
            }
        }
       
    }

    void OnTriggerStay(Collider other)
    {
        if(level >= 137)
        {
            
            // A locked node shows its lock while a Player-tagged object is inside; once the lock
            // object has been destroyed, the else branch launches directly.
            if (locked)
            {
                if (!locked.activeSelf && other.gameObject.tag == "Player")
                    locked.SetActive(true);
                // Each of levels 137 to 140 tests one CharacterSelect flag; only a node whose flag
                // is set fills its bar.
                if(level == 137)
                {
                    if(CharacterSelect.farmer)
                    {
                        if(pos < 0.65f)
                        {
                            // This runs once per collider staying inside on each physics step, so
                            // two colliders fill the bar twice as fast.
                            pos += 1 * Time.deltaTime;
                        }
                        else
                        {
                            Destroy(locked);
                        }
                    }
                }
                if (level == 138)
                {
                    if (CharacterSelect.sheriff)
                    {
                        if (pos < 0.65f)
                        {
                            pos += 1 * Time.deltaTime;
                        }
                        else
                        {
                            Destroy(locked);
                        }
                    }
                }
                if (level == 139)
                {
                    if (CharacterSelect.counselor)
                    {
                        if (pos < 0.65f)
                        {
                            pos += 1 * Time.deltaTime;
                        }
                        else
                        {
                            Destroy(locked);
                        }
                    }
                }
                if (level == 140)
                {
                    if (CharacterSelect.drunk)
                    {
                        if (pos < 0.65f)
                        {
                            pos += 1 * Time.deltaTime;
                        }
                        else
                        {
                            Destroy(locked);
                        }
                    }
                }
                // The bar's local y is written on every stay even when pos is not rising, so it
                // holds its last height.
                lockbar.transform.localPosition = new Vector3(lockbar.transform.localPosition.x, pos, lockbar.transform.localPosition.z);
                return;
            }
            else
            {
                // An unlocked node launches for any Player-tagged object without waiting for the
                // other players.
                if (other.gameObject.tag == "Player")
                {
                    MapManager.targetMap = level;
                    CameraPan.zoom = false;
                    playerOne = false;
                    playerTwo = false;
                    playerThree = false;
                    playerFour = false;
                }
            }
        }
        else
        {
            // Presence counts only on nodes other than the current map and while Home.moved is
            // false; objects are matched by exact name, not by tag.
            if (level != MapManager.currentMap && !Home.moved)
            {

                if (other.name == "Player1")
                {
                    playerOne = true;
                }
                if (other.name == "Player2")
                {
                    playerTwo = true;

                }
                if (other.name == "Player3")
                {
                    playerThree = true;

                }
                if (other.name == "Player4")
                {
                    playerFour = true;
                }

            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (level >= 137)
        {
            // Leaving hides the lock but keeps pos, so bar progress carries over to the next
            // entry.
            if (locked && locked.activeSelf && other.gameObject.tag == "Player")
            {
                locked.SetActive(false);
            }
        }
        else
        {
            // Exit clears presence regardless of Home.moved, so flags set before it became true
            // can still be cleared.
            if (level != MapManager.currentMap)
            {
                if (other.name == "Player1")
                {
                    playerOne = false;
                }
                if (other.name == "Player2")
                {
                    playerTwo = false;

                }
                if (other.name == "Player3")
                {
                    playerThree = false;

                }
                if (other.name == "Player4")
                {
                    playerFour = false;
                }
            }
        }
    }
}
