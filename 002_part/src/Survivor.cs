/*
 * Drives one survivor each frame from shared input and state flags. Start resolves the player
 * number from the object name and passes it to the attached weapon, HUD, death, bite, resource and
 * build components. ReadCSV then loads tuning values. FixedUpdate moves the body through
 * PlayerFunctions unless that player's settings box or build mode is open. Update handles falling
 * out of the level, swamp particles and pulling zombie survivors back toward the camera. It also
 * runs the hold-to-opt-out countdown, build-mode entry, the stats display timer, and hit feedback.
 * SelectBuild steps the build menu one item per stick push.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Survivor : MonoBehaviour 
{
	/// <summary>
	/// Movement goes through Move(player, speed, turn rate) on this reference every physics step;
	/// when it is null the survivor never moves.
	/// </summary>
	public Players PlayerFunctions;

    //Player Number 
    public int player;

	/// <summary>
	/// Only used for survivors with zombie set; it supplies the eat flag that pauses movement and
	/// receives zombie health and idle tuning in ReadCSV.
	/// </summary>
	private Zombie zom;

	//Controller variables
    public float speed;
    /// <summary>
    /// Both values come from the inspector for humans; for zombie survivors ReadCSV overwrites them
    /// from the table.
    /// </summary>
    public float rotateSpeed;

    //Script components
    public Death deathScript;
	public Melee weaponScript;
    public Bite biteScript;
    public PlayerHUD hudScript;
	public SurvivorAnim animScript;
    public PlayerResources resources;
    public BuildSystem build;
	/// <summary>
	/// Index 0 is spawned whenever the death component reports a hit, so the array needs at least
	/// one element.
	/// </summary>
	public GameObject[] sound;

	//Speed Timer
	private float timerSpeed = 1f;
	/// <summary>
	/// Multiplier applied to speed when the player's speed upgrade flag is set.
	/// </summary>
	private float upgradespeed = 1.5f;
	/// <summary>
	/// Seconds left on the stats display; Update counts it down to 0 and clears the player's stats
	/// flag when it runs out.
	/// </summary>
	private float timer;

    //RigidBody
    private Rigidbody rb;

	//camera
	private GameObject cam;

	//Survivors as zombies
    public bool zombie;
	//Movement of build system
    private bool moved;
	//Ability to let go of trigger
	private bool letgo;
	//Move zombie back to camera
	private bool movedzom;

	/// <summary>
	/// When true, a zombie survivor is never teleported back toward the camera, however far away it
	/// is.
	/// </summary>
	public bool npc;

	/// <summary>
	/// swamp1 gates the particle logic, but both systems are switched together, so swamp2 must be
	/// assigned whenever swamp1 is.
	/// </summary>
	public ParticleSystem swamp1;
    public ParticleSystem swamp2;

    /// <summary>
    /// Order matters here: rb must exist before ReadCSV writes mass and drag, and the player number
    /// is only final after the name checks. That is why the components are given it at the end.
    /// </summary>
    void Start()
    {
 		if (zombie) 
		{
			// cam is only looked up for zombie survivors, because Update only reads it in the
			// zombie branch.
			zom = GetComponent<Zombie>();
			cam = GameObject.Find("/Cameras");
		}
		    
		// Fetched before ReadCSV, which writes mass and drag on it for zombie survivors.
		rb = GetComponent<Rigidbody>();

		//csv
		ReadCSV();

		//set player for build system
		if (build != null) 
		{
			// This runs before the name checks below and may pass a stale number; the build system
			// is given the final number again at the end of Start.
			build.player = player;
		}

		//Set zombie for survivors turned
        zom = GetComponent<Zombie>();

		//Set player number based on GameObjects name
		if (this.gameObject.name == "CutsceneSurvivor") 
		{
			// Object names override the inspector value; a name outside these five keeps whatever
			// player was set in the inspector.
			player = 1;
		}
		if (this.gameObject.name == "Player1") 
		{
			player = 1;
		}
		if (this.gameObject.name == "Player2") 
		{
			player = 2;
		}
		if (this.gameObject.name == "Player3") 
		{
			player = 3;
		}
		if (this.gameObject.name == "Player4") 
		{
			player = 4;
		}
		//Set Weapon Player Numbers based on player number
        if (weaponScript != null) 
		{
			// Each component gets the same number so that all of them read and write the same
			// player's slots in the shared managers.
			weaponScript.player = player;
		}
		//Set Player HUD Player Number based on player number
        if (hudScript != null) 
		{
			hudScript.player = player;
		}
		//Set Death Player Number based on player number
        if (deathScript != null) 
		{
			deathScript.player = player;
		}
		//Set Bite Player Number based on player number
        if (biteScript != null) 
		{
			biteScript.player = player;
		}
		//Set Player's Resource Player Number based on player number
		if (resources != null) 
		{
			resources.player = player;
		}
		//Set build system player number based on player number
		if (build != null) 
		{
			build.player = player;
		}
    }

	/// <summary>
	/// Does nothing if no CSVTable is attached, and the inspector and default values stay. Each
	/// value is parsed with the invariant culture, so "1.5" reads the same on every system locale;
	/// text that is not a number makes float.Parse throw.
	/// </summary>
	void ReadCSV()
	{
		CSVTable table = GetComponent<CSVTable> ();
		if (table) 
		{
			// The same entry sets both the display length and the starting countdown. A value of 3
			// therefore shows the stats for about 3 seconds when play starts.
			timerSpeed = float.Parse (table.Find_id("Stats_Timer").value, CultureInfo.InvariantCulture);
			timer = float.Parse (table.Find_id("Stats_Timer").value, CultureInfo.InvariantCulture);

			if (zombie) 
			{
				// Only zombie survivors take these rows. The health row feeds both the death
				// component and the zombie component, so the two start equal.
				deathScript.health = float.Parse (table.Find_id("Survivor_Zombie_Health").value, CultureInfo.InvariantCulture);
				speed = float.Parse (table.Find_id("Survivor_Zombie_Speed").value, CultureInfo.InvariantCulture);
				rotateSpeed = float.Parse (table.Find_id("Survivor_Zombie_Turn").value, CultureInfo.InvariantCulture);
				// Requires rb, which Start assigns before calling ReadCSV.
				rb.mass = float.Parse (table.Find_id("Survivor_Zombie_Weight").value, CultureInfo.InvariantCulture);
				rb.drag = float.Parse (table.Find_id("Survivor_Zombie_Drag").value, CultureInfo.InvariantCulture);
				zom.health = float.Parse (table.Find_id("Survivor_Zombie_Health").value, CultureInfo.InvariantCulture);
				zom.zombieSpeed = float.Parse (table.Find_id("Survivor_Zombie_Idle_Speed").value, CultureInfo.InvariantCulture);
				zom.zombieTurn = float.Parse (table.Find_id("Survivor_Zombie_Idle_Turn").value, CultureInfo.InvariantCulture);
				rb.mass = float.Parse (table.Find_id("Survivor_Zombie_Weight").value, CultureInfo.InvariantCulture);
				rb.drag = float.Parse (table.Find_id("Survivor_Zombie_Drag").value, CultureInfo.InvariantCulture);
			}
		}
	}

	/// <summary>
	/// Restarts the stats countdown to its full length, the same effect as pressing the stats
	/// buttons in Update.
	/// </summary>
	void Add()
	{
		timer = timerSpeed;
	}
    

    /// <summary>
    /// Physics-rate movement. The &amp;&amp; in each row binds tighter than ||, so each line is one
    /// player's full test: that player's number, no settings box and no build mode. Blocking
    /// movement in build mode leaves the sticks free for SelectBuild.
    /// </summary>
    void FixedUpdate()
    {
        //push player back while the weapon is running
		if (weaponScript && weaponScript.running) 
		{
			// Applies a constant push opposite to facing on every physics step while the weapon
			// reports running.
			rb.AddForce (-transform.forward * 100);
		}
              
		//check player
		//and if player is making a build
		//or changing a setting
        if (player == 1 && !PlayerManager.p1SettingsBox && !PlayerManager.p1Build ||
            player == 2 && !PlayerManager.p2SettingsBox && !PlayerManager.p2Build ||
            player == 3 && !PlayerManager.p3SettingsBox && !PlayerManager.p3Build ||
            player == 4 && !PlayerManager.p4SettingsBox && !PlayerManager.p4Build)
        {
			//player can move if not zombie and not in other prohibited states
            if (!zombie)
			{
				if (PlayerFunctions != null)
				{
				// Each branch differs only in which upgrade flag it reads; the player number
				// chooses which shared flag applies.
				if (player == 1)
					{
						if (PlayerUpgrades.player1Spd == true) {

							// With speed 4 and the upgrade, Move receives 4 × 1.5 = 6; the turn
							// rate is never scaled.
							PlayerFunctions.Move(player, speed * upgradespeed, rotateSpeed);

						} else {

							PlayerFunctions.Move(player, speed, rotateSpeed);

						}
					}
					else if (player == 2) 
					{
						if (PlayerUpgrades.player2Spd == true) {

							PlayerFunctions.Move(player, speed * upgradespeed, rotateSpeed);

						} else {

							PlayerFunctions.Move(player, speed, rotateSpeed);

						}
					}
					else if (player == 3) 
					{
						if (PlayerUpgrades.player3Spd == true) {

							PlayerFunctions.Move(player, speed * upgradespeed, rotateSpeed);

						} else {

							PlayerFunctions.Move(player, speed, rotateSpeed);

						}
					}
					else if (player == 4) 
					{
						if (PlayerUpgrades.player4Spd == true) {

							PlayerFunctions.Move(player, speed * upgradespeed, rotateSpeed);

						} else {

							PlayerFunctions.Move(player, speed, rotateSpeed);

						}
					}
				}
					
			}
			//otherwise if survivor is a zombie they can move when not eating
			else if (zom.eat == false)
			{
				if (PlayerFunctions != null)
				{
					// Zombie survivors always move at base speed with no upgrade, and only while
					// the zombie component is not eating.
					PlayerFunctions.Move(player, speed, rotateSpeed);
				}
			}
        }
    }

	//survivor opt out when joined midway through
	IEnumerator OptOut()
	{
		// Waits two seconds after the opt-out death before freeing the slot. As a coroutine on
		// this component, it stops if the object is disabled or destroyed before then.
		yield return new WaitForSeconds (2);

		if (player == 1) 
		{
			// Setting the player's PlayerManager slot to 0 is the step that opts that player out.
			PlayerManager.playerOne = 0;
		} 
		else if (player == 2) 
		{
			PlayerManager.playerTwo = 0;
		}
		else if (player == 3) 
		{
			PlayerManager.playerThree = 0;
		}
		else if (player == 4) 
		{
			PlayerManager.playerFour = 0;
		}
	}

    /// <summary>
    /// Per-frame logic. The steps run for every survivor, apart from the human-only build and stats
    /// block and the zombie-only distance check.
    /// </summary>
    void Update()
    {
		//glitch teleport
		if (transform.position.y < -3) 
		{
			// Any position below y = -3 kills the survivor by zeroing health and leaves the rest
			// to the death component.
			deathScript.health = 0;
		}

		//swamp setting particles
		if (swamp1)
		{
			if (transform.position.y < 0)
			{
				// EmissionModule is a struct, but its setters write through to the particle
				// system, so changing the local copy is enough.
				ParticleSystem.EmissionModule emission1 = swamp1.emission;
				ParticleSystem.EmissionModule emission2 = swamp2.emission;
				emission1.enabled = true;
				emission2.enabled = true;
			}
			else
			{
				ParticleSystem.EmissionModule emission1 = swamp1.emission;
				ParticleSystem.EmissionModule emission2 = swamp2.emission;
				emission1.enabled = false;
				emission2.enabled = false;
			}
		}

		//for zombie survivors 
        if (zombie)
        {
			//if 50m away teleport back to camera view 
			float distance = Vector3.Distance (cam.transform.position, transform.position);

			// The npc check keeps this from firing for npc survivors, and the pull-back also skips
			// map 0.
			if (distance > 50 && !npc) 
			{
				if (!movedzom && MapManager.currentMap != 0) 
				{
					// Places the zombie 30 units behind the camera on z at the camera's height.
					// movedzom stops it happening again every frame while it is still far away.
					transform.position = new Vector3 (cam.transform.position.x, cam.transform.position.y, cam.transform.position.z - 30);
					movedzom = true;
				}
			} 
			else 
			{
				// Coming back within 50 units, or being an npc, re-arms the pull-back for the next
				// time the zombie strays.
				movedzom = false;
			}
        }
	
		//manage death timing of opting out
		//set false when it ends
		if (player == 1)
		{
			if (Players.p1Triangle == true && !TutorialQuest.talking)
			{
				// Holding the flag counts up real time: at 60 frames per second, about 120 frames
				// reach 2.0. Releasing it, or a tutorial conversation starting, resets the count
				// to 0.
				deathScript.deathTime += 1 * Time.deltaTime;

				if (deathScript.deathTime >= 2.0f)
				{
					// Clearing the input flag means the next frame takes the else branch and
					// resets deathTime. Health is zeroed at once, and the slot is freed two
					// seconds later by OptOut, about four seconds after the hold began.
					Players.p1Triangle = false;
					StartCoroutine ("OptOut");
					deathScript.health = 0;
					deathScript.optOut = true;
				}
			}
			else 
			{
				// Any frame without the hold restarts the countdown from zero, so the two seconds
				// must be continuous.
				deathScript.deathTime = 0f;
			}
		}

		if (player == 2)
		{
			if (Players.p2Triangle == true && !TutorialQuest.talking)
			{
				deathScript.deathTime += 1 * Time.deltaTime;

				if (deathScript.deathTime >= 2.0f)
				{
					Players.p2Triangle = false;
					StartCoroutine ("OptOut");
					deathScript.health = 0;
					deathScript.optOut = true;
				}
			}
			else 
			{
				deathScript.deathTime = 0f;
			}
		}

		if (player == 3)
		{
			if (Players.p3Triangle == true && !TutorialQuest.talking)
			{
				deathScript.deathTime += 1 * Time.deltaTime;

				if (deathScript.deathTime >= 2.0f)
				{
					Players.p3Triangle = false;
					StartCoroutine ("OptOut");
					deathScript.health = 0;
					deathScript.optOut = true;
				}
			}
			else 
			{
				deathScript.deathTime = 0f;
			}
		}

		if (player == 4)
		{
			if (Players.p4Triangle == true && !TutorialQuest.talking)
			{
				deathScript.deathTime += 1 * Time.deltaTime;

				if (deathScript.deathTime >= 2.0f)
				{
					Players.p4Triangle = false;
					StartCoroutine ("OptOut");
					deathScript.health = 0;
					deathScript.optOut = true;
				}
			}
			else 
			{
				deathScript.deathTime = 0f;
			}
		}
        
        //if humans 
		if (!zombie)
        {
			//check if player entered build mode
			if (player == 1) 
			{
				//also true if in build now
				if (Players.p1L2 && HerdSystem.time > 15f && !Place.placing && !Home.moved && !Home.bed && Car.driver == 0) 
				{
					// Checked again every frame: build mode lasts only while L2 is held, the herd
					// timer is past 15, and the listed placing, home and car states all allow it.
					// Letting go of L2 leaves build mode on the next frame.
					PlayerManager.p1Build = true;
				}
				else 
				{
					PlayerManager.p1Build = false;
				}				
				
				//stats button
				if (Players.p1L3 || Players.p1R3) 
				{
					// Pressing either stick button refills the stats countdown to its full length;
					// holding it keeps the countdown full.
					timer = timerSpeed;
				}
			}
			else if (player == 2) 
			{
				//also true if in build now
				if (Players.p2L2 && HerdSystem.time > 15f && !Place.placing && !Home.moved && !Home.bed && Car.driver == 0) 
				{
					PlayerManager.p2Build = true;
				}
				else 
				{
					PlayerManager.p2Build = false;
				}

				//stats button
				if (Players.p2L3 || Players.p2R3) 
				{
					timer = timerSpeed;
				}
			}
			else if (player == 3) 
			{
				//also true if in build now
				if (Players.p3L2 && HerdSystem.time > 15f && !Place.placing && !Home.moved && !Home.bed && Car.driver == 0) 
				{
					PlayerManager.p3Build = true;
				}
				else 
				{
					PlayerManager.p3Build = false;
				}

				//stats button
				if (Players.p3L3 || Players.p3R3) 
				{
					timer = timerSpeed;
				}
			}
			else if (player == 4) 
			{
			//also true if in build now
				if (Players.p4L2 && HerdSystem.time > 15f && !Place.placing && !Home.moved && !Home.bed && Car.driver == 0) 
				{
					PlayerManager.p4Build = true;
				}
				else 
				{
					PlayerManager.p4Build = false;
				}

				//stats button
				if (Players.p4L3 || Players.p4R3) 
				{
					timer = timerSpeed;
				}
			}
        
			//for build system
			//scroll through using left or right arrows 
			if (player == 1 && PlayerManager.p1Build ||
	            player == 2 && PlayerManager.p2Build ||
	            player == 3 && PlayerManager.p3Build ||
	            player == 4 && PlayerManager.p4Build)
			{
				if(build) 
				{
					// Needs a build component, because SelectBuild writes build.selected without
					// checking for null.
					SelectBuild();
				}
			}

			//manage timer for displaying items on screen
			if (timer > 0)
			{
				if (player == 1) 
				{
					PlayerManager.p1Stats = true;
				}
				else if (player == 2) 
				{
					PlayerManager.p2Stats = true;
				}
				else if (player == 3) 
				{
					PlayerManager.p3Stats = true;
				}
				else if (player == 4) 
				{
					PlayerManager.p4Stats = true;
				}
	                
				// Counts down in seconds. With timerSpeed 3, the stats flag stays true for about 3
				// seconds after the last refresh, then the else branch clears it.
				timer -= Time.deltaTime * 1;
			}
			else 
			{
				// Clamping to 0 stops the countdown going negative when a frame's deltaTime
				// overshoots.
				timer = 0;
				if (player == 1) 
				{
					PlayerManager.p1Stats = false;
				}
				else if (player == 2) 
				{
					PlayerManager.p2Stats = false;
				}
				else if (player == 3) 
				{
					PlayerManager.p3Stats = false;
				}
				else if (player == 4) 
				{
					PlayerManager.p4Stats = false;
				}
			}
		        
		}
	
		//animation manage for survivor
		//zombie manage by zombie scripts
		if (deathScript.hit == true) 
		{
			// The hit flag is consumed here: spawn the sound, tell the animator, then clear the
			// flag so each hit plays once.
			Instantiate (sound [0], transform.position, Quaternion.identity);
			animScript.hit = true;
			deathScript.hit = false;
		}
			
        
    }

	void Collect()
	{
		// Only sets the animator's collect flag; the animation component decides what to do with
		// it.
		animScript.collect = true;
	}

	/// <summary>
	/// Steps build.selected through 0 to 7 with wraparound, one step per stick push. Right moves
	/// forward and left moves back. Value 8 is not part of the cycle, but leaving it goes to 0 on
	/// right and 7 on left. A value outside 0 to 8 is left unchanged.
	/// </summary>
	void SelectBuild()
    {
		//1st player
        if (player == 1)
        {
			if (Players.p1LeftStickX > 0 && !moved || Players.p1RightStickX > 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    // Right push from 0 gives 1. The chain then advances each value by one until 7
                    // wraps back to 0.
                    build.selected = 1;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 2;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 3;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 4;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 5;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 6;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 7;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 0;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    // Any right push from 8 lands on 0, the start of the normal cycle.
                    build.selected = 0;
                }

				// Latches the push so that holding the stick moves only one item. Because it is
				// set here, the left-push test below cannot also fire in the same frame.
				moved = true;
            }

			if (Players.p1LeftStickX < 0 && !moved || Players.p1RightStickX < 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    // Left push from 0 wraps to 7, the last item of the cycle.
                    build.selected = 7;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 0;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 1;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 2;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 3;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 4;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 5;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 6;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    // Left push from 8 lands on 7.
                    build.selected = 7;
                }

				moved = true;
			}

			//allows to change item
			if (Players.p1LeftStickX == 0 && Players.p1LeftStickY == 0 && Players.p1RightStickX == 0 && Players.p1RightStickY == 0)
			{
				// The latch opens again only when all four stick axes read exactly 0. A stick
				// resting slightly off center keeps the selection frozen.
				moved = false;
			}
        }

		//2nd player
        if (player == 2)
        {
			// Same stepping and latch as player 1, reading player 2's stick axes.
			if (Players.p2LeftStickX > 0 && !moved || Players.p2RightStickX > 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    build.selected = 1;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 2;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 3;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 4;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 5;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 6;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 7;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 0;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    build.selected = 0;
                }

				moved = true;
            }

			if (Players.p2LeftStickX < 0 && !moved || Players.p2RightStickX < 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    build.selected = 7;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 0;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 1;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 2;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 3;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 4;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 5;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 6;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    build.selected = 7;
                }

				moved = true;
			}

			//allows to change item
			if (Players.p2LeftStickX == 0 && Players.p2LeftStickY == 0 && Players.p2RightStickX == 0 && Players.p2RightStickY == 0)
			{
				moved = false;
			}
        }

		//3rd player
		if (player == 3)
        {
			// Same stepping and latch as player 1, reading player 3's stick axes.
			if (Players.p3LeftStickX > 0 && !moved || Players.p3RightStickX > 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    build.selected = 1;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 2;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 3;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 4;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 5;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 6;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 7;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 0;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    build.selected = 0;
                }

				moved = true;
            }

			if (Players.p3LeftStickX < 0 && !moved || Players.p3RightStickX < 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    build.selected = 7;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 0;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 1;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 2;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 3;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 4;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 5;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 6;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    build.selected = 7;
                }

				moved = true;
			}
			//allows to change item
			if (Players.p3LeftStickX == 0 && Players.p3LeftStickY == 0 && Players.p3RightStickX == 0 && Players.p3RightStickY == 0)
			{
				moved = false;
			}
        }

		//4th player
		if (player == 4)
        {
			// Same stepping and latch as player 1, reading player 4's stick axes.
			if (Players.p4LeftStickX > 0 && !moved || Players.p4RightStickX > 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    build.selected = 1;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 2;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 3;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 4;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 5;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 6;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 7;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 0;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    build.selected = 0;
                }

				moved = true;
            }

			if (Players.p4LeftStickX < 0 && !moved || Players.p4RightStickX < 0 && !moved)
			{
				//wall
				if (build.selected == 0)
                {
                    build.selected = 7;
                }
				//ditch
                else if (build.selected == 1)
                {
                    build.selected = 0;
                }
				//tower
                else if (build.selected == 2)
                {
                    build.selected = 1;
                }
				//spikes
                else if (build.selected == 3)
                {
                    build.selected = 2;
                }
				//wire
                else if (build.selected == 4)
                {
                    build.selected = 3;
                }
				//fence
                else if (build.selected == 5)
                {
                    build.selected = 4;
                }
				//gate
                else if (build.selected == 6)
                {
                    build.selected = 5;
                }
				//loop
                else if (build.selected == 7)
                {
                    build.selected = 6;
                }
				//loop for towers
                else if (build.selected == 8)
                {
                    build.selected = 7;
                }

				moved = true;
			}

			//allows to change item
			if (Players.p4LeftStickX == 0 && Players.p4LeftStickY == 0 && Players.p4RightStickX == 0 && Players.p4RightStickY == 0)
			{
				moved = false;
			}
        }
    }

}
