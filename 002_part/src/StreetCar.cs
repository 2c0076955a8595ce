/*
 * Runs a roadside car that players can siphon fuel from. Start picks a random paint and, for
 * non-static cars, a random fuel load. Check runs once a second and puts the car's physics,
 * colliders and renderers to sleep when the camera target is more than 75 units away. A player in
 * the trigger arms the menu; Update then shows the prompt and moves fuel unit by unit into Car.gas
 * while that player holds a button, up to the cap the Gas flags allow. Static cars keep paint and
 * culling only.
 */
using UnityEngine;

public class StreetCar : MonoBehaviour {

    private Rigidbody rb;

    /// <summary>
    /// Which player (1 to 4) is in the trigger, read from the collider's object name; 0 until one
    /// enters, and names outside Player1..Player4 leave it unchanged.
    /// </summary>
    private int player;
    /// <summary>
    /// Fuel left in this car; for non-static cars Start sets it to a whole number from 5 to 29, and
    /// it is floored at 0 at the end of each Update.
    /// </summary>
    private float gas;
    public GameObject options;
    public GameObject needle;
    private float needlePos;
    /// <summary>
    /// Set when a player arms the menu and cleared on a fuel button press or on leaving, so
    /// OnTriggerStay re-reads the player name on the next physics step after each press.
    /// </summary>
    private bool active;
    private bool menu;
    private bool spawned;

    public Material[] mat;
    private Material chosenMat;
    public Renderer[] rend;

    public bool staticCar;

    public GameObject target, hide;
    public Collider col, trig;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        target = GameObject.Find("/Map/CameraTarget");
        // Random.Range with ints excludes the upper bound, so every index of mat can be picked;
        // mat must hold at least one material. The one chosen material goes onto every renderer.
        chosenMat = mat[UnityEngine.Random.Range(0, mat.Length)];
        for (int i = 0; i < rend.Length; i++)
        {
            rend[i].material = chosenMat;
        }

