/*
 * Runs one player's melee attack, dash and cooldown bar. Update reads that player's button flags
 * from Players and skips them while the player's settings box or build mode is open or the player
 * is driving the car; a swing or dash starts a coroutine and sets canSwing false. The coroutine
 * plays effects, attacks or pushes, then starts a refill that HUD advances, raising hud.coolDown
 * from 0 to 1 and setting canSwing true when the bar is full. The weapon's tag encodes attack
 * strength, set from attackPower, from ReadCSV or by a one-time upgrade, and Shoot copies it to
 * projectiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class Melee : MonoBehaviour
{
    public MeleeHUD hud;
    public GameObject weapon;
    public GameObject trail;
    public GameObject sound;
    /// <summary>
    /// When true, a swing spawns projectile instead of showing weapon, and the trail stays off.
    /// </summary>
    public bool shoot;
    /// <summary>
    /// When true, a swing also turns on the run particles and sets running for swingLength.
    /// </summary>
    public bool tackle;
    /// <summary>
    /// False from the start of a swing or dash until HUD's refill reaches 1; Gun also requires it
    /// to fire.
    /// </summary>
    public bool canSwing = true;
    public bool running;
    /// <summary>
    /// Seconds the weapon and trail stay active after the attack.
    /// </summary>
    public float swingLength = 1;
    /// <summary>
    /// Refill rate of the bar per second: a swing's refill takes 1/coolDown seconds and a dash's
    /// takes 2/coolDown.
    /// </summary>
    public float coolDown = 3;
    /// <summary>
    /// Which player's flags are read (1 to 4); Gun copies this value.
    /// </summary>
    public int player = 2;

    public GameObject projectile;
    /// <summary>
    /// Values 1 to 4 map to Attack_Low through Attack_Max in Start; this also decides whether the
    /// upgrade gives Max or High.
    /// </summary>
    public int attackPower = 1;
    /// <summary>
    /// Set once the attack upgrade has been applied, so the tag is not rewritten every frame.
    /// </summary>
    private bool upgrade;
    /// <summary>
    /// True while the bar refills after a swing.
    /// </summary>
    private bool fill;

    public ParticleSystem run;
    public ParticleSystem run2;
    /// <summary>
    /// True while the bar refills after a dash, at half the swing rate.
    /// </summary>
    private bool dashfill;
    /// <summary>
    /// Seconds the dash trail and dust stay on after the push.
    /// </summary>
    public float trailLength = 1;
    public GameObject dashtrail;
    public ParticleSystem dashdust;
    public ParticleSystem dashdust2;

    // Use this for initialization
    void Start()
    {
        // Values outside 1 to 4 leave the weapon's tag as it is set on the object.
        if (attackPower == 1)
        {
            weapon.tag = "Attack_Low";
        }
        else if (attackPower == 2)
        {
            weapon.tag = "Attack_Medium";
        }
        else if (attackPower == 3)
        {
            weapon.tag = "Attack_High";
        }
        else if (attackPower == 4)
        {
            weapon.tag = "Attack_Max";
        }
    }

    /// <summary>
    /// Overrides timing and strength from a CSVTable on the same object, when one is present.
    /// Values are parsed with the invariant culture, so a decimal point reads the same in every
    /// locale; text that is not a number makes float.Parse throw, and a power other than 1 to 4
    /// leaves the tag unchanged.
    /// </summary>
    void ReadCSV()
    {
        var CSV = transform.GetComponent<CSVTable>();
        if (CSV)
        {
            swingLength = float.Parse(CSV.Find_id("Survivor_Attack_Duration").value, CultureInfo.InvariantCulture);
            coolDown = float.Parse(CSV.Find_id("Survivor_Attack_Cooldown").value, CultureInfo.InvariantCulture);
            if (float.Parse(CSV.Find_id("Survivor_Attack_Power").value, CultureInfo.InvariantCulture) == 1)
            {
                weapon.tag = "Attack_Low";
            }
            else if (float.Parse(CSV.Find_id("Survivor_Attack_Power").value, CultureInfo.InvariantCulture) == 2)
            {
                weapon.tag = "Attack_Medium";
            }
            else if (float.Parse(CSV.Find_id("Survivor_Attack_Power").value, CultureInfo.InvariantCulture) == 3)
            {
                weapon.tag = "Attack_High";
            }
            else if (float.Parse(CSV.Find_id("Survivor_Attack_Power").value, CultureInfo.InvariantCulture) == 4)
            {
                weapon.tag = "Attack_Max";
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each player checks only their own settings box and build flags, so an open menu blocks
        // only that player's actions; HUD below still runs every frame, so a refill finishes even
        // while blocked.
        if ((player == 1 && !PlayerManager.p1SettingsBox && !PlayerManager.p1Build) || (player == 2 && !PlayerManager.p2SettingsBox && !PlayerManager.p2Build) || (player == 3 && !PlayerManager.p3SettingsBox && !PlayerManager.p3Build) || (player == 4 && !PlayerManager.p4SettingsBox && !PlayerManager.p4Build))
        {
            if (player == 1 && Car.driver != 1)
            {
                // Swing on R2 only while L1 is not held, so the button Gun uses for aiming never
                // triggers a melee swing; canSwing prevents a new swing until the refill
                // completes.
                if (!Players.p1L1 && Players.p1R2 && canSwing && Car.driver != 1)
                {
                    StartCoroutine("SwingTime");
                    canSwing = false;
                }
    
                // Dash on X, ignored while placing, while L2 is held, during tutorial dialogue or
                // when no dashtrail is assigned; X is cleared so one press dashes once.
                if (Players.p1X && canSwing && !Place.placing && dashtrail && !Players.p1L2 && !TutorialQuest.talking)
                {
                    StartCoroutine("DashTime");
                    canSwing = false;
                    Players.p1X = false;
                }
    
                // Applied once: an attackPower above 2 gives Attack_Max, otherwise Attack_High;
                // for example, 1 becomes High and 3 becomes Max.
                if (PlayerUpgrades.player1Atk && !upgrade)
                {
                    if (attackPower > 2)
                    {
                        weapon.tag = "Attack_Max";
                    }
                    else
                    {
                        weapon.tag = "Attack_High";
                    }
                    upgrade = true;
                }
            }
    
            // Players 2 to 4 repeat the same three checks with their own flags.
            if (player == 2 && Car.driver != 2)
            {
                if (!Players.p2L1 && Players.p2R2 && canSwing && Car.driver != 2) // R2
                {
                    StartCoroutine("SwingTime");
                    canSwing = false;
                }
                
                if (Players.p2X && canSwing && !Place.placing && dashtrail && !Players.p2L2 && !TutorialQuest.talking)
                {
                    StartCoroutine("DashTime");
                    canSwing = false;
                    Players.p2X = false;
                }
    
                if (PlayerUpgrades.player2Atk && !upgrade)
                {
                    if (attackPower > 2)
                    {
                        weapon.tag = "Attack_Max";
                    }
                    else
                    {
                        weapon.tag = "Attack_High";
                    }
                    upgrade = true;
                }
            }
    
            if (player == 3 && Car.driver != 3)
            {
                if (!Players.p3L1 && Players.p3R2 && canSwing && Car.driver != 3)
                {
                    StartCoroutine("SwingTime");
                    canSwing = false;
                }
    
                if (Players.p3X && canSwing && !Place.placing && dashtrail && !Players.p3L2 && !TutorialQuest.talking)
                {
                    StartCoroutine("DashTime");
                    canSwing = false;
                    Players.p3X = false;
                }
    
                if (PlayerUpgrades.player3Atk && !upgrade)
                {
                    if (attackPower > 2)
                    {
                        weapon.tag = "Attack_Max";
                    }
                    else
                    {
                        weapon.tag = "Attack_High";
                    }
                    upgrade = true;
                }
            }
    
            if (player == 4 && Car.driver != 4)
            {
                if (!Players.p4L1 && Players.p4R2 && canSwing && Car.driver != 4)
                {
                    StartCoroutine("SwingTime");
                    canSwing = false;
                }
    
                if (Players.p4X && canSwing && !Place.placing && dashtrail && !Players.p4L2 && !TutorialQuest.talking)
                {
                    StartCoroutine("DashTime");
                    canSwing = false;
                    Players.p4X = false;
                }
    
                if (PlayerUpgrades.player4Atk && !upgrade)
                {
                    if (attackPower > 2)
                    {
                        weapon.tag = "Attack_Max";
                    }
                    else
                    {
                        weapon.tag = "Attack_High";
                    }
                    upgrade = true;
                }
            }
        }

        HUD();
    }

    void HUD()
    {
        // Example: coolDown 3 adds 3 per second, so the bar goes from 0 to 1 in about 0.33 s, and
        // canSwing returns then.
        if (fill)
        {
            hud.coolDown += coolDown * Time.deltaTime;
            if (hud.coolDown >= 1)
            {
                hud.coolDown = 1;
                canSwing = true;
                fill = false;
            }
        }    
        if (dashfill)
        {
            // Half the rate: with coolDown 3, a dash refill takes about 0.67 s.
            hud.coolDown += (coolDown/2) * Time.deltaTime;
            if (hud.coolDown >= 1)
            {
                hud.coolDown = 1;
                canSwing = true;
                dashfill = false;
            }
        }  
    }

    void Shoot()
    {
        Instantiate(sound, transform.position, Quaternion.identity);
        GameObject newBullet = Instantiate(projectile, transform.position, transform.rotation);
        // The projectile carries the weapon's strength tag, including any upgrade.
        newBullet.tag = weapon.tag;
    }

    void Swing()
    {
        Instantiate(sound, transform.position, Quaternion.identity);
        // SwingTime turns the weapon off again after swingLength.
        weapon.SetActive(true);
    }

    void Dash()
    {
        // Needs a parent with a Rigidbody; pushes it along this object's up axis with a force of
        // 1000 in the default force mode.
        transform.parent.GetComponent<Rigidbody>().AddForce(transform.up * 1000);
    }

    /// <summary>
    /// Attack sequence: 0.05 s of wind-up effects, then the shot or swing, then the bar is emptied
    /// and the refill starts; after swingLength the weapon and trail are hidden and the tackle
    /// effects stop. Update has already set canSwing false.
    /// </summary>
    IEnumerator SwingTime()
    {
        if (!shoot)
        {
            trail.SetActive(true);
        }
        if (tackle)
        {
            var em = run.emission;
            var em2 = run2.emission;
            em.enabled = true;
            em2.enabled = true;
        }
        yield return new WaitForSeconds(0.05f);
        if (shoot)
        {
            Shoot();
        }
        else
        {
            Swing();
        }
        if (tackle)
        {
            running = true;
        }
        fill = true;
        hud.coolDown = 0;
        yield return new WaitForSeconds(swingLength);
        if (tackle)
        {
            running = false;
            var em = run.emission;
            var em2 = run2.emission;
            em.enabled = false;
            em2.enabled = false;
        }
        weapon.SetActive(false);
        trail.SetActive(false);
    }

    /// <summary>
    /// Same timing as SwingTime, for the dash: effects on, push after 0.05 s, refill at half rate,
    /// effects off after trailLength.
    /// </summary>
    IEnumerator DashTime()
    {
        dashtrail.SetActive(true);
        var em = dashdust.emission;
        var em2 = dashdust2.emission;
        em.enabled = true;
        em2.enabled = true;
        yield return new WaitForSeconds(0.05f);
        Dash();
        dashfill = true;
        hud.coolDown = 0;
        yield return new WaitForSeconds(trailLength);
        dashtrail.SetActive(false);
        em.enabled = false;
        em2.enabled = false;
    }
}
