/*
 * Handles one player's gun. Each frame it reads that player's fire input from the shared Players
 * flags, fires while rounds are loaded and the paired Melee allows it, and switches between the
 * weapon, gun and aim objects to match. Loaded rounds and reserve live in static PlayerResources
 * fields, chosen by the player number copied from Melee at Start. Two coroutines drive the timing:
 * Cool refills one round per reload interval up to six and then re-enables shooting, while
 * Coolito, started after each shot, cancels any running Cool and re-enables shooting after
 * coolDown. Update starts Cool again after ten seconds without activity or whenever the magazine
 * is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
    /// <summary>
    /// Prefab that Fire spawns as the projectile, at this object's position and rotation.
    /// </summary>
    public GameObject bullet;
    /// <summary>
    /// Sound prefab spawned with every shot; unlike the muzzle flash, it is not destroyed here.
    /// </summary>
    public GameObject gunShot;
    /// <summary>
    /// Muzzle flash prefab; Fire destroys each instance one second after creating it.
    /// </summary>
    public GameObject muzzle;
    /// <summary>
    /// Prefab that Click spawns when fire is pressed with no loaded rounds.
    /// </summary>
    public GameObject click;
    /// <summary>
    /// Counts shots since Update last started a reload; Update resets it to zero at that point.
    /// </summary>
    private int shots;
    /// <summary>
    /// Seconds after a shot before Coolito sets canShoot back to true.
    /// </summary>
    public float coolDown;
    /// <summary>
    /// Seconds Cool waits before each of its six one-round refill steps, so a full Cool run lasts
    /// six times this value.
    /// </summary>
    public float reload;
    /// <summary>
    /// Selects which player's input and ammo fields are used (1 to 4); Start overwrites it from
    /// Melee, so the Inspector value is replaced.
    /// </summary>
    public int player;
    /// <summary>
    /// Melee on the same object; its canSwing must be true to fire, so a swing or dash cooldown
    /// also blocks shooting.
    /// </summary>
    private Melee melee;
    /// <summary>
    /// Melee weapon object, shown only when not aiming and not in a shot cooldown.
    /// </summary>
    public GameObject weapon;
    /// <summary>
    /// Gun model, shown while aiming or while canShoot is false.
    /// </summary>
    public GameObject gun;
    /// <summary>
    /// Aim indicator, shown only while the aim button is held and Melee can swing.
    /// </summary>
    public GameObject aim;
    /// <summary>
    /// False from a shot until Coolito's cooldown ends or a Cool run completes; while false, the
    /// gun model stays out.
    /// </summary>
    public bool canShoot = true;
    /// <summary>
    /// Seconds since the last reset by a shot, a click, Coolito or a Cool step; once it passes 10,
    /// Update starts a reload.
    /// </summary>
    private float timer;
    /// <summary>
    /// True while a Cool run is in progress; it stops Update from starting a second run on top of
    /// it.
    /// </summary>
    private bool reloading;

    // Use this for initialization
    void Start()
    {
        // Needs a Melee on the same object; taking the player number from it makes both components
        // read the same player's input.
        melee = GetComponent<Melee>();
        player = melee.player;
        // Starts a reload at spawn, topping up from reserve one round per interval; it is started
        // by name so that StopCoroutine("Cool") in Coolito can stop it.
        StartCoroutine("Cool");
    }

    void OnDisable()
    {
        // Clears the flag so that, once enabled again, Update's reload check is not blocked by a
        // stale value.
        reloading = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Player 1 block; the three blocks below follow the same pattern for players 2 to 4 with
        // their own fields. All of it is skipped while this player is the car driver.
        if (player == 1 && Car.driver != 1)
        {
            // Visual state: holding L1 with Melee free shows the gun and aim; after a shot, while
            // canShoot is false, the gun stays out without the aim; otherwise the melee weapon is
            // shown. Each SetActive runs only when the state actually changes.
            if (Players.p1L1 && melee.canSwing) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
                if (!aim.activeSelf) {aim.SetActive(true);}
            } else if (!canShoot) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
            } else 
            {
                if (!weapon.activeSelf) {weapon.SetActive(true);}
                if (gun.activeSelf) {gun.SetActive(false);}
                if (aim.activeSelf) {aim.SetActive(false);}
            }

            // Auto
            if (Players.p1Control == 0)
            {
                if (Players.p1L1 && Players.p1R1 && canShoot && melee.canSwing)
                {
                    // Example: with 3 loaded rounds, a shot leaves 2, sets canShoot false and
                    // starts Coolito, which blocks further shots for coolDown seconds and cancels
                    // any reload in progress.
                    if (PlayerResources.player1loadedbullet > 0)
                    {
                        timer = 0;
                        if (PlayerResources.player1loadedbullet >= 1) // Rapid
                        {
                            Fire();
                            shots++;
                            PlayerResources.player1loadedbullet--;
                            StartCoroutine("Coolito");
                            canShoot = false;
                        }
                        // The R1 flag is cleared whether or not a round fired, so one set flag
                        // produces at most one shot or click.
                        Players.p1R1 = false;
                    }
                    else
                    {
                        // Empty magazine: only the click prefab is spawned, no round is spent and
                        // canShoot stays true.
                        timer = 0;
                        Click();
                        Players.p1R1 = false;
                    }
                }
            } else if (Players.p1R1 && canShoot && melee.canSwing) // Hold
            {
                // Hold mode: the same firing steps as above, but L1 is not required.
                if (PlayerResources.player1loadedbullet > 0)
                {
                    timer = 0;
                    if (PlayerResources.player1loadedbullet >= 1) // Rapid
                    {
                        Fire();
                        shots++;
                        PlayerResources.player1loadedbullet--;
                        StartCoroutine("Coolito");
                        canShoot = false;
                    }
                    Players.p1R1 = false;
                }
                else
                {
                    Click();
                    Players.p1R1 = false;
                }
            }

            // Automatic reload runs when no Cool is active and either the timer has passed 10
            // seconds or no rounds are loaded. With rounds left this means 10 idle seconds; with
            // the magazine still empty, a new Cool starts on the first frame after the previous
            // one clears reloading.
            if (!reloading && (timer > 10f || PlayerResources.player1loadedbullet <= 0)) 
            {
                StartCoroutine("Cool");
                shots = 0;
                timer = 0;
            } else {
                // Accumulates seconds; it also runs during a reload, but each Cool step sets it
                // back to zero.
                timer += 1f * Time.deltaTime;
            }
        }

        // Player 2: the same steps using the p2 input flags and player2 ammo fields.
        if (player == 2 && Car.driver != 2)
        {
            if (Players.p2L1 && melee.canSwing) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
                if (!aim.activeSelf) {aim.SetActive(true);}
            } else if (!canShoot) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
            } else 
            {
                if (!weapon.activeSelf) {weapon.SetActive(true);}
                if (gun.activeSelf) {gun.SetActive(false);}
                if (aim.activeSelf) {aim.SetActive(false);}
            }

            // Auto
            if (Players.p2Control == 0)
            {
                if (Players.p2L1 && Players.p2R1 && canShoot && melee.canSwing)
                {
                    if (PlayerResources.player2loadedbullet > 0)
                    {
                        timer = 0;
                        if (PlayerResources.player2loadedbullet >= 1) // Rapid
                        {
                            Fire();
                            shots++;
                            PlayerResources.player2loadedbullet--;
                            StartCoroutine("Coolito");
                            canShoot = false;
                        }
                        Players.p2R1 = false;
                    }
                    else
                    {
                        timer = 0;
                        Click();
                        Players.p2R1 = false;
                    }
                }
            } else if (Players.p2R1 && canShoot && melee.canSwing) // Hold
            {
                if (PlayerResources.player2loadedbullet > 0)
                {
                    timer = 0;
                    if (PlayerResources.player2loadedbullet >= 1) // Rapid
                    {
                        Fire();
                        shots++;
                        PlayerResources.player2loadedbullet--;
                        StartCoroutine("Coolito");
                        canShoot = false;
                    }
                    Players.p2R1 = false;
                }
                else
                {
                    Click();
                    Players.p2R1 = false;
                }
            }

            if (!reloading && (timer > 10f || PlayerResources.player2loadedbullet <= 0)) 
            {
                StartCoroutine("Cool");
                shots = 0;
                timer = 0;
            } else {
                timer += 1f * Time.deltaTime;
            }
        }

        // Player 3: the same pattern using the p3 input flags and player3 ammo fields.
        if (player == 3 && Car.driver != 3)
        {
            if (Players.p3L1 && melee.canSwing) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
                if (!aim.activeSelf) {aim.SetActive(true);}
            } else if (!canShoot) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
            } else 
            {
                if (!weapon.activeSelf) {weapon.SetActive(true);}
                if (gun.activeSelf) {gun.SetActive(false);}
                if (aim.activeSelf) {aim.SetActive(false);}
            }

            // Auto
            if (Players.p3Control == 0)
            {
                if (Players.p3L1 && Players.p3R1 && canShoot && melee.canSwing)
                {
                    if (PlayerResources.player3loadedbullet > 0)
                    {
                        timer = 0;
                        if (PlayerResources.player3loadedbullet >= 1) // Rapid
                        {
                            Fire();
                            shots++;
                            PlayerResources.player3loadedbullet--;
                            StartCoroutine("Coolito");
                            canShoot = false;
                        }
                        Players.p3R1 = false;
                    }
                    else
                    {
                        Click();
                        Players.p3R1 = false;
                    }
                }
            } else if (Players.p3R1 && canShoot && melee.canSwing) // Hold
            {
                if (PlayerResources.player3loadedbullet > 0)
                {
                    timer = 0;
                    if (PlayerResources.player3loadedbullet >= 1) // Rapid
                    {
                        Fire();
                        shots++;
                        PlayerResources.player3loadedbullet--;
                        StartCoroutine("Coolito");
                        canShoot = false;
                    }
                    Players.p3R1 = false;
                }
                else
                {
                    Click();
                    Players.p3R1 = false;
                }
            }

            if (!reloading && (timer > 10f || PlayerResources.player3loadedbullet <= 0)) 
            {
                StartCoroutine("Cool");
                shots = 0;
                timer = 0;
            } else {
                timer += 1f * Time.deltaTime;
            }
        }

        // Player 4: the same pattern using the p4 input flags and player4 ammo fields.
        if (player == 4 && Car.driver != 4)
        {
            if (Players.p4L1 && melee.canSwing) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
                if (!aim.activeSelf) {aim.SetActive(true);}
            } else if (!canShoot) 
            {
                if (weapon.activeSelf) {weapon.SetActive(false);}
                if (!gun.activeSelf) {gun.SetActive(true);}
            } else 
            {
                if (!weapon.activeSelf) {weapon.SetActive(true);}
                if (gun.activeSelf) {gun.SetActive(false);}
                if (aim.activeSelf) {aim.SetActive(false);}
            }

            // Auto
            if (Players.p4Control == 0)
            {
                if (Players.p4L1 && Players.p4R1 && canShoot && melee.canSwing)
                {
                    if (PlayerResources.player4loadedbullet > 0)
                    {
                        timer = 0;
                        if (PlayerResources.player4loadedbullet >= 1) // Rapid
                        {
                            Fire();
                            shots++;
                            PlayerResources.player4loadedbullet--;
                            StartCoroutine("Coolito");
                            canShoot = false;
                        }
                        Players.p4R1 = false;
                    }
                    else
                    {
                        Click();
                        Players.p4R1 = false;
                    }
                }
            } else if (Players.p4R1 && canShoot && melee.canSwing) // Hold
            {
                if (PlayerResources.player4loadedbullet > 0)
                {
                    timer = 0;
                    if (PlayerResources.player4loadedbullet >= 1) // Rapid
                    {
                        Fire();
                        shots++;
                        PlayerResources.player4loadedbullet--;
                        StartCoroutine("Coolito");
                        canShoot = false;
                    }
                    Players.p4R1 = false;
                }
                else
                {
                    Click();
                    Players.p4R1 = false;
                }
            }

            if (!reloading && (timer > 10f || PlayerResources.player4loadedbullet <= 0)) 
            {
                StartCoroutine("Cool");
                shots = 0;
                timer = 0;
            } else {
                timer += 1f * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Spawns the bullet, shot sound and muzzle flash at the gun's current position and rotation;
    /// only the flash is destroyed here, one second later. Ammo and canShoot are handled by the
    /// callers.
    /// </summary>
    void Fire()
    {
        Instantiate(bullet, transform.position, transform.rotation);
        Instantiate(gunShot, transform.position, transform.rotation);
        GameObject boom = Instantiate(muzzle, transform.position, transform.rotation);
        Destroy(boom, 1f);
    }

    /// <summary>
    /// Dry-fire feedback used when the loaded count is zero; it spends nothing and leaves canShoot
    /// unchanged.
    /// </summary>
    void Click()
    {
        Instantiate(click, transform.position, transform.rotation);
    }

    /// <summary>
    /// Reload in six identical steps: each waits reload seconds, then moves one round from the
    /// player's reserve (maxbullet) to loaded if reserve is above zero and loaded is below 6.
    /// Example: loaded 2 with reserve 3 ends at loaded 5, reserve 0; loaded 5 with reserve 10 ends
    /// at 6 and 9, and the later steps do nothing. If Coolito stops the run early, rounds already
    /// moved stay loaded.
    /// </summary>
    IEnumerator Cool()
    {
        // Set before the first wait so that Update cannot start a second Cool during this run.
        reloading = true;
        timer = 0;
        yield return new WaitForSeconds(reload);
        if (player == 1)
        {
            // The limit of 6 keeps the magazine at six or fewer even when the run starts partly
            // full.
            if (PlayerResources.player1maxbullet > 0 && PlayerResources.player1loadedbullet < 6) 
            {
                PlayerResources.player1loadedbullet++;
                PlayerResources.player1maxbullet--;
            }
        } else if (player == 2)
        {
            if (PlayerResources.player2maxbullet > 0 && PlayerResources.player2loadedbullet < 6) 
            {
                PlayerResources.player2loadedbullet++;
                PlayerResources.player2maxbullet--;
            }
        } else if (player == 3)
        {
            if (PlayerResources.player3maxbullet > 0 && PlayerResources.player3loadedbullet < 6) 
            {
                PlayerResources.player3loadedbullet++;
                PlayerResources.player3maxbullet--;
            }
        } else if (player == 4)
        {
            if (PlayerResources.player4maxbullet > 0 && PlayerResources.player4loadedbullet < 6) 
            {
                PlayerResources.player4loadedbullet++;
                PlayerResources.player4maxbullet--;
            }
        }
        // Resetting timer after each step keeps the idle count from carrying across the reload.
        timer = 0;

        // Second step; the remaining steps repeat the same wait-and-move pattern.
        yield return new WaitForSeconds(reload);
        if (player == 1)
        {
            if (PlayerResources.player1maxbullet > 0 && PlayerResources.player1loadedbullet < 6) 
            {
                PlayerResources.player1loadedbullet++;
                PlayerResources.player1maxbullet--;
            }
        } else if (player == 2)
        {
            if (PlayerResources.player2maxbullet > 0 && PlayerResources.player2loadedbullet < 6) 
            {
                PlayerResources.player2loadedbullet++;
                PlayerResources.player2maxbullet--;
            }
        } else if (player == 3)
        {
            if (PlayerResources.player3maxbullet > 0 && PlayerResources.player3loadedbullet < 6) 
            {
                PlayerResources.player3loadedbullet++;
                PlayerResources.player3maxbullet--;
            }
        } else if (player == 4)
        {
            if (PlayerResources.player4maxbullet > 0 && PlayerResources.player4loadedbullet < 6) 
            {
                PlayerResources.player4loadedbullet++;
                PlayerResources.player4maxbullet--;
            }
        }
        timer = 0;
        
        yield return new WaitForSeconds(reload);
        if (player == 1)
        {
            if (PlayerResources.player1maxbullet > 0 && PlayerResources.player1loadedbullet < 6) 
            {
                PlayerResources.player1loadedbullet++;
                PlayerResources.player1maxbullet--;
            }
        } else if (player == 2)
        {
            if (PlayerResources.player2maxbullet > 0 && PlayerResources.player2loadedbullet < 6) 
            {
                PlayerResources.player2loadedbullet++;
                PlayerResources.player2maxbullet--;
            }
        } else if (player == 3)
        {
            if (PlayerResources.player3maxbullet > 0 && PlayerResources.player3loadedbullet < 6) 
            {
                PlayerResources.player3loadedbullet++;
                PlayerResources.player3maxbullet--;
            }
        } else if (player == 4)
        {
            if (PlayerResources.player4maxbullet > 0 && PlayerResources.player4loadedbullet < 6) 
            {
                PlayerResources.player4loadedbullet++;
                PlayerResources.player4maxbullet--;
            }
        }
        timer = 0;

        yield return new WaitForSeconds(reload);
        if (player == 1)
        {
            if (PlayerResources.player1maxbullet > 0 && PlayerResources.player1loadedbullet < 6) 
            {
                PlayerResources.player1loadedbullet++;
                PlayerResources.player1maxbullet--;
            }
        } else if (player == 2)
        {
            if (PlayerResources.player2maxbullet > 0 && PlayerResources.player2loadedbullet < 6) 
            {
                PlayerResources.player2loadedbullet++;
                PlayerResources.player2maxbullet--;
            }
        } else if (player == 3)
        {
            if (PlayerResources.player3maxbullet > 0 && PlayerResources.player3loadedbullet < 6) 
            {
                PlayerResources.player3loadedbullet++;
                PlayerResources.player3maxbullet--;
            }
        } else if (player == 4)
        {
            if (PlayerResources.player4maxbullet > 0 && PlayerResources.player4loadedbullet < 6) 
            {
                PlayerResources.player4loadedbullet++;
                PlayerResources.player4maxbullet--;
            }
        }
        timer = 0;

        yield return new WaitForSeconds(reload);
        if (player == 1)
        {
            if (PlayerResources.player1maxbullet > 0 && PlayerResources.player1loadedbullet < 6) 
            {
                PlayerResources.player1loadedbullet++;
                PlayerResources.player1maxbullet--;
            }
        } else if (player == 2)
        {
            if (PlayerResources.player2maxbullet > 0 && PlayerResources.player2loadedbullet < 6) 
            {
                PlayerResources.player2loadedbullet++;
                PlayerResources.player2maxbullet--;
            }
        } else if (player == 3)
        {
            if (PlayerResources.player3maxbullet > 0 && PlayerResources.player3loadedbullet < 6) 
            {
                PlayerResources.player3loadedbullet++;
                PlayerResources.player3maxbullet--;
            }
        } else if (player == 4)
        {
            if (PlayerResources.player4maxbullet > 0 && PlayerResources.player4loadedbullet < 6) 
            {
                PlayerResources.player4loadedbullet++;
                PlayerResources.player4maxbullet--;
            }
        }
        timer = 0;

        yield return new WaitForSeconds(reload);
        if (player == 1)
        {
            if (PlayerResources.player1maxbullet > 0 && PlayerResources.player1loadedbullet < 6) 
            {
                PlayerResources.player1loadedbullet++;
                PlayerResources.player1maxbullet--;
            }
        } else if (player == 2)
        {
            if (PlayerResources.player2maxbullet > 0 && PlayerResources.player2loadedbullet < 6) 
            {
                PlayerResources.player2loadedbullet++;
                PlayerResources.player2maxbullet--;
            }
        } else if (player == 3)
        {
            if (PlayerResources.player3maxbullet > 0 && PlayerResources.player3loadedbullet < 6) 
            {
                PlayerResources.player3loadedbullet++;
                PlayerResources.player3maxbullet--;
            }
        } else if (player == 4)
        {
            if (PlayerResources.player4maxbullet > 0 && PlayerResources.player4loadedbullet < 6) 
            {
                PlayerResources.player4loadedbullet++;
                PlayerResources.player4maxbullet--;
            }
        }

        // Reached only when the run was not stopped. Shooting is re-enabled, and Update may start
        // another Cool right away if loaded is still zero.
        canShoot = true;
        timer = 0;
        reloading = false;
    }

    /// <summary>
    /// Post-shot cooldown. Cool is started by name in every call here, so stopping it by name means
    /// a shot interrupts any reload and clears reloading; the next reload then starts through
    /// Update's check.
    /// </summary>
    IEnumerator Coolito()
    {
        StopCoroutine("Cool");
        reloading = false;
        timer = 0;
        // canShoot stays false for coolDown seconds; no second Coolito can start in that time
        // because firing requires canShoot.
        yield return new WaitForSeconds(coolDown);
        canShoot = true;
    }
}
