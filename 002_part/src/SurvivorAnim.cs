/*
 * Chooses one integer animation state each frame for a player-controlled survivor or zombie and
 * writes it to the Animator's "state" parameter. The slot number, found from the parent object's
 * name, selects which static Players input fields are read. A movement or standing state is picked
 * first, then action checks for shooting and melee, then one-frame triggers for hits, collecting,
 * and zombie bites or eats. Each later assignment overwrites the earlier one, so the order of the
 * blocks is the priority order. While the slot's settings box or build mode is open, the state is
 * held at 0.
 */
using UnityEngine;

public class SurvivorAnim : MonoBehaviour
{

    /// <summary>
    /// Slot 1 to 4, choosing which Players and PlayerResources fields are read. It must start in
    /// that range: the parent-name lookup that corrects it runs only inside the input gate, and a
    /// value such as 0 fails that gate and leaves the state at 0 every frame.
    /// </summary>
    public int player;
    public float speed = 0;
    public Melee melee;
    public Gun gun;
    /// <summary>
    /// Value sent to the Animator each frame. The codes set here, by condition, are: 1 stick moved;
    /// 23 stick moved with L1 held; 0 or 20 stick still, without or with L1; 4 after ten seconds
    /// still; 22 shot; 2 R2 swing; 50 X swing; 3 hit; 5 collect; 6, 7 or 0 zombie movement; 8 bite;
    /// 9 eat.
    /// </summary>
    public int animState = 0;
    /// <summary>
    /// Copied from melee.canSwing each frame while input is allowed and melee is set; otherwise it
    /// keeps its last value.
    /// </summary>
    public bool canSwing;
    /// <summary>
    /// Set true to request state 3 for one frame; Update applies it and clears it.
    /// </summary>
    public bool hit;
    /// <summary>
    /// Works like hit but for state 5. It is checked after hit, so it wins when both are set in the
    /// same frame.
    /// </summary>
    public bool collect;
    /// <summary>
    /// Source of the walk, bite and eat flags. It must be set when isZombie or zombie is true,
    /// because it is read without a null check.
    /// </summary>
    public Zombie zom;
    /// <summary>
    /// Enables the bite and eat checks. It is separate from isZombie, which switches the movement
    /// rules.
    /// </summary>
    public bool zombie;
    public bool isZombie = false;
    /// <summary>
    /// Stops stick input from counting for a zombie, so its movement state follows zom.walk alone.
    /// </summary>
    public bool npc;
    /// <summary>
    /// When true, the whole input section is skipped and the last animState is sent again
    /// unchanged.
    /// </summary>
    public bool tower;
    /// <summary>
    /// Both systems emit while the stick moves and stop while it is still. Only dust is
    /// null-checked, so dust2 must be set whenever dust is.
    /// </summary>
    public ParticleSystem dust;
    public ParticleSystem dust2;

    /// <summary>
    /// Seconds spent standing still without L1. Every other branch zeroes it; at 10 seconds it
    /// gives state 4 for one frame and then restarts.
    /// </summary>
    private float timer = 0;


	// Use this for initialization
	void Start () {
        

	}




