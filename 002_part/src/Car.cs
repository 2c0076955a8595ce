/*
 * Runs a vehicle shared by up to four players and one NPC: a player in its trigger gets an enter
 * prompt, a button press makes that player the driver, and others who touch it while it is driven
 * ride along. FixedUpdate turns the driver's input into forces and yaw and drains fuel, Update
 * clamps tilt and fuel, moves the fuel needle, tags the car by speed and handles entry, and
 * LateUpdate seats and ejects occupants. The static driver index, 0 for nobody or 1 to 4 for a
 * player, selects most branches and is shared by all instances, as is gas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Rigidbody on the same GameObject, fetched in Start, and relies on Unity's trigger and
/// collision callbacks to learn who is near the car and what it hits.
/// </summary>
public class Car : MonoBehaviour {
    /// <summary>
    /// Physics body that every driving force acts on; FixedUpdate zeroes its velocity each step
    /// while nobody drives, so a parked car does not roll or drift.
    /// </summary>
    private Rigidbody rb;
    /// <summary>
    /// Index 1 to 4 of the player whose collider last stayed in the trigger; Update offers the
    /// enter action to that player alone, so with two players at the door the one reported last
    /// wins.
    /// </summary>
    private int player;
    /// <summary>
    /// Current driver: 0 when empty, otherwise the player index 1 to 4. Static, so every Car
    /// instance and any other class reading Car.driver share one value; Start resets it to 0.
    /// </summary>
    public static int driver;
    /// <summary>
    /// Fuel held in a static field. Driving drains it, Update clamps it at 0 and drives the needle
    /// from it, and a value of 0 or less ejects everyone in LateUpdate; below 10 the engine pushes
    /// with less force.
    /// </summary>
    public static float gas;
    /// <summary>
    /// Prompt shown instead of the enter options when a player waits by the car with an empty tank.
    /// </summary>
    public GameObject nogas;
    /// <summary>
    /// Enter prompt; Update renames it by the waiting player's control scheme and resets its
    /// rotation each time it is shown.
    /// </summary>
    public GameObject options;
    /// <summary>
    /// HUD needle rotated about its local z axis to show gas; looked up by scene path in Update
    /// while unset.
    /// </summary>
    public GameObject needle;
    /// <summary>
    /// Latch that lets OnTriggerStay raise menu once per visit instead of every physics step;
    /// cleared by OnTriggerExit or when a player takes the wheel.
    /// </summary>
    private bool active;
    /// <summary>
    /// True while a player is in the trigger and the enter prompt may be shown; LateUpdate also
    /// clears it when the driver dies.
    /// </summary>
    private bool menu;
    /// <summary>
    /// Three dust systems whose emission is switched together; only dust is null-checked before all
    /// three are used, so dust1 and dust2 need to be set whenever dust is.
    /// </summary>
    public ParticleSystem dust;
    public ParticleSystem dust1;
    public ParticleSystem dust2;
    /// <summary>
    /// Exhaust object shown while someone drives and hidden when the car is empty; each use checks
    /// it first, so it may be left unset.
    /// </summary>
    public GameObject exhaust;
    /// <summary>
    /// Occupant objects filled by GameObject.Find on the first LateUpdate after a player boards and
    /// set back to null when that player leaves, so the next boarding searches again.
    /// </summary>
    private GameObject p1;
    private GameObject p2;
    private GameObject p3;
    private GameObject p4;
    /// <summary>
    /// NPC object taken from the trigger contact; while aboard it rides in the slot whose number
    /// matches the driver.
    /// </summary>
    private GameObject npc;
    /// <summary>
    /// Per-player boarding flags. OnTriggerStay sets them for passengers, LateUpdate re-sets the
    /// driver's own each frame, and each exit path clears them.
    /// </summary>
    private bool p1incar;
    private bool p2incar;
    private bool p3incar;
    private bool p4incar;
    /// <summary>
    /// Boarding flag for the NPC, static and therefore shared by all instances and readable from
    /// other classes.
    /// </summary>
    public static bool npcincar;
    /// <summary>
    /// Needle angle in degrees, recomputed from gas every frame.
    /// </summary>
    private float needlePos;
    /// <summary>
    /// Driver's seat; the driver is also turned to the car's rotation and shrunk while sitting
    /// here.
    /// </summary>
    public Transform slotD;
    /// <summary>
    /// Passenger seats: player N rides at slotN, and the NPC takes the slot numbered like the
    /// driver, which is free because the driver sits at slotD.
    /// </summary>
    public Transform slot1;
    public Transform slot2;
    public Transform slot3;
    public Transform slot4;
    /// <summary>
    /// Drop-off points. exit1 is for whoever was driving, passenger player N leaves at exit N+1,
    /// and the NPC leaves at the exit one past the driver's number; when the car is already empty,
    /// LateUpdate sends player 1 to exit1 and the NPC to exit5.
    /// </summary>
    public Transform exit1;
    public Transform exit2;
    public Transform exit3;
    public Transform exit4;
    public Transform exit5;
    public Transform[] spawnPoints;
    /// <summary>
    /// Looked up by path the first time a player presses a pedal; until found, the pedal still
    /// pushes the car but it does not turn.
    /// </summary>
    private GameObject player1Actions;
    private GameObject player2Actions;
    private GameObject player3Actions;
    private GameObject player4Actions;
    /// <summary>
    /// Guard checked by OnCollisionEnter before spawning impact effects; that method clears it
    /// again before returning.
    /// </summary>
    private bool placed;
    public GameObject sound;
    public GameObject particle;
    /// <summary>
    /// Camera shake size taken from the last speed band in Update; it keeps its previous value
    /// while forward speed is under 5.
    /// </summary>
    private float shake;
    /// <summary>
    /// Fuel units drained per second of pedal input; at 0.75, 100 units last about 133 seconds of
    /// throttle, and holding forward and reverse together drains twice as fast.
    /// </summary>
    private float gasRate = 0.75f;
    /// <summary>
    /// Thrust multiplier that grows from 1 while a pedal is held and falls back to 1 when forward
    /// is released.
    /// </summary>
    private float acel = 1;
    /// <summary>
    /// Rate per second at which acel grows; with 5 and a 0.02 s physics step, acel rises by 0.1 per
    /// step and goes from 1 to 5 in about 40 steps, 0.8 s.
    /// </summary>
    public float acceleration = 5;
    /// <summary>
    /// Shown while someone drives and HerdSystem.time is below 15, hidden otherwise.
    /// </summary>
    public GameObject home;
    /// <summary>
    /// Shown while the driver's PlayerManager stats flag is set and HerdSystem.time is above 15, so
    /// at exactly 15 neither home nor compass is visible.
    /// </summary>
    public GameObject compass;

    /// <summary>
    /// Zeroes gas only for a new game whose tutorial is unfinished; otherwise the static gas keeps
    /// whatever it held. driver is reset here because static fields keep their value across scene
    /// loads.
    /// </summary>
    void Start() {
        if (Game.newGame && !TutorialQuest.finished) {
            gas = 0;
        }
        driver = 0;
        rb = GetComponent<Rigidbody>();
        // Fixes the center of mass at 0.5 units up the local y axis instead of the one the
        // Rigidbody would compute from its colliders.
        rb.centerOfMass = new Vector3(0, .5f, 0);
    }

    /// <summary>
    /// Runs once per physics step, so Time.deltaTime here returns the fixed step length and the
    /// forces, steering and fuel drain are per step. Ground snapping comes first, then the marker
    /// toggles, then the single branch for the current driver.
    /// </summary>
    void FixedUpdate()
    {
        // Bit 8 is set and then inverted, so the raycast below hits every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;
        RaycastHit hit;
        // Casts up to 100 units straight down from the car's origin; with no hit, none of the
        // grounding code runs that step.
        if (Physics.Raycast (transform.position, -Vector3.up, out hit, 100, layerMask)) {
            // More than 0.5 units above the hit point adds a large extra downward force each step,
            // pulling the car back to the ground quickly after a bump or jump.
            if(hit.distance > .5f){
                rb.AddForce(-Vector3.up * 20000);
            }
            if(hit.distance < 0f){
                transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.y);
            }
            // Draws the ray in the Scene view for debugging; it has no effect on play.
            Debug.DrawLine(transform.position, hit.point);
        }
        // Empty car: velocity is zeroed each step and every driving effect and HUD marker is
        // switched off.
        if (driver == 0) {
            rb.velocity = Vector3.zero;
            if(exhaust){
            if(exhaust.activeSelf){
                exhaust.SetActive(false);
            }
            }
            if (dust){
                var dustEmission = dust.emission;
                var dust1Emission = dust1.emission;
                var dust2Emission = dust2.emission;
                dustEmission.enabled = false;
                dust1Emission.enabled = false;
                dust2Emission.enabled = false;
            }
            if(home.activeSelf){
                home.SetActive(false);
            }
            if(compass.activeSelf){
                compass.SetActive(false);
            }
        } else if(HerdSystem.time < 15){
            if(!home.activeSelf){
                home.SetActive(true);
            }
        } else {
            if(home.activeSelf){
                home.SetActive(false);
            }
        }
        // Player 1 drives. The branches for drivers 2 to 4 below repeat these steps with that
        // player's input fields, stats flag and player object.
        if (driver == 1) {
            // Compass appears only for a driver whose stats flag is on and only once
            // HerdSystem.time passes 15, the point where home turns off.
            if (PlayerManager.p1Stats && HerdSystem.time > 15) {
                if(!compass.activeSelf){
                    compass.SetActive(true);
                }
            } else {
                if(compass.activeSelf){
                    compass.SetActive(false);
                }
            }
            if(exhaust){
                if(!exhaust.activeSelf){
                    exhaust.SetActive(true);
                }
            }
            // Extra downward force of 500 every step while driven, on top of the grounding push.
            rb.AddForce(-Vector3.up * 500);
            // Control scheme 0 drives with the left stick's Y axis; any other value drives with
            // the R2 and L2 triggers.
            if (Players.p1Control == 0) {
                if (Players.p1LeftStickY > 0) {
                    // Thrust depends on fuel: below 10 the forward force is 3000 × acel, otherwise
                    // 4500 × acel; e.g. at gas 50 and acel 2 the push is 9000, at gas 5 it is
                    // 6000.
                    if (gas < 10) {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    // acel is checked before the add, so it can end just above 5; e.g. 4.95 plus a
                    // 0.1 step gives 5.05, after which it stops growing.
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }
                    // The first pedal step only finds the player object and skips steering; after
                    // that yaw is stick X × 5.5 degrees per physics step, so a full stick turns
                    // 275 degrees per second at a 0.02 s step.
                    if (!player1Actions) { player1Actions = GameObject.Find("/Players/Player1");
                    } else { transform.Rotate(0f, Players.p1LeftStickX * 5.5f, 0f);}
                    // Drain per step is step length × 0.75, e.g. 0.02 × 0.75 = 0.015 units. gas
                    // can dip below 0 here; Update clamps it back.
                    gas -= Time.deltaTime * gasRate;
                } else {
                    // Not pushing forward resets the ramp to 1 and stops the dust, even while
                    // reverse is held.
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                // Reverse uses a fixed force, 2000 × 5 = 10000 below 10 gas or 3500 × 5 = 17500
                // otherwise; acel does not scale it but still ramps up.
                if (Players.p1LeftStickY < 0) {
                    if (gas < 10)
                    {
                        rb.AddForce(transform.forward * -2000 * 5);
                    }
                    else
                    {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }

                    // Steering sign is flipped while reversing, so the same stick direction turns
                    // the car the other way.
                    if (!player1Actions) { player1Actions = GameObject.Find("/Players/Player1");
                    } else { transform.Rotate(0f, -Players.p1LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                }
            } else {
                if (Players.p1R2) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else
                    {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust)
                    {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }

                    if (!player1Actions) { player1Actions = GameObject.Find("/Players/Player1");
                    } else { transform.Rotate(0f, Players.p1LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                } else
                {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                // L2 reverse matches the stick's negative-Y path, including the negated steering.
                if (Players.p1L2) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else
                    {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (!player1Actions) { player1Actions = GameObject.Find("/Players/Player1");
                    } else { transform.Rotate(0f, -Players.p1LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                }
            }

        } else if (driver == 2) {
            if (PlayerManager.p2Stats && HerdSystem.time > 15) {
                if(!compass.activeSelf){
                    compass.SetActive(true);
                }
            } else {
                if(compass.activeSelf){
                    compass.SetActive(false);
                }
            }
            if(exhaust){
                if(!exhaust.activeSelf){
                    exhaust.SetActive(true);
                }
            }
            rb.AddForce(-Vector3.up * 500);
            if (Players.p2Control == 0) {
                if (Players.p2LeftStickY > 0) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }

                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }

                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }

                    if (!player2Actions) { player2Actions = GameObject.Find("/Players/Player2");
                    } else { transform.Rotate(0f, Players.p2LeftStickX * 5.5f, 0f); }

                    gas -= Time.deltaTime * gasRate;
                } else {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                if (Players.p2LeftStickY < 0) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }

                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }

                    if (!player2Actions) { player2Actions = GameObject.Find("/Players/Player2");
                    } else { transform.Rotate(0f, -Players.p2LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                }
            } else {
                if (Players.p2R2) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }
                    if (!player2Actions) { player2Actions = GameObject.Find("/Players/Player2");
                    } else { transform.Rotate(0f, Players.p2LeftStickX * 5.5f, 0f); }

                    gas -= Time.deltaTime * gasRate;
                } else
                {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                if (Players.p2L2) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (!player2Actions) { player2Actions = GameObject.Find("/Players/Player2");
                    } else { transform.Rotate(0f, -Players.p2LeftStickX * 5.5f, 0f);}
                    gas -= Time.deltaTime * gasRate;
                }
            }
        } else if (driver == 3) {
            if (PlayerManager.p3Stats && HerdSystem.time > 15) {
                if(!compass.activeSelf){
                    compass.SetActive(true);
                }
            } else {
                if(compass.activeSelf){
                    compass.SetActive(false);
                }
            }
            if(exhaust){
                if(!exhaust.activeSelf){
                    exhaust.SetActive(true);
                }
            }
            rb.AddForce(-Vector3.up * 500);
            if (Players.p3Control == 0) {
                if (Players.p3LeftStickY > 0) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }
                    if (!player3Actions) { player3Actions = GameObject.Find("/Players/Player3");
                    } else { transform.Rotate(0f, Players.p3LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                } else {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                if (Players.p3LeftStickY < 0) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (!player3Actions) { player3Actions = GameObject.Find("/Players/Player3");
                    } else { transform.Rotate(0f, -Players.p3LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                }
            } else {
                if (Players.p3R2) {
                    if (gas < 10)
                    {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }
                    if (!player3Actions) { player3Actions = GameObject.Find("/Players/Player3");
                    } else { transform.Rotate(0f, Players.p3LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                } else {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                if (Players.p3L2) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (!player3Actions) { player3Actions = GameObject.Find("/Players/Player3");
                    } else { transform.Rotate(0f, -Players.p3LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                }
            }
        } else if (driver == 4) {
            if (PlayerManager.p4Stats && HerdSystem.time > 15) {
                if(!compass.activeSelf){
                    compass.SetActive(true);
                }
            } else {
                if(compass.activeSelf){
                    compass.SetActive(false);
                }
            }
            if(exhaust){
                if(!exhaust.activeSelf){
                    exhaust.SetActive(true);
                }
            }
            rb.AddForce(-Vector3.up * 500);
            if (Players.p4Control == 0) {
                if (Players.p4LeftStickY > 0) {
                    if (gas < 10)
                    {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else
                    {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }
                    if (!player4Actions) { player4Actions = GameObject.Find("/Players/Player4");
                    } else { transform.Rotate(0f, Players.p4LeftStickX * 5.5f, 0f); }

                    gas -= Time.deltaTime * gasRate;
                } else {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                if (Players.p4LeftStickY < 0) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5)
                    {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (!player4Actions) { player4Actions = GameObject.Find("/Players/Player4");
                    } else { transform.Rotate(0f, -Players.p4LeftStickX * 5.5f, 0f);}

                    gas -= Time.deltaTime * gasRate;
                }
            } else {
                if (Players.p4R2)
                {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * 3000 * acel);
                    } else
                    {
                        rb.AddForce(transform.forward * 4500 * acel);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (dust) {
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = true;
                        dust1Emission.enabled = true;
                        dust2Emission.enabled = true;
                    }
                    if (!player4Actions) { player4Actions = GameObject.Find("/Players/Player4");
                    } else { transform.Rotate(0f, Players.p4LeftStickX * 5.5f, 0f); }

                    gas -= Time.deltaTime * gasRate;
                } else {
                    acel = 1;
                    if (dust){
                        var dustEmission = dust.emission;
                        var dust1Emission = dust1.emission;
                        var dust2Emission = dust2.emission;
                        dustEmission.enabled = false;
                        dust1Emission.enabled = false;
                        dust2Emission.enabled = false;
                    }
                }
                if (Players.p4L2) {
                    if (gas < 10) {
                        rb.AddForce(transform.forward * -2000 * 5);
                    } else
                    {
                        rb.AddForce(transform.forward * -3500 * 5);
                    }
                    if (acel < 5) {
                        acel += Time.deltaTime * acceleration;
                    }
                    if (!player4Actions) { player4Actions = GameObject.Find("/Players/Player4");
                    } else { transform.Rotate(0f, -Players.p4LeftStickX * 5.5f, 0f);}
                    gas -= Time.deltaTime * gasRate;
                }
            }
        }
    }

    /// <summary>
    /// Per-frame upkeep: tutorial fuel lock, righting a tipped car, the fuel needle, the speed tag
    /// and the enter prompt, ending with the fuel clamp that LateUpdate relies on.
    /// </summary>
    void Update()
    {
        // Before tutorial objective 3 the tank is forced empty every frame, so the prompt shows
        // no-gas instead of entry and LateUpdate ejects any driver.
        if(TutorialQuest.objective < 3){
            gas = 0;
        }
        // Euler x is reported in 0 to 360; a pitch between 90 and 270, nose past vertical, is
        // reset to 0 to right the car. e.g. x = 180 becomes 0, while x = 300, a 60 degree nose-up,
        // stays.
        if (transform.eulerAngles.x > 90f && transform.eulerAngles.x < 270f) {
            transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, transform.eulerAngles.z);
        }
        // Same for roll: z = 200 resets to 0, while z = 30 or z = 330 stays.
        if (transform.eulerAngles.z > 90f && transform.eulerAngles.z < 270f) {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0f);
        }

        // Gas is converted to a needle angle with Remap, from the source range 0 to 100 onto 0 to
        // 162 degrees.
        needlePos = ExtensionMethods.Remap(gas, 0, 100, 0, 162);
        // Caps the angle at 162 whatever the gas value.
        if(needlePos > 162){
            needlePos = 162;
        }
        // Finds the needle by path while unset; the rotation is applied from the next frame on.
        if(!needle){
            needle = GameObject.Find("Cameras/HUD CAM/HUD/Gas/GasHud/Needle");
        } else {
            needle.transform.localEulerAngles = new Vector3(0f,0f,needlePos);
        }
        // Forward speed in the car's own frame: positive when moving forward, negative when
        // reversing, so reversing never earns an attack tag.
        float velocity = transform.InverseTransformDirection(rb.velocity).z;
        // Bands by forward speed: above 15 is Attack_Max with shake 0.2, above 10 Attack_Medium
        // with 0.05, above 5 Attack_Low with 0.03; e.g. a speed of 12 gives Attack_Medium and
        // shake 0.05.
        if (velocity > 15) {
            gameObject.tag = "Attack_Max";
            shake = .2f;
        } else if (velocity > 10) {
            gameObject.tag = "Attack_Medium";
            shake = .05f;
        } else if (velocity > 5) {
            gameObject.tag = "Attack_Low";
            shake = .03f;
        } if (velocity < 5) {
            gameObject.tag = "Untagged";
        }
        // Prompt handling runs only while a player waits at the car, nobody drives and the end
        // game has not begun; any other state hides both prompts below.
        if (menu && driver == 0 && !Monolith.endgame) {
            // An empty tank shows the no-gas prompt and offers no way to enter.
            if (gas <= 0) {
                if(!nogas.activeSelf){
                    nogas.SetActive(true);
                }
            } else {
                // Only the player last seen in the trigger is checked, so only that player can
                // enter.
                if (player == 1) {
                    // Square or Circle makes this player the driver. Clearing active lets
                    // OnTriggerStay raise menu again, and clearing the buttons stops LateUpdate
                    // from reading the same press as an exit request.
                    if (Players.p1Square || Players.p1Circle) {
                        active = false;
                        driver = player;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                    }
                    // Shown once per appearance; its name is set to one of three strings for
                    // control scheme 0, 1 or 2, and any other value keeps the previous name.
                    if(!options.activeSelf){
                        options.SetActive(true);
                        if(Players.p1Control == 0){
                            options.transform.name = "PC";
                        } else if(Players.p1Control == 1){
                            options.transform.name = "PS4";
                        } else if(Players.p1Control == 2){
                            options.transform.name = "XBOX";
                        }
                        // Rotation is reset to world identity so the prompt stays level whatever
                        // the car's tilt.
                        options.transform.rotation = Quaternion.identity;
                    }
                }
                // Players 2 to 4 repeat the same entry steps with their own button fields and
                // control scheme.
                if (player == 2) {
                    if (Players.p2Square || Players.p2Circle)
                    {
                        active = false;
                        driver = player;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                    }
                    if(!options.activeSelf){
                        options.SetActive(true);
                        if(Players.p2Control == 0){
                            options.transform.name = "PC";
                        } else if(Players.p2Control == 1){
                            options.transform.name = "PS4";
                        } else if(Players.p2Control == 2){
                            options.transform.name = "XBOX";
                        }
                        options.transform.rotation = Quaternion.identity;
                    }
                }
                if (player == 3) {
                    if (Players.p3Square || Players.p3Circle)
                    {
                        active = false;
                        driver = player;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                    }
                    if(!options.activeSelf){
                        options.SetActive(true);
                        if(Players.p3Control == 0){
                            options.transform.name = "PC";
                        } else if(Players.p3Control == 1){
                            options.transform.name = "PS4";
                        } else if(Players.p3Control == 2){
                            options.transform.name = "XBOX";
                        }
                        options.transform.rotation = Quaternion.identity;
                    }
                }
                if (player == 4) {
                    if (Players.p4Square || Players.p4Circle) {
                        active = false;
                        driver = player;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Circle = false;
                    }
                    if(!options.activeSelf){
                        options.SetActive(true);
                        if(Players.p4Control == 0){
                            options.transform.name = "PC";
                        } else if(Players.p4Control == 1){
                            options.transform.name = "PS4";
                        } else if(Players.p4Control == 2){
                            options.transform.name = "XBOX";
                        }
                        options.transform.rotation = Quaternion.identity;
                    }
                }
            }
        } else {
            if(nogas.activeSelf){
                nogas.SetActive(false);
            }
            if (options.activeSelf) {
                options.SetActive(false);
            }
        }
        // Driving can push gas below 0; clamping here brings it back to 0 before LateUpdate
        // compares it.
        if (gas < 0) {
            gas = 0;
        }
    }

    /// <summary>
    /// Runs after Update and the physics step, so occupants are placed after the car has moved this
    /// frame. With no driver it drops everyone; otherwise it keeps the driver seated, checks each
    /// occupant's exit and places the others.
    /// </summary>
    void LateUpdate() {
        // No driver: anyone still flagged aboard is moved to an exit, restored to full scale and
        // has their car buttons cleared. Passengers of a driver who just left are dropped here on
        // the next frame.
        if (driver == 0) {
            if (p1incar) {
                if (p1) {
                    p1.transform.position = exit1.position;
                    p1.transform.localScale = new Vector3(1, 1, 1);
                    p1 = null;
                    p1incar = false;
                    // Clearing the held buttons keeps a press that ended the ride from carrying
                    // over into the next entry or pedal check.
                    Players.p1L1 = false;
                    Players.p1L2 = false;
                    Players.p1Square = false;
                    Players.p1Circle = false;
                }
            }
            if (p2incar) {
                if (p2) {
                    p2.transform.position = exit3.position;
                    p2.transform.localScale = new Vector3(1, 1, 1);
                    p2 = null;
                    p2incar = false;
                    Players.p2L1 = false;
                    Players.p2L2 = false;
                    Players.p2Square = false;
                    Players.p2Circle = false;
                }
            }
            if (p3incar) {
                if (p3) {
                    p3.transform.position = exit4.position;
                    p3.transform.localScale = new Vector3(1, 1, 1);
                    p3 = null;
                    p3incar = false;
                    Players.p3L1 = false;
                    Players.p3L2 = false;
                    Players.p3Square = false;
                    Players.p3Circle = false;
                }
            }
            if (p4incar) {
                if (p4) {
                    p4.transform.position = exit5.position;
                    p4.transform.localScale = new Vector3(1, 1, 1);
                    p4 = null;
                    p4incar = false;
                    Players.p4L1 = false;
                    Players.p4L2 = false;
                    Players.p4Square = false;
                    Players.p4Circle = false;
                }
            }
            // The NPC also leaves at exit5 and takes that exit's rotation; NPCController2.active
            // is cleared along with its flag.
            if(npcincar){
                if(npc){
                    npc.transform.position = exit5.position;
                    npc.transform.rotation = exit5.rotation;
                    npc.transform.localScale = new Vector3(1, 1, 1);
                    npc = null;
                    npcincar = false;
                    NPCController2.active = false;
                }
            }
        }
        // Player 1 drives: seat and check the driver, then the NPC, then the three other players
        // as passengers. The branches for drivers 2 to 4 follow the same order with their own
        // slots and exits.
        if (driver == 1) {
            // A dead driver is released before anything else, with driver set to 0 and menu
            // cleared, so the rest of this branch finds p1incar false.
            if(MapChooser.player1Dead){
                p1 = null;
                p1incar = false;
                driver = 0;
                menu = false;
            } else {
                // Re-set every frame so the driver's own flag stays on for as long as driver holds
                // this index.
                p1incar = true;
            }
            if (p1incar) {
                // The first frame only finds Player1 by path; seating starts on the next frame.
                if (!p1) { p1 = GameObject.Find("/Players/Player1/");
                } else {
                    // The driver sits at slotD facing the car's direction and is shrunk to 0.0001
                    // of full size, leaving the model effectively invisible while driving.
                    p1.transform.position = slotD.position;
                    p1.transform.rotation = transform.rotation;
                    p1.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                    if (MapChooser.player1Dead) {
                        p1.transform.position = exit1.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        driver = 0;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                    }
                    // Exit on Square, Circle or Triangle, on an empty tank or at end game: the
                    // driver returns to exit1 at full scale and driver becomes 0, so FixedUpdate
                    // parks the car on its next step.
                    if (Players.p1Square || Players.p1Circle || Players.p1Triangle || gas <= 0 || Monolith.endgame) {
                        p1.transform.position = exit1.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        driver = 0;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                        Players.p1Triangle = false;
                    }
                }
            }
            // The NPC rides in slot1 because player 1 sits at slotD; it is dropped at exit2 on an
            // empty tank, at end game or when targetMap is 0.
            if(npcincar){
                if (npc){
                    npc.transform.position = slot1.position;
                    if (gas <= 0 || Monolith.endgame || MapManager.targetMap == 0)
                    {
                        npc.transform.position = exit2.position;
                        npc.transform.localScale = new Vector3(1, 1, 1);
                        npc = null;
                        npcincar = false;
                        NPCController2.active = false;
                    }
                }
            }
            // Passengers are moved to their numbered slots every frame so they follow the car.
            if (p2incar) {
                if (!p2) { p2 = GameObject.Find("/Players/Player2/");
                } else {
                    p2.transform.position = slot2.position;
                    if (MapChooser.player2Dead) {
                        p2.transform.position = exit3.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                    }
                    // A passenger leaves on their own buttons, an empty tank or end game; the
                    // driver is unaffected and keeps driving.
                    if (Players.p2Square || Players.p2Circle || Players.p2Triangle || gas <= 0 || Monolith.endgame) {
                        p2.transform.position = exit3.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                        Players.p2Triangle = false;
                    }
                }
            }
            if (p3incar) {
                if (!p3) { p3 = GameObject.Find("/Players/Player3/"); } else {
                    p3.transform.position = slot3.position;
                    if (MapChooser.player3Dead) {
                        p3.transform.position = exit4.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                    }
                    if (Players.p3Square || Players.p3Circle || Players.p3Triangle || gas <= 0 || Monolith.endgame) {
                        p3.transform.position = exit4.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                        Players.p3Triangle = false;
                    }
                }
            }
            if (p4incar) {
                if (!p4) { p4 = GameObject.Find("/Players/Player4/"); } else {
                    p4.transform.position = slot4.position;
                    if (MapChooser.player4Dead) {
                        p4.transform.position = exit5.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Circle = false;
                    }
                    if (Players.p4Square || Players.p4Circle || Players.p4Triangle || gas <= 0 || Monolith.endgame) {
                        p4.transform.position = exit5.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Triangle = false;
                    }
                }
            }
        } else if (driver == 2) {
            if(MapChooser.player2Dead){
                p2 = null;
                p2incar = false;
                driver = 0;
                menu = false;
            } else {
                p2incar = true;
            }
            if (p2incar) {
                if (!p2) { p2 = GameObject.Find("/Players/Player2/");
                } else {
                    // Player 2 takes the driver's seat, facing and shrink just as player 1 does.
                    p2.transform.position = slotD.position;
                    p2.transform.rotation = transform.rotation;
                    p2.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                    if (MapChooser.player2Dead) {
                        p2.transform.position = exit1.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        driver = 0;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                    }
                    if (Players.p2Square || Players.p2Circle || Players.p2Triangle || gas <= 0 || Monolith.endgame) {
                        p2.transform.position = exit1.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        driver = 0;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                        Players.p2Triangle = false;
                    }
                }
            }
            if(npcincar){
                if (npc){
                    npc.transform.position = slot2.position;
                    if (gas <= 0 || Monolith.endgame || MapManager.targetMap == 0)
                    {
                        npc.transform.position = exit3.position;
                        npc.transform.localScale = new Vector3(1, 1, 1);
                        npc = null;
                        npcincar = false;
                        NPCController2.active = false;
                    }
                } else {
                    npc = null;
                    npcincar = false;
                    NPCController2.active = false;
                }
            }
            // Player 1 as a passenger rides at slot1 and leaves at exit2.
            if (p1incar) {
                if (!p1) { p1 = GameObject.Find("/Players/Player1/"); } else {
                    p1.transform.position = slot1.position;
                    if (MapChooser.player1Dead) {
                        p1.transform.position = exit2.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                    }
                    if (Players.p1Square || Players.p1Circle || Players.p1Triangle || gas <= 0 || Monolith.endgame) {
                        p1.transform.position = exit2.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                        Players.p1Triangle = false;
                    }
                }
            }
            if (p3incar)
            {
                if (!p3){p3 = GameObject.Find("/Players/Player3/");
                } else {
                    p3.transform.position = slot3.position;
                    if (MapChooser.player3Dead){
                        p3.transform.position = exit4.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                    }
                    if (Players.p3Square || Players.p3Circle || Players.p3Triangle || gas <= 0 || Monolith.endgame) {
                        p3.transform.position = exit4.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                        Players.p3Triangle = false;
                    }
                }
            }
            if (p4incar) {
                if (!p4) { p4 = GameObject.Find("/Players/Player4/");
                } else {
                    p4.transform.position = slot4.position;
                    if (MapChooser.player4Dead) {
                        p4.transform.position = exit5.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Circle = false;
                    }
                    if (Players.p4Square || Players.p4Circle || Players.p4Triangle || gas <= 0 || Monolith.endgame) {
                        p4.transform.position = exit5.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Triangle = false;
                    }
                }
            }
        } else if (driver == 3) {
            if(MapChooser.player3Dead){
                p3 = null;
                p3incar = false;
                driver = 0;
                menu = false;
            } else {
                p3incar = true;
            }
            if (p3incar) {
                if (!p3) { p3 = GameObject.Find("/Players/Player3/");
                } else {
                    p3.transform.position = slotD.position;
                    p3.transform.rotation = transform.rotation;
                    p3.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                    if (MapChooser.player3Dead) {
                        p3.transform.position = exit1.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        driver = 0;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                    }
                    if (Players.p3Square || Players.p3Circle || Players.p3Triangle || gas <= 0 || Monolith.endgame) {
                        p3.transform.position = exit1.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        driver = 0;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                        Players.p3Triangle = false;
                    }
                }
            }
            // The NPC takes slot3, left free because player 3 sits at slotD.
            if(npcincar){
                if (npc){
                    npc.transform.position = slot3.position;
                    if (gas <= 0 || Monolith.endgame || MapManager.targetMap == 0)
                    {
                        npc.transform.position = exit4.position;
                        npc.transform.localScale = new Vector3(1, 1, 1);
                        npc = null;
                        npcincar = false;
                        NPCController2.active = false;
                    }
                } else {
                    npc = null;
                    npcincar = false;
                    NPCController2.active = false;
                }
            }
            // Player 1 rides at slot1 and leaves at exit2, as in the other driver branches.
            if (p1incar) {
                if (!p1) { p1 = GameObject.Find("/Players/Player1/"); } else {
                    p1.transform.position = slot1.position;
                    if (MapChooser.player1Dead) {
                        p1.transform.position = exit2.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                    }
                    if (Players.p1Square || Players.p1Circle || Players.p1Triangle || gas <= 0 || Monolith.endgame) {
                        p1.transform.position = exit2.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                        Players.p1Triangle = false;
                    }
                }
            }
            if (p2incar)
            {
                if (!p2){p2 = GameObject.Find("/Players/Player2/");
                } else {
                    p2.transform.position = slot2.position;
                    if (MapChooser.player2Dead){
                        p2.transform.position = exit3.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                    }
                    if (Players.p2Square || Players.p2Circle || Players.p2Triangle || gas <= 0 || Monolith.endgame) {
                        p2.transform.position = exit3.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                        Players.p2Triangle = false;
                    }
                }
            }
            if (p4incar) {
                if (!p4) { p4 = GameObject.Find("/Players/Player4/");
                } else {
                    p4.transform.position = slot4.position;
                    if (MapChooser.player4Dead) {
                        p4.transform.position = exit5.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Circle = false;
                    }
                    if (Players.p4Square || Players.p4Circle || Players.p4Triangle || gas <= 0 || Monolith.endgame) {
                        p4.transform.position = exit5.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Triangle = false;
                    }
                }
            }
        } else if (driver == 4) {
            if(MapChooser.player4Dead){
                p4 = null;
                p4incar = false;
                driver = 0;
                menu = false;
            } else {
                p4incar = true;
            }
            if (p4incar) {
                if (!p4) { p4 = GameObject.Find("/Players/Player4/");
                } else {
                    p4.transform.position = slotD.position;
                    p4.transform.rotation = transform.rotation;
                    p4.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                    if (MapChooser.player4Dead) {
                        p4.transform.position = exit1.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        driver = 0;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Circle = false;
                    }
                    if (Players.p4Square || Players.p4Circle || Players.p4Triangle || gas <= 0 || Monolith.endgame) {
                        p4.transform.position = exit1.position;
                        p4.transform.localScale = new Vector3(1, 1, 1);
                        p4 = null;
                        p4incar = false;
                        driver = 0;
                        Players.p4L1 = false;
                        Players.p4L2 = false;
                        Players.p4Square = false;
                        Players.p4Circle = false;
                        Players.p4Triangle = false;
                    }
                }
            }
            // The NPC takes slot4, left free because player 4 sits at slotD; the exit conditions
            // are the same three as in the other branches.
            if(npcincar){
                if (npc){
                    npc.transform.position = slot4.position;
                    if (gas <= 0 || MapManager.targetMap == 0 || Monolith.endgame)
                    {
                        npc.transform.position = exit5.position;
                        npc.transform.localScale = new Vector3(1, 1, 1);
                        npc = null;
                        npcincar = false;
                        NPCController2.active = false;
                    }
                }else {
                    npc = null;
                    npcincar = false;
                    NPCController2.active = false;
                }
            }
            // Players 1 to 3 ride at slots 1 to 3 and leave at exits 2 to 4.
            if (p1incar) {
                if (!p1) { p1 = GameObject.Find("/Players/Player1/");
                } else {
                    p1.transform.position = slot1.position;
                    if (MapChooser.player1Dead) {
                        p1.transform.position = exit2.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                    }
                    if (Players.p1Square || Players.p1Circle || Players.p1Triangle || gas <= 0 || Monolith.endgame) {
                        p1.transform.position = exit2.position;
                        p1.transform.localScale = new Vector3(1, 1, 1);
                        p1 = null;
                        p1incar = false;
                        Players.p1L1 = false;
                        Players.p1L2 = false;
                        Players.p1Square = false;
                        Players.p1Circle = false;
                        Players.p1Triangle = false;
                    }
                }
            }
            if (p2incar) {
                if (!p2){p2 = GameObject.Find("/Players/Player2/");
                } else {
                    p2.transform.position = slot2.position;
                    if (MapChooser.player2Dead) {
                        p2.transform.position = exit3.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                    }
                    if (Players.p2Square || Players.p2Circle || Players.p2Triangle || gas <= 0 || Monolith.endgame) {
                        p2.transform.position = exit3.position;
                        p2.transform.localScale = new Vector3(1, 1, 1);
                        p2 = null;
                        p2incar = false;
                        Players.p2L1 = false;
                        Players.p2L2 = false;
                        Players.p2Square = false;
                        Players.p2Circle = false;
                        Players.p2Triangle = false;
                    }
                }
            }
            if (p3incar) {
                if (!p3){p3 = GameObject.Find("/Players/Player3/");
                } else {
                    p3.transform.position = slot3.position;
                    if (MapChooser.player3Dead) {
                        p3.transform.position = exit4.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                    }
                    if (Players.p3Square || Players.p3Circle || Players.p3Triangle || gas <= 0 || Monolith.endgame) {
                        p3.transform.position = exit4.position;
                        p3.transform.localScale = new Vector3(1, 1, 1);
                        p3 = null;
                        p3incar = false;
                        Players.p3L1 = false;
                        Players.p3L2 = false;
                        Players.p3Square = false;
                        Players.p3Circle = false;
                        Players.p3Triangle = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called every physics step for each collider inside the trigger; players are told apart by
    /// exact object names Player1 to Player4.
    /// </summary>
    void OnTriggerStay(Collider hit) {
        // The NPC is handled inside this check too, so it has to carry the Player tag to board.
        if (hit.gameObject.CompareTag("Player")) {
            if (hit.gameObject.transform.name == "Player1") {
                player = 1;
                // Someone else already drives, so this player boards as a passenger; LateUpdate
                // finds and seats them from the next frame.
                if (driver > 0 && driver != player) {
                    p1incar = true;
                }
                // active latches so menu is raised once per visit; Update clears active when a
                // player enters, letting menu be raised again here.
                if (!active) { menu = true; active = true; }
            } else if (hit.gameObject.transform.name == "Player2") {
                player = 2;
                if (driver > 0 && driver != player) {
                    p2incar = true;
                }
                if (!active) { menu = true; active = true; }
            } else if (hit.gameObject.transform.name == "Player3") {
                player = 3;
                if (driver > 0 && driver != player) {
                    p3incar = true;
                }
                if (!active) { menu = true; active = true; }
            } else if (hit.gameObject.transform.name == "Player4") {
                player = 4;
                if (driver > 0 && driver != player) {
                    p4incar = true;
                }
                if (!active) { menu = true; active = true; }
            }
            // The NPC boards only when the car is driven, NPCController2.active is set and
            // targetMap is not 0.
            if(hit.gameObject.transform.name == "NPC"){
                if (driver > 0 && NPCController2.active && MapManager.targetMap != 0){
                    npc = hit.gameObject;
                    npcincar = true;
                }
            }
        }
    }

    /// <summary>
    /// Any Player-tagged collider leaving, the NPC included, drops the prompt, even if another
    /// player is still inside.
    /// </summary>
    void OnTriggerExit(Collider hit) {
        if (hit.gameObject.CompareTag("Player") && active) {
            menu = false;
            active = false;
        }
    }

    /// <summary>
    /// Plays an impact sound at the car and a particle at the first contact point when it hits
    /// something tagged Zombie, Tree or Harvest, and shakes the camera by the current shake value.
    /// </summary>
    void OnCollisionEnter(Collision other) {
        // && binds tighter than ||, so the condition means placed is false and the tag is one of
        // the three.
        if (!placed && other.gameObject.tag == "Zombie" || !placed && other.gameObject.tag == "Tree" || !placed && other.gameObject.tag == "Harvest") {
            Instantiate(sound, transform.position, Quaternion.identity);
            // The particle is placed at the first contact point reported for the collision.
            Instantiate(particle, other.contacts[0].point, Quaternion.identity);
            placed = true;
            // Duration and amount both take shake, e.g. 0.2 for each after driving above 15.
            CameraShake.shakeDuration = shake;
            CameraShake.shakeAmount = shake;
        }
        // Cleared on every call, so each qualifying collision plays its effects.
        placed = false;
    }
}
