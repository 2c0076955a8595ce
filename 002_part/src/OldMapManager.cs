/*
 * Moves the game between the safe zone (map 0) and four maps (1 to 4) by comparing the static
 * currentMap with the requested targetMap on every frame. Each move has two phases. First the
 * transition is driven toward position 0 and the camera zoom toward a fixed target; once the
 * transition sits within 0.01 of 0, the old area is hidden and the new one shown, along with
 * static reset flags for players, enemies and blood. On a later frame the new area is already
 * active, so the transition is sent on to 3 (outbound) or -3 (homebound) and currentMap is
 * committed.
 */
using UnityEngine;

public class OldMapManager : MonoBehaviour
{
    public Transition transition;
    public ObjectiveZoom zoom;

    /// <summary>
    /// Area the game is in now: 0 is the safe zone and 1 to 4 are the maps handled below. It
    /// changes only in the frame that finishes a transition, so it differs from targetMap for the
    /// whole trip.
    /// </summary>
    public static int currentMap;
    /// <summary>
    /// Requested destination. While it differs from currentMap, the matching branch below runs
    /// every frame until the trip is committed.
    /// </summary>
    public static int targetMap;

    public GameObject safeZone;
    public GameObject townOne;
    public GameObject cityOne;
    public GameObject forestOne;
    public GameObject swampOne;

    /// <summary>
    /// Limits the departure setup (objective pick and zoom target) to the first frame of a trip. It
    /// is cleared in the committing frame, so the next trip sets up again.
    /// </summary>
    bool setObj;