	// Update is called once per frame
	void Update () {
        // Towers fall through to the empty else, and only the final Animator call runs for them.
        if (!tower)
        {
            // Input gate: the current slot's settings box and build flags must both be false. It
            // uses player before the name lookup below, so a slot changed by reparenting takes
            // effect one frame later.
            if ((player == 1 && !PlayerManager.p1SettingsBox && !PlayerManager.p1Build) || (player == 2 && !PlayerManager.p2SettingsBox && !PlayerManager.p2Build) ||
                (player == 3 && !PlayerManager.p3SettingsBox && !PlayerManager.p3Build) || (player == 4 && !PlayerManager.p4SettingsBox && !PlayerManager.p4Build))
            {
                if (melee != null)
                {
                    if (melee.canSwing)
                    {
                        canSwing = true;
                    }
                    else
                    {
                        canSwing = false;
                    }
                }

                // The parent is read without a null check, so this object needs a parent. Parent
                // names other than Player1 to Player4 leave player as it was.
                if (transform.parent.name == "Player1")
                {
                    player = 1;


                }
                if (transform.parent.name == "Player2")
                {
                    player = 2;
                }
                if (transform.parent.name == "Player3")
                {
                    player = 3;
                }
                if (transform.parent.name == "Player4")
                {
                    player = 4;
                }

                // The four slot blocks below are identical apart from the Players fields they
                // read, so a change to one must be copied to the others.
                if (!isZombie)
                {
                    //Normal Player
                    if (player == 1)
                    {
                        // With L1 held, timer is zeroed in every branch, so standing still always
                        // gives 20 and the state 4 arm below cannot be reached.
                        if (Players.p1L1)
                        {
                            // && binds tighter than ||, so this reads as (Y nonzero and not
                            // talking) or (X nonzero and not talking). Any nonzero stick value
                            // counts, with no dead zone; for example X = 0.2 with Y = 0 moves.
                            // During tutorial talk the character counts as still.
                            if (Players.p1LeftStickY != 0 && TutorialQuest.talking == false || Players.p1LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 23;

                                // The dust check uses Unity's object truth test, which is false
                                // for an unset or destroyed system.
                                if (dust)
                                {
                                    // The emission module is a struct handle that writes through
                                    // to the particle system, so setting enabled on the local copy
                                    // takes effect.
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }

                                if (timer < 10)
                                {
                                    animState = 20;

                                    timer = 0;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }


                        }
                        else
                        {
                            // Without L1, the same stick test gives state 1 and restarts the idle
                            // count.
                            if (Players.p1LeftStickY != 0 && TutorialQuest.talking == false || Players.p1LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 1;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                // Worked example: at 60 frames a second, timer grows by about 1/60
                                // per frame and passes 10 after about 600 still frames. The next
                                // still frame gives state 4 and resets the timer, after which
                                // state 0 returns and the count starts again.
                                if (timer < 10)
                                {
                                    animState = 0;
                                    timer += Time.deltaTime * 1;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }

                        }
                    }
                    // Slot 2 follows the same rules as slot 1, reading the p2 stick and L1 fields.
                    if (player == 2)
                    {
                        if (Players.p2L1)
                        {
                            if (Players.p2LeftStickY != 0 && TutorialQuest.talking == false || Players.p2LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 23;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                // As for slot 1, holding L1 keeps the count at zero, so this arm
                                // always gives 20.
                                if (timer < 10)
                                {
                                    animState = 20;

                                    timer = 0;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }


                        }
                        else
                        {
                            if (Players.p2LeftStickY != 0 && TutorialQuest.talking == false || Players.p2LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 1;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                // Idle count for slot 2, which reaches state 4 after ten seconds
                                // as in slot 1.
                                if (timer < 10)
                                {
                                    animState = 0;
                                    timer += Time.deltaTime * 1;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }

                        }
                    }
                    // Slot 3 follows the same rules, reading the p3 fields.
                    if (player == 3)
                    {
                        if (Players.p3L1)
                        {
                            if (Players.p3LeftStickY != 0 && TutorialQuest.talking == false || Players.p3LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 23;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;
                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }
                                
                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                if (timer < 10)
                                {
                                    animState = 20;

                                    timer = 0;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }


                        }
                        else
                        {
                            if (Players.p3LeftStickY != 0 && TutorialQuest.talking == false || Players.p3LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 1;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                // Idle count for slot 3, as above.
                                if (timer < 10)
                                {
                                    animState = 0;
                                    timer += Time.deltaTime * 1;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }

                        }
                    }
                    // Slot 4 follows the same rules, reading the p4 fields.
                    if (player == 4)
                    {
                        if (Players.p4L1)
                        {
                            if (Players.p4LeftStickY != 0 && TutorialQuest.talking == false || Players.p4LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 23;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                if (timer < 10)
                                {
                                    animState = 20;

                                    timer = 0;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }


                        }
                        else
                        {
                            if (Players.p4LeftStickY != 0 && TutorialQuest.talking == false || Players.p4LeftStickX != 0 && TutorialQuest.talking == false)
                            {
                                animState = 1;

                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = true;

                                    var em2 = dust2.emission;
                                    em2.enabled = true;
                                }

                                timer = 0;
                            }
                            else
                            {
                                if (dust)
                                {
                                    var em = dust.emission;
                                    em.enabled = false;

                                    var em2 = dust2.emission;
                                    em2.enabled = false;
                                }
                                // Idle count for slot 4, as above.
                                if (timer < 10)
                                {
                                    animState = 0;
                                    timer += Time.deltaTime * 1;
                                }
                                else
                                {
                                    animState = 4;

                                    timer = 0;
                                }
                            }

                        }
                    }

                }//Zombie
                else
                {
                    // Zombie movement: with stick input the state is 6, or 7 when zom.walk is
                    // true; without input, zom.walk gives 6 and otherwise 0. So stick moved with
                    // walk false gives 6, and stick still with walk true also gives 6. Zombies
                    // have no dust, idle count or L1 states.
                    if (player == 1)
                    {

                        // npc appears in both halves of the ||, so an npc zombie always takes the
                        // no-input branch and follows zom.walk alone.
                        if (Players.p1LeftStickY != 0 && !npc && TutorialQuest.talking == false || Players.p1LeftStickX != 0 && !npc && TutorialQuest.talking == false)
                        {
                            if (zom.walk == false)
                            {
                                animState = 6;

                            }
                            else
                            {
                                animState = 7;
                            }

                        }
                        else
                        {
                            if (zom.walk == true)
                            {
                                animState = 6;
                            }
                            else
                            {
                                animState = 0;

                            }

                        }
                    }
                    // Slots 2 to 4 repeat the slot 1 zombie rules with their own stick fields.
                    if (player == 2)
                    {

                        if (Players.p2LeftStickY != 0 && !npc && TutorialQuest.talking == false || Players.p2LeftStickX != 0 && !npc && TutorialQuest.talking == false)
                        {
                            if (zom.walk == false)
                            {
                                animState = 6;

                            }
                            else
                            {
                                animState = 7;
                            }

                        }
                        else
                        {
                            if (zom.walk == true)
                            {
                                animState = 6;
                            }
                            else
                            {
                                animState = 0;

                            }

                        }
                    }
                    if (player == 3)
                    {

                        if (Players.p3LeftStickY != 0 && !npc && TutorialQuest.talking == false || Players.p3LeftStickX != 0 && !npc && TutorialQuest.talking == false)
                        {
                            if (zom.walk == false)
                            {
                                animState = 6;

                            }
                            else
                            {
                                animState = 7;
                            }

                        }
                        else
                        {
                            if (zom.walk == true)
                            {
                                animState = 6;
                            }
                            else
                            {
                                animState = 0;

                            }

                        }
                    }
                    if (player == 4)
                    {

                        if (Players.p4LeftStickY != 0 && !npc && TutorialQuest.talking == false || Players.p4LeftStickX != 0 && !npc && TutorialQuest.talking == false)
                        {
                            if (zom.walk == false)
                            {
                                animState = 6;

                            }
                            else
                            {
                                animState = 7;
                            }

                        }
                        else
                        {
                            if (zom.walk == true)
                            {
                                animState = 6;
                            }
                            else
                            {
                                animState = 0;

                            }

                        }
                    }

                }



                // Action checks run after movement and overwrite it. The slot whose number equals
                // Car.driver skips them all and keeps its movement state.
                if (player == 1 && Car.driver != 1)
                {
                    // R1 counts when p1Control is nonzero or L1 is also held. For example, R1 with
                    // p1Control 0 and L1 released shows no shot, while the same press with L1 held
                    // does.
                    if ((Players.p1R1 && Players.p1Control != 0) || (Players.p1R1 && Players.p1L1))
                    {
                        if (gun != null)
                        {
                            if (gun.canShoot)
                            {
                                // The shot state also needs at least one loaded bullet, so an
                                // empty gun keeps the movement state even when gun.canShoot is
                                // true.
                                if (PlayerResources.player1loadedbullet > 0)
                                {
                                    animState = 22;
                                    // Zeroing timer here means any action restarts the ten-second
                                    // idle count.
                                    timer = 0;
                                }

                            }
                        }

                    }
                    // The R2 swing needs L1 released, Cutscene.started, and a melee that can
                    // swing. It is checked after the shot, so it replaces state 22 when R1 and R2
                    // are pressed together without L1.
                    if (Players.p1L1 == false)
                    {
                        if (Players.p1R2 && Cutscene.started)
                        {
                            if (melee != null)
                            {
                                if (melee.canSwing)
                                {
                                    animState = 2;
                                    timer = 0;
                                }
                            }

                        }
                    }
                    // The X swing is checked last, so it wins over both the shot and the R2 swing.
                    // Unlike R2 it ignores L1, but it is blocked during tutorial talk.
                    if (Players.p1X && Cutscene.started && TutorialQuest.talking == false)
                    {
                        if (melee != null)
                        {
                            if (melee.canSwing)
                            {
                                animState = 50;
                                timer = 0;
                            }
                        }

                    }

                }

                // Slot 2 actions, matching Car.driver against 2 and reading player2loadedbullet.
                if (player == 2 && Car.driver != 2)
                {
                    if ((Players.p2R1 && Players.p2Control != 0) || (Players.p2R1 && Players.p2L1))
                    {
                        if (gun != null)
                        {
                            if (gun.canShoot)
                            {
                                if (PlayerResources.player2loadedbullet > 0)
                                {
                                    animState = 22;
                                    timer = 0;
                                }

                            }
                        }

                    }
                    if (Players.p2L1 == false)
                    {
                        if (Players.p2R2 && Cutscene.started)
                        {
                            if (melee != null)
                            {
                                if (melee.canSwing)
                                {
                                    animState = 2;
                                    timer = 0;
                                }
                            }

                        }
                    }
                    if (Players.p2X && Cutscene.started && TutorialQuest.talking == false)
                    {
                        if (melee != null)
                        {
                            if (melee.canSwing)
                            {
                                animState = 50;
                                timer = 0;
                            }
                        }

                    }
                }

                // Slot 3 actions, with Car.driver 3 and player3loadedbullet.
                if (player == 3 && Car.driver != 3)
                {
                    if ((Players.p3R1 && Players.p3Control != 0) || (Players.p3R1 && Players.p3L1))
                    {
                        if (gun != null)
                        {
                            if (gun.canShoot)
                            {
                                if (PlayerResources.player3loadedbullet > 0)
                                {
                                    animState = 22;
                                    timer = 0;
                                }

                            }
                        }

                    }
                    if (Players.p3L1 == false)
                    {
                        if (Players.p3R2 && Cutscene.started)
                        {
                            if (melee != null)
                            {
                                if (melee.canSwing)
                                {
                                    animState = 2;
                                    timer = 0;
                                }
                            }

                        }
                    }
                    if (Players.p3X && Cutscene.started && TutorialQuest.talking == false)
                    {
                        if (melee != null)
                        {
                            if (melee.canSwing)
                            {
                                animState = 50;
                                timer = 0;
                            }
                        }

                    }
                }

                // Slot 4 actions, with Car.driver 4 and player4loadedbullet.
                if (player == 4 && Car.driver != 4)
                {
                    if ((Players.p4R1 && Players.p4Control != 0) || (Players.p4R1 && Players.p4L1))
                    {
                        if (gun != null)
                        {
                            if (gun.canShoot)
                            {
                                if (PlayerResources.player4loadedbullet > 0)
                                {
                                    animState = 22;
                                    timer = 0;
                                }

                            }
                        }

                    }
                    if (Players.p4L1 == false)
                    {
                        if (Players.p4R2 && Cutscene.started)
                        {
                            if (melee != null)
                            {
                                if (melee.canSwing)
                                {
                                    animState = 2;
                                    timer = 0;
                                }
                            }

                        }
                    }
                    if (Players.p4X && Cutscene.started && TutorialQuest.talking == false)
                    {
                        if (melee != null)
                        {
                            if (melee.canSwing)
                            {
                                animState = 50;
                                timer = 0;
                            }
                        }

                    }
                }


                // The trigger flags come after all input checks, so a hit or collect overrides any
                // movement or action state for that frame and is then cleared. With both set,
                // collect is applied last and the state is 5.
                if (hit)
                {
                    animState = 3;
                    hit = false;
                    timer = 0;
                }

                if (collect)
                {
                    animState = 5;
                    collect = false;
                    timer = 0;
                }

                // Zombie bite and eat override everything above. eat is checked last, so with both
                // flags set the state is 9; clearing each flag makes it play for one frame only.
                if (zombie)
                {
                    if (zom.bite)
                    {
                        animState = 8;
                        zom.bite = false;

                    }

                    if (zom.eat)
                    {
                        animState = 9;
                        zom.eat = false;

                    }
                }
            }
            else
            {
                // While the settings box or build mode is open, the character is held at 0 and the
                // idle count restarts. Pending hit and collect flags stay set and apply once the
                // gate opens again.
                animState = 0;
                timer = 0;
            }


        }
        else
        {

        }

        // Reached on every path, including towers, so the Animator always gets the current state.
        // An object without an Animator still runs all the logic above, but nothing is sent.
        if(GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().SetInteger("state", animState);
        }


	}



    
}
