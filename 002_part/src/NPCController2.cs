/*
 * Drives an NPC that, when a player enters its trigger, shows a dialog, then follows that player
 * and shoots zombies that enter the trigger. Once MapManager.targetMap becomes 0, it walks to a
 * fixed home point, unlocks its character and removes itself. Start and Clear destroy the NPC
 * whenever its CharacterSelect flag is set, and the nurse and digger also in certain scenes chosen
 * by build index and saved flags. Update runs one of three branches each frame (home, following a
 * player, or idle) and then turns toward a zombie in preference to the player. Static flags are
 * shared by every instance: active decides whether a shooting NPC may adopt a player, and
 * nurseplaced and diggerplaced keep only one placed nurse or digger at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class NPCController2 : MonoBehaviour
{
    public GameObject targetPlayer;
    public GameObject targetZombie;
    public GameObject targetLook;
    public float npcSpeed;
    public float minDist;
    /// <summary>
    /// Beyond this distance FollowTarget and LookAtTarget drop the player, 10 units by default.
    /// </summary>
    public float maxDist = 10.0f;
    private Quaternion smoothRotate;
    public GameObject bullet;
    public GameObject flash;
    public GameObject sound;
    public GameObject gun;
    public float cooldown;
    public SurvivorAnim anim;
    public bool dontshoot;
    public bool home;
    private bool follow;
    private Vector3 homelocation;
    /// <summary>
    /// Static, so shared by all instances: it is set while a complete shooting NPC follows a player
    /// or while Car.npcincar is set, and OnDestroy of any instance clears it.
    /// </summary>
    public static bool active;
    /// <summary>
    /// Values 1 to 11 select which CharacterSelect flag this NPC checks and unlocks; other values
    /// match no branch.
    /// </summary>
    public int character;
    public GameObject dialog;
    public bool town;
    public bool arrived;
    /// <summary>
    /// Set in the inspector, or by Update on the first idle frame when no dialog is assigned; until
    /// then the NPC only shows its dialog and does not follow.
    /// </summary>
    public bool complete;
    public bool started;

    /// <summary>
    /// Claimed in Start by the first nurse (7) or digger (9) and released only by that instance's
    /// OnDestroy.
    /// </summary>
    public static bool nurseplaced;
    public static bool diggerplaced;
    /// <summary>
    /// Set on the first home arrival of the nurse or digger; a second arrival unlocks the character
    /// itself.
    /// </summary>
    public static bool savednurse;
    public static bool saveddigger;

    private bool completed;
    private bool currentactive;
    /// <summary>
    /// Marks this instance as the holder of nurseplaced or diggerplaced.
    /// </summary>
    private bool placedself;

    private CameraPan campan;

    void OnDestroy()
    {
        // A duplicate destroyed in Start never claimed the flag, so its destruction leaves the
        // flag held by the first instance.
        if (placedself && character == 7)
        {
            nurseplaced = false;
        }
        if (placedself && character == 9)
        {
            diggerplaced = false;
        }
        active = false;
    }

    // Use this for initialization
    void Start ()
    {
        smoothRotate = transform.rotation;
        // Optional; without a Cameras object OnTriggerEnter only sets the static zoom flag.
        GameObject cams = GameObject.Find("Cameras");
        if(cams)
        {
            campan = cams.GetComponent<CameraPan>();
        }
  
        //Checks if character is avaiable else destroys self
        if (character == 1 && CharacterSelect.sheriff)
        {
            // Destroy takes effect at the end of the frame, so the rest of Start still runs for a
            // destroyed NPC, including the placement claims below.
            Destroy(gameObject);
        }
        else if (character == 2 && CharacterSelect.farmer)
        {
            Destroy(gameObject);
        }
        else if (character == 3 && CharacterSelect.counselor)
        {
            Destroy(gameObject);
        }
        else if (character == 4 && CharacterSelect.drunk)
        {
            Destroy(gameObject);
        }
        else if (character == 5 && CharacterSelect.housewife)
        {
            Destroy(gameObject);
        }
        else if (character == 6 && CharacterSelect.jock)
        {
            Destroy(gameObject);
        }
        else if ((character == 7 && CharacterSelect.nurse) || (character == 7 && !savednurse && SceneManager.GetActiveScene().buildIndex == 2) || (character == 7 && SceneManager.GetActiveScene().buildIndex > 9))
        {
            // The nurse is also removed in build index 2 until she has been saved once, and in
            // every scene above build index 9.
            Destroy(gameObject);
        }
        else if ((character == 8 && CharacterSelect.girlscout))
        {
            Destroy(gameObject);
        }
        else if ((character == 9 && CharacterSelect.gravedigger) || (character == 9 && !saveddigger && SceneManager.GetActiveScene().buildIndex == 2) || (character == 9 && SceneManager.GetActiveScene().buildIndex > 9))
        {
            Destroy(gameObject);
        }
        else if ((character == 10 && CharacterSelect.mountainman))
        {
            Destroy(gameObject);
        }
        else if ((character == 11 && CharacterSelect.grimkey))
        {
            Destroy(gameObject);
        }

        if(character == 7)
        {
            // A second nurse starting while the first still exists is destroyed.
            if (nurseplaced)
            {
                Destroy(gameObject);
            }
            else
            {
                nurseplaced = true;
                placedself = true;
            }
        }

        if (character == 9)
        {
            if (diggerplaced)
            {
                Destroy(gameObject);
            }
            else
            {
                diggerplaced = true;
                placedself = true;
            }
        }
        // Every surviving NPC is renamed, whatever its name in the scene.
        transform.name = "NPC";

        if (!dontshoot)
        {
            // AttackTarget runs at once and then every cooldown seconds; NPCs with dontshoot never
            // schedule it.
            InvokeRepeating("AttackTarget", 0.0f, cooldown);
        }

        // Fixed point that HeadHome walks to and that LookAtTarget orients against while home is
        // set.
        homelocation = new Vector3(0, 1, -3.5f);
    }




    IEnumerator Home()
    {
        // Started by Update the first time the NPC is complete with a player, so the dialog
        // disappears five seconds later.
        yield return new WaitForSeconds(5.0f);
        if(dialog.activeSelf)
        {
            dialog.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats the availability checks of Start every frame, so the NPC is removed as soon as its
    /// flag becomes set; unlike Start it has no build index above 9 clause and no placement check.
    /// </summary>
    void Clear()
    {
        //Checks if character is avaiable else destroys self
        if (character == 1 && CharacterSelect.sheriff)
        {
            Destroy(gameObject);
        }
        else if (character == 2 && CharacterSelect.farmer)
        {
            Destroy(gameObject);
        }
        else if (character == 3 && CharacterSelect.counselor)
        {
            Destroy(gameObject);
        }
        else if (character == 4 && CharacterSelect.drunk)
        {
            Destroy(gameObject);
        }
        else if (character == 5 && CharacterSelect.housewife)
        {
            Destroy(gameObject);
        }
        else if (character == 6 && CharacterSelect.jock)
        {
            Destroy(gameObject);
        }
        else if ((character == 7 && CharacterSelect.nurse) || (character == 7 && !savednurse && SceneManager.GetActiveScene().buildIndex == 2))
        {
            Destroy(gameObject);
        }
        else if ((character == 8 && CharacterSelect.girlscout))
        {
            Destroy(gameObject);
        }
        else if ((character == 9 && CharacterSelect.gravedigger) || (character == 9 && !saveddigger && SceneManager.GetActiveScene().buildIndex == 2))
        {
            Destroy(gameObject);
        }
        else if ((character == 10 && CharacterSelect.mountainman))
        {
            Destroy(gameObject);
        }
        else if ((character == 11 && CharacterSelect.grimkey))
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        Clear();
        // currentactive latches once the shared flag is set while this NPC has a player; losing
        // that player later clears the look target and the shared flag.
        if (active && targetPlayer)
        {
            currentactive = true;
        }
        
        if(currentactive == true && !targetPlayer)
        {
            targetLook = null;
            active = false;
        }


        // While an NPC is in the car the shared flag is set every frame, so shooting NPCs ignore
        // players entering their trigger.
        if(Car.npcincar)
        {
            active = true;
        }

        if (home)
        {
            HeadHome();
            // Home mode overrides following and clears the shared flag each frame.
            active = false;

        }
        else if (targetPlayer != null)
        {
            if (complete)
            {
                //NPC is active
                if (!active && !dontshoot)
                {
                    active = true;
                }

                if (!follow)
                {
                    follow = true;
                }

                //activate home button after cutscene
                if (dialog && !completed)
                {
                    if (!dialog.activeSelf)
                    {
                        dialog.SetActive(true);
                    }
                    // Runs once because completed is set right after.
                    StartCoroutine("Home");
                    completed = true;
                }

                FollowTarget();
            }
            else
            {
                if (dialog)
                {
                    if(!started)
                    {
                        started = true;
                       
                    }

                    if (!dialog.activeSelf)
                    {
                        dialog.SetActive(true);
                    }
                }

            }
            // On map 124 the Y position is unfrozen while following; the idle branch freezes it
            // again.
            if (MapManager.currentMap == 124)
            {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            }
        }
        else
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

            if (!complete)
            {
                if (dialog)
                {
                    if (dialog.activeSelf)
                    {
                        dialog.SetActive(false);
                    }
                }
                else
                {
                    // With no dialog there is nothing to confirm, so the NPC becomes complete on
                    // its first idle frame and follows the next player at once.
                    complete = true;
                }
            }
        }








        //Home base
        if (follow && MapManager.targetMap == 0 && targetPlayer != null)
        {
            // && binds tighter than ||, so each name is paired with its own death flag: a
            // following NPC whose player is alive switches to home mode, otherwise it drops the
            // player.
            if(targetPlayer.transform.name == "Player1" && !MapChooser.player1Dead ||
                targetPlayer.transform.name == "Player2" && !MapChooser.player2Dead ||
                targetPlayer.transform.name == "Player3" && !MapChooser.player3Dead ||
                targetPlayer.transform.name == "Player4" && !MapChooser.player4Dead)

            {
                if (!home)
                {
                    home = true;
                }
            }
            else
            {
                follow = false;
                targetPlayer = null;
            }

            
        }



        if (targetZombie == null && targetPlayer != null)
        {
            targetLook = targetPlayer;
            LookAtTarget();
        }

        // Runs after the player block, so a zombie overrides the player as look target.
        if (targetZombie != null)
        {
            targetLook = targetZombie;
            LookAtTarget();
        }

        if (targetZombie == null && targetPlayer == null)
        {
            anim.animState = 30;
        }




    }

    /// <summary>
    /// Walks toward homelocation at npcSpeed units per second until within one unit, then unlocks
    /// the character and removes the NPC; for example, npcSpeed 3 at 60 frames per second moves
    /// 0.05 units per frame.
    /// </summary>
    void HeadHome()
    {
        if (complete)
        {
            float dist = Vector3.Distance(homelocation, transform.position);

            if (dist > 1.0f)
            {
                if(dontshoot)
                {
                    anim.animState = 1;
                }
                else
                {
                    anim.animState = 23;
                }
                transform.position = Vector3.MoveTowards(transform.position, homelocation, npcSpeed * Time.deltaTime);
            }
            else
            {
                CharacterAvailable();
                // The animation state below is still written because destruction happens at the
                // end of the frame.
                Destroy(gameObject);
                if(dontshoot)
                {
                    anim.animState = 0;
                }
                else
                {
                    anim.animState = 20;
                }
            }
        }
        else
        {
            transform.eulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Setting a CharacterSelect flag here makes Start and Clear destroy every later NPC of that
    /// character.
    /// </summary>
    void CharacterAvailable()
    {
        if(character == 1)
        {
            CharacterSelect.sheriff = true;
        }
        else if(character == 2)
        {
            CharacterSelect.farmer = true;
        }
        else if (character == 3)
        {
            CharacterSelect.counselor = true;
        }
        else if (character == 4)
        {
            CharacterSelect.drunk = true;
        }
        else if (character == 5)
        {
            CharacterSelect.housewife = true;
        }
        else if (character == 6)
        {
            CharacterSelect.jock = true;
        }
        else if (character == 7)
        {
            // The first arrival sets savednurse, which lets her stay in build index 2; the second
            // arrival unlocks her.
            if (savednurse)
            {
                CharacterSelect.nurse = true;
            }
            else
            {
                savednurse = true;
            }
        }
        else if (character == 8)
        {
            // Without CounselorQuest.allsaved, arriving home only removes the girl scout.
            if(CounselorQuest.allsaved)
            {
                CharacterSelect.girlscout = true;
            }
        }
        else if (character == 9)
        {
            if (saveddigger)
            {
                CharacterSelect.gravedigger = true;
            }
            else
            {
                saveddigger = true;
            }
        }
        else if (character == 10)
        {
            CharacterSelect.mountainman = true;
        }
        else if (character == 11)
        {
            CharacterSelect.grimkey = true;
        }
    }


    /// <summary>
    /// With minDist 2 and maxDist 10: at 5 units the NPC walks, at 1.5 it stands, at 12 it drops
    /// the target; while an NPC is in the car it stands at any distance.
    /// </summary>
    void FollowTarget()
    {
        if (targetPlayer)
        {
            float distanceToEnemy = Vector3.Distance(targetPlayer.transform.position, transform.position);

            if (distanceToEnemy > maxDist)
            {
                targetPlayer = null;
                targetLook = null;
                active = false;
            }
            

            if (distanceToEnemy > minDist && !Car.npcincar)
            {
                if(dontshoot)
                {
                    anim.animState = 1;
                }
                else
                {
                    anim.animState = 23;
                }
                // The maxDist check above may have just cleared the target in this same call.
                if(targetPlayer)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPlayer.transform.position, npcSpeed * Time.deltaTime);
                }
            }
            else
            {
                if(dontshoot)
                {
                    anim.animState = 0;
                }
                else
                {
                    anim.animState = 20;
                }
            }
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Blends halfway each frame from the current yaw toward a rotation whose forward axis points
    /// away from the target or home point; pitch and roll are dropped from the starting rotation.
    /// </summary>
    void LookAtTarget()
    {
        if (follow && targetPlayer)
        {
            float distanceToEnemy = Vector3.Distance(targetPlayer.transform.position, transform.position);

            if (distanceToEnemy > maxDist)
            {
                targetPlayer = null;
                targetLook = null;
            }
        }
        else
        {
            // Because yaw is read after this reset, the blend then starts from yaw 0.
            transform.rotation = Quaternion.identity;
        }

            //Distance is the same so we can't base npc rotation off that
            //instead set the smoothRotate equal to the npc rotation
            smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);


        if (home)
        {
            //Get the direction of the target and calulate the rotation
            Quaternion targetRotation = Quaternion.LookRotation(transform.position - homelocation);
            //calculate the new rotation by blending the current rotation and the target rotation
            transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation, 0.5f);
        }
        else if (targetLook)
        {
            //Get the direction of the target and calulate the rotation
            Quaternion targetRotation = Quaternion.LookRotation(transform.position - targetLook.transform.position);
            //calculate the new rotation by blending the current rotation and the target rotation
            transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation, 0.5f);
        }

    }

	void FixedUpdate()
	{
        // Mask of every layer except layer 8.
        int layer = 1 << 8;
        layer = ~layer;

        RaycastHit hit;
        // Does the ray intersect any objects excluding the player layer
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f, layer))
        {
            // Pushes the body down with 200 units of force each physics step while the ground
            // below is more than 1.5 units away; if nothing is hit within 100 units, no force is
            // applied.
            if (hit.distance > 1.5f)
            {
                GetComponent<Rigidbody>().AddForce(-Vector3.up * 200f);
            }
        }
	}
    
   


    void AttackTarget()
    {
        // Zombie targets are dropped while the current map differs from the target map.
        if(MapManager.currentMap != MapManager.targetMap)
        {
            targetZombie = null;
        }

        if (targetZombie != null)
        {
            // The state is set to 22 and back to 20 within the same call, so each shot ends with
            // it at 20.
            anim.animState = 22;
            Instantiate(bullet, gun.transform.position, gun.transform.rotation);
            Instantiate(sound, gun.transform.position, gun.transform.rotation);
            GameObject f = Instantiate(flash, gun.transform.position, gun.transform.rotation);
            // Only the flash copy is removed here, after one second.
            Destroy(f, 1.0f);
            anim.animState = 20;
        }
    }

    void SetTargetPlayer(GameObject tP)
    {
        targetPlayer = tP;
    }

    void SetTargetZombie(GameObject tZ)
    {
        targetZombie = tZ;
    }

    public void ClearTarget()
    {
        targetPlayer = null;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            //Make sure the NPC is only active if it is spawned
            if(!active || dontshoot)
            {
                // A shooting NPC skips players while the shared flag is set, but dontshoot NPCs
                // always may adopt one; the first player to enter is kept.
                if (targetPlayer == null)
                {
                    SetTargetPlayer(other.gameObject);
                    // The pan target is set only when a CameraPan was found in Start.
                    CameraPan.zoom = true;
                    if(campan)
                    {
                        campan.zoomtarget = transform;
                    }
                }
            }
        }
        else if (other.gameObject.tag == "Zombie")
        {
            // The first zombie to enter stays the target until it is destroyed or AttackTarget
            // clears it on a map change.
            if (targetZombie == null)
            {
                SetTargetZombie(other.gameObject);
            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Any player leaving the trigger turns zoom off, not only the followed one.
            CameraPan.zoom = false;
        }
    }
}