        if (!staticCar)
        {
            gas = Random.Range(5, 30);
            rb = GetComponent<Rigidbody>();
            // Assigning centerOfMass overrides the value Unity would derive from the colliders.
            rb.centerOfMass = new Vector3(0, .5f, 0);
        }
        // Check first runs at once and then every second, so culling lags camera movement by up to
        // a second.
        InvokeRepeating("Check", 0, 1);
	}
	
    /// <summary>
    /// Acts only on a change, judged by hide.activeSelf, so colliders, physics, hide and renderers
    /// always flip together. Making the body kinematic while far away stops gravity and forces
    /// moving it; clearing it lets the car fall and be pushed again.
    /// </summary>
    void Check() {
        if (hide)
        {
            if(target != null) {
                float pos = Vector3.Distance(target.transform.position, transform.position);
                if (pos < 75)
                {
                    if (!hide.activeSelf)
                    {
                        col.enabled = true;
                        trig.enabled = true;
                        rb.isKinematic = false;
                        hide.SetActive(true);
                        for (int i = 0; i < rend.Length; i++) {
                            // Null or destroyed entries in rend are skipped.
                            if(rend[i]) {
                                rend[i].enabled = true;
                            }
                        }

                    }
                }
                else
                {
                    if (hide.activeSelf)
                    {
                        col.enabled = false;
                        trig.enabled = false;
                        rb.isKinematic = true;

                        hide.SetActive(false);
                        for (int i = 0; i < rend.Length; i++) {
                            if(rend[i]) {
                                rend[i].enabled = false;
                            }
                        }   
                    }
                }
            }
            else {
                // Retries the path lookup each second until the target exists; nothing is culled
                // meanwhile.
                target = GameObject.Find("/Map/CameraTarget");
            }
        }
    }

	// Update is called once per frame
	void Update () {
        if (!staticCar)
        {
	        // The car's own needle uses the same Remap arguments and 162-degree cap that NeedlePos
	        // applies to Car.gas.
	        needlePos = gas.Remap(0, 100, 0, 162);
            if (needlePos > 162)
            {
                needlePos = 162;
            }
	        needle.transform.localEulerAngles = new Vector3(0, 0, needlePos);
	        
            // Prompt and refuelling run only while the menu is armed, no one is driving
            // (Car.driver is 0), this car has fuel and Monolith.endgame is false; otherwise the
            // prompt is hidden.
            if (menu && Car.driver == 0 && gas > 0 && !Monolith.endgame)
            {
                if (!options.activeSelf)
    	        {
                    options.SetActive(true);
                    // The prompt is renamed once per showing from player one's control scheme (0,
                    // 1 or 2); other values leave the name as it was. Setting the world rotation
                    // to identity keeps it level however the car has tipped.
                    if(Players.p1Control == 0) {
                        options.transform.name = "PC";
                    }
                    else if(Players.p1Control == 1) {
                        options.transform.name = "PS4";
                    }
                    else if(Players.p1Control == 2) {
                        options.transform.name = "XBOX";
                    }
                    options.transform.rotation = Quaternion.identity;
    	        }            
                
                // Refuelling is per frame. While the recorded player holds Square or Circle, every
                // cap check that passes moves one unit. The 100 cap applies only while res1 is
                // off, and each set reserve adds its own check. For example, with res1 and res2
                // set and Car.gas at 110, both the 125 and 150 checks pass, so two units move that
                // frame. gas is tested once before the checks, so it can dip below 0 within a
                // frame.
                if(player == 1) {
                    if (Players.p1Square || Players.p1Circle)
                    {
                        active = false;
                        if (gas > 0)
                        {
                            if (!Gas.res1 && Car.gas < 100)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res1 && Car.gas < 125)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res2 && Car.gas < 150)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res3 && Car.gas < 175)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res4 && Car.gas < 200)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            // The quest flags are set on any press while this car has fuel, even
                            // when the tank was already full and nothing moved.
                            if (DrunkQuest.started)
                            {
                                DrunkQuest.gas = true;
                            }
                            TutorialQuest.gas = true;
                        }

                    }
                }

                // Players 2 to 4 repeat the same steps with their own buttons.
                if(player == 2) {
                    if (Players.p2Square || Players.p2Circle)
                    {
                        active = false;
                        if (gas > 0)
                        {
                            if (!Gas.res1 && Car.gas < 100)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res1 && Car.gas < 125)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res2 && Car.gas < 150)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res3 && Car.gas < 175)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res4 && Car.gas < 200)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (DrunkQuest.started)
                            {
                                DrunkQuest.gas = true;
                            }
                            TutorialQuest.gas = true;
                        }

                    }
                }

                if(player == 3) {
                    if (Players.p3Square || Players.p3Circle)
                    {
                        active = false;
                        if (gas > 0)
                        {
                            if (!Gas.res1 && Car.gas < 100)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res1 && Car.gas < 125)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res2 && Car.gas < 150)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res3 && Car.gas < 175)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res4 && Car.gas < 200)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (DrunkQuest.started)
                            {
                                DrunkQuest.gas = true;
                            }
                            TutorialQuest.gas = true;
                        }

                    }
                }

                if(player == 4) {
                    if (Players.p4Square || Players.p4Circle)
                    {
                        active = false;
                        if (gas > 0)
                        {
                            if (!Gas.res1 && Car.gas < 100)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res1 && Car.gas < 125)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res2 && Car.gas < 150)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res3 && Car.gas < 175)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (Gas.res4 && Car.gas < 200)
                            {
                                gas -= 1;
                                Car.gas += 1;
                            }
                            if (DrunkQuest.started)
                            {
                                DrunkQuest.gas = true;
                            }
                            TutorialQuest.gas = true;
                        }

                    }
                }                    
            }
            else if (options.activeSelf)
            {
                options.SetActive(false);
            }

            // Floors the overdraw that several passing checks in one frame can cause.
            if (gas < 0)
            {
                gas = 0;
            }
        }
	}

    /// <summary>
    /// Fires every physics step while a collider stays inside. It arms the menu only once the
    /// tutorial objective passes 30, and only when it is not already armed.
    /// </summary>
    void OnTriggerStay(Collider hit)
    {
        if(hit.gameObject.CompareTag("Player") && !staticCar) {
            if(!active && TutorialQuest.objective > 30) {
                if (!active)
                {
                    menu = true;
                    active = true;
                }
                if (hit.gameObject.transform.name == "Player1")
                {
                    player = 1;
                }
                else if (hit.gameObject.transform.name == "Player2")
                {
                    player = 2;
                }
                else if (hit.gameObject.transform.name == "Player3")
                {
                    player = 3;
                }
                else if (hit.gameObject.transform.name == "Player4")
                {
                    player = 4;
                }
            }
        }

    }

    /// <summary>
    /// Any player leaving clears menu and active, even if another is still inside; that player's
    /// next OnTriggerStay re-arms it.
    /// </summary>
    void OnTriggerExit(Collider hit)
    {
        if(hit.gameObject.CompareTag("Player") && !staticCar) {
            if(active) {
                menu = false;
                active = false;
            }
        }
    }

    /// <summary>
    /// Any of the four attack tags gives the same upward push of 10000 in the default Force mode,
    /// once per collision contact start.
    /// </summary>
    void OnCollisionEnter(Collision hit)
    {
        if (!staticCar)
        {
            if (hit.gameObject.CompareTag("Attack_Max"))
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up * 10000);
            }

            if (hit.gameObject.CompareTag("Attack_High"))
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up * 10000);
            }

            if (hit.gameObject.CompareTag("Attack_Medium"))
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up * 10000);
            }

            if (hit.gameObject.CompareTag("Attack_Low"))
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up * 10000);
            }
        }
    }
}