    /// <summary>
    /// Objective prefabs indexed by Objective.task. The town spawns obj[1] and the city spawns
    /// obj[2], so the array needs at least three entries.
    /// </summary>
    public GameObject[] obj;
    // Start is called before the first frame update
    void Start()
    {
        // Only targetMap is reset here. currentMap is static and keeps whatever value it already
        // holds.
        targetMap = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // In the safe zone: skip dead players' hands and handle outbound trips.
        if(currentMap == 0)
        {
            // The hand-follow target flag is kept false in the safe zone and true on a map, as set
            // by the else branch below.
            if(HandSmoothFollow2D.setTarget)
            {
                HandSmoothFollow2D.setTarget = false;
            }
            // These checks run in ascending order, so several dead players are skipped in one
            // frame. For example, nextHand 1 with players 1 and 2 dead becomes 2, then 3. A dead
            // player 4 pushes it to 5, and nothing here wraps it back.
            if (PlayerManager.nextHand == 1 && MapChooser.player1Dead)
            {
                PlayerManager.nextHand += 1;
                HandSmoothFollow2D.change = true;
            }
            if (PlayerManager.nextHand == 2 && MapChooser.player2Dead)
            {
                PlayerManager.nextHand += 1;
                HandSmoothFollow2D.change = true;
            }
            if (PlayerManager.nextHand == 3 && MapChooser.player3Dead)
            {
                PlayerManager.nextHand += 1;
                HandSmoothFollow2D.change = true;
            }
            if (PlayerManager.nextHand == 4 && MapChooser.player4Dead)
            {
                PlayerManager.nextHand += 1;
                HandSmoothFollow2D.change = true;
            }
            // Trip to the town. The branch repeats every frame until currentMap becomes 1.
            if (targetMap == 1)
            {
                if(!setObj)
                {
                    // Random.Range with ints excludes the upper bound, so this always yields 1.
                    Objective.task = Random.Range(1, 2); //pick map to visit
                    // The departure zoom target; it is restored to zoom's start values once the
                    // map is shown.
                    zoom.targetXPos = 0;
                    zoom.targetYPos = 0;
                    zoom.targetZPos = 0.4f;
                    setObj = true;
                }
                // Set on every frame of the trip. The else below overwrites it with 3 only in the
                // committing frame.
                transition.targetPos = 0;
                // Waits until the transition is within 0.01 of position 0 before swapping areas.
                if(transition.currentPos < 0.01 && transition.currentPos> -0.01)
                {
                    safeZone.SetActive(false);        
                    // The first frame at the midpoint shows the map. The next frame finds it
                    // already active and falls through to the else that commits the trip.
                    if (!townOne.activeSelf)
                    {
                        townOne.SetActive(true);
                        zoom.targetXPos = zoom.startX;
                        zoom.targetYPos = zoom.startY;
                        zoom.targetZPos = zoom.startZ;
                        // All four players arrive alive at spawn point 1, with player and watcher
                        // resets requested.
                        MapChooser.player1Dead = false;
                        MapChooser.player2Dead = false;
                        MapChooser.player3Dead = false;
                        MapChooser.player4Dead = false;
                        PlayerManager.spawnPoint = 1;
                        PlayerManager.reset = true;
                        WatcherSystem.reset = true;
                        // Task is always 1 on this path, so obj[1] is spawned at the world origin.
                        if(Objective.task == 1)
                        {
                            Instantiate(obj[Objective.task], Vector3.zero, Quaternion.identity);
                        }
                    } else
                    {                    
                        // Commits the trip. The changed currentMap stops this whole block from
                        // running on the next frame.
                        transition.targetPos = 3;
                        currentMap = 1;
                        setObj = false;
                    }                     
                }
            }
            // Trip to the city; same two phases as the town, with task 2.
            if (targetMap == 2)
            {
                if (!setObj)
                {
                    // The integer upper bound is exclusive, so this always yields 2.
                    Objective.task = Random.Range(2, 3);  //pick map to visit
                    zoom.targetXPos = 0;
                    zoom.targetYPos = 0;
                    zoom.targetZPos = 0.4f;
                    setObj = true;
                }
                transition.targetPos = 0;
                if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
                {
                    safeZone.SetActive(false);

                    if (!cityOne.activeSelf)
                    {
                        cityOne.SetActive(true);
                        zoom.targetXPos = zoom.startX;
                        zoom.targetYPos = zoom.startY;
                        zoom.targetZPos = zoom.startZ;
                        MapChooser.player1Dead = false;
                        MapChooser.player2Dead = false;
                        MapChooser.player3Dead = false;
                        MapChooser.player4Dead = false;
                        PlayerManager.spawnPoint = 1;
                        PlayerManager.reset = true;
                        WatcherSystem.reset = true;
                        // Task is always 2 here, so obj[2] is spawned at the origin.
                        if (Objective.task == 2)
                        {
                            Instantiate(obj[Objective.task], Vector3.zero, Quaternion.identity);
                        }
                    }
                    else
                    {
                        transition.targetPos = 3;
                        currentMap = 2;
                        setObj = false;                     
                    }
                }
            }
            // Trip to the forest; same two phases, and no objective prefab is spawned.
            if (targetMap == 3)
            {
                if (!setObj)
                {
                    Objective.task = Random.Range(2, 3); //pick map to visit
                    zoom.targetXPos = 0;
                    zoom.targetYPos = 0;
                    zoom.targetZPos = 0.4f;
                    setObj = true;
                }
                transition.targetPos = 0;
                if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
                {
                    safeZone.SetActive(false);

                    if (!forestOne.activeSelf)
                    {
                        forestOne.SetActive(true);
                        zoom.targetXPos = zoom.startX;
                        zoom.targetYPos = zoom.startY;
                        zoom.targetZPos = zoom.startZ;
                        MapChooser.player1Dead = false;
                        MapChooser.player2Dead = false;
                        MapChooser.player3Dead = false;
                        MapChooser.player4Dead = false;
                        PlayerManager.spawnPoint = 1;
                        PlayerManager.reset = true;
                        WatcherSystem.reset = true;
                        if (Objective.task == 2)
                        {
                            
                        }
                    }
                    else
                    {
                        transition.targetPos = 3;
                        currentMap = 3;
                        setObj = false;
                    }
                }
            }
            // Trip to the swamp; same two phases as the forest.
            if (targetMap == 4)
            {
                if (!setObj)
                {
                    Objective.task = Random.Range(2, 3);  //pick map to visit
                    zoom.targetXPos = 0;
                    zoom.targetYPos = 0;
                    zoom.targetZPos = 0.4f;
                    setObj = true;
                }
                transition.targetPos = 0;
                if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
                {
                    safeZone.SetActive(false);

                    if (!swampOne.activeSelf)
                    {
                        swampOne.SetActive(true);
                        zoom.targetXPos = zoom.startX;
                        zoom.targetYPos = zoom.startY;
                        zoom.targetZPos = zoom.startZ;
                        MapChooser.player1Dead = false;
                        MapChooser.player2Dead = false;
                        MapChooser.player3Dead = false;
                        MapChooser.player4Dead = false;
                        PlayerManager.spawnPoint = 1;
                        PlayerManager.reset = true;
                        WatcherSystem.reset = true;
                        if (Objective.task == 2)
                        {
                           
                        }
                    }
                    else
                    {
                        transition.targetPos = 3;
                        currentMap = 4;
                        setObj = false;
                    }
                }
            }
        }
        else
        {
            // On a map: keep the hand target flag set and hold the enemy reset flags down.
            if(!HandSmoothFollow2D.setTarget)
            {
                HandSmoothFollow2D.setTarget = true;
            }
            // These are cleared on every frame while currentMap is not 0. A homebound trip sets
            // them true only until this script's next Update clears them again, which happens
            // because currentMap is still the old map until the following frame commits.
            Zombie.reset = false;
            DeadZombie.reset = false;
            Abomination.reset = false;
            Screecher.reset = false;
            Cannibal.reset = false;
        }

        //back to the safezone when completed

        if(currentMap == 1 && targetMap == 0)
        {
            if (!setObj)
            {
                // Task 0 means no objective while in the safe zone.
                Objective.task = 0;
                zoom.targetXPos = 0;
                zoom.targetYPos = 0;
                zoom.targetZPos = 0.4f;
                setObj = true;
            }
            transition.targetPos = 0;
            if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
            {
                // The map is hidden on each frame at the midpoint; the safe zone is shown only in
                // the first such frame.
                townOne.SetActive(false);
                if (!safeZone.activeSelf)
                {
                    zoom.targetXPos = zoom.startX;
                    zoom.targetYPos = zoom.startY;
                    zoom.targetZPos = zoom.startZ;
                    MapChooser.player1Dead = false;
                    MapChooser.player2Dead = false;
                    MapChooser.player3Dead = false;
                    MapChooser.player4Dead = false;
                    // chosenOne is reset, and spawn point 0 is used for the safe zone instead of 1
                    // on maps.
                    PlayerManager.chosenOne = 0;
                    PlayerManager.spawnPoint = 0;
                    PlayerManager.reset = true;
                    Zombie.reset = true;
                    DeadZombie.reset = true;
                    Abomination.reset = true;
                    Screecher.reset = true;
                    Cannibal.reset = true;
                    // Passes the hand to the next player after every return from the town or city.
                    // The dead-player skip at the top then moves it past anyone dead.
                    PlayerManager.nextHand += 1;
                    ResetBlood.reset = true;
                    // Activated last, so the check above sees the safe zone active on the next
                    // frame and commits the return.
                    safeZone.SetActive(true);
                }
                else
                {
                    // Commits the return. The transition goes to -3 and the safe-zone branch takes
                    // over from the next frame.
                    transition.targetPos = -3;
                    currentMap = 0;
                    setObj = false;
                }
            }
        }
        // Return from the city; identical to the town return.
        if (currentMap == 2 && targetMap == 0)
        {
            if (!setObj)
            {
                Objective.task = 0;
                zoom.targetXPos = 0;
                zoom.targetYPos = 0;
                zoom.targetZPos = 0.4f;
                setObj = true;
            }
            transition.targetPos = 0;
            if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
            {
                cityOne.SetActive(false);
                if (!safeZone.activeSelf)
                {
                    zoom.targetXPos = zoom.startX;
                    zoom.targetYPos = zoom.startY;
                    zoom.targetZPos = zoom.startZ;
                    MapChooser.player1Dead = false;
                    MapChooser.player2Dead = false;
                    MapChooser.player3Dead = false;
                    MapChooser.player4Dead = false;
                    PlayerManager.chosenOne = 0;
                    PlayerManager.spawnPoint = 0;
                    PlayerManager.reset = true;
                    Zombie.reset = true;
                    DeadZombie.reset = true;
                    Abomination.reset = true;
                    Screecher.reset = true;
                    Cannibal.reset = true;
                    PlayerManager.nextHand += 1;
                    ResetBlood.reset = true;
                    safeZone.SetActive(true);
                }
                else
                {
                    transition.targetPos = -3;
                    currentMap = 0;
                    setObj = false;
                }
            }
        }
        // Return from the forest. Only the DeadZombie and ResetBlood resets are raised here, and
        // nextHand is not advanced.
        if (currentMap == 3 && targetMap == 0)
        {
            if (!setObj)
            {
                Objective.task = 0;
                zoom.targetXPos = 0;
                zoom.targetYPos = 0;
                zoom.targetZPos = 0.4f;
                setObj = true;
            }
            transition.targetPos = 0;
            if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
            {
                forestOne.SetActive(false);
                if (!safeZone.activeSelf)
                {
                    zoom.targetXPos = zoom.startX;
                    zoom.targetYPos = zoom.startY;
                    zoom.targetZPos = zoom.startZ;
                    MapChooser.player1Dead = false;
                    MapChooser.player2Dead = false;
                    MapChooser.player3Dead = false;
                    MapChooser.player4Dead = false;
                    PlayerManager.chosenOne = 0;
                    PlayerManager.spawnPoint = 0;
                    PlayerManager.reset = true;
                    DeadZombie.reset = true;
                    ResetBlood.reset = true;
                    safeZone.SetActive(true);
                }
                else
                {
                    transition.targetPos = -3;
                    currentMap = 0;
                    setObj = false;
                }
            }
        }
        // Return from the swamp; same resets as the forest return.
        if (currentMap == 4 && targetMap == 0)
        {
            if (!setObj)
            {
                Objective.task = 0;
                zoom.targetXPos = 0;
                zoom.targetYPos = 0;
                zoom.targetZPos = 0.4f;
                setObj = true;
            }
            transition.targetPos = 0;
            if (transition.currentPos < 0.01 && transition.currentPos > -0.01)
            {
                swampOne.SetActive(false);
                if (!safeZone.activeSelf)
                {
                    zoom.targetXPos = zoom.startX;
                    zoom.targetYPos = zoom.startY;
                    zoom.targetZPos = zoom.startZ;
                    MapChooser.player1Dead = false;
                    MapChooser.player2Dead = false;
                    MapChooser.player3Dead = false;
                    MapChooser.player4Dead = false;
                    PlayerManager.chosenOne = 0;
                    PlayerManager.spawnPoint = 0;
                    PlayerManager.reset = true;
                    DeadZombie.reset = true;
                    ResetBlood.reset = true;
                    safeZone.SetActive(true);
                }
                else
                {
                    transition.targetPos = -3;
                    currentMap = 0;
                    setObj = false;
                }
            }
        }
    }
}
