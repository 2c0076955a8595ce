/*
 * Runs the ending once Monolith.endgame is set, then restarts the game. While map 0 is current,
 * Update starts the Ender coroutine once and sets fin, which stops Game's play clock. Ender's
 * timed steps then flip end and later credits, and those flags gate what Update shows. During
 * credits, the theend object's local y rises on its own and player one can scroll it. Once it
 * rests at 0.22, the HUD returns and a confirm press calls Reset. Reset reloads scene 0 and
 * returns a long list of statics across the game to their starting values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class TheEnd : MonoBehaviour {

	/// <summary>
	/// Activated on the first endgame frame, whatever map is current.
	/// </summary>
	public GameObject clear;
	/// <summary>
	/// Indexed by character id minus one, from survivors[0] for id 1 to survivors[11] for id 12, so
	/// it needs at least 12 entries.
	/// </summary>
	public GameObject[] survivors;
	public GameObject theend;
	public GameObject complete;
	public GameObject hud;
	/// <summary>
	/// Static so that Game.Update can read it. It is true from the moment Ender is started until
	/// Reset.
	/// </summary>
	public static bool fin = false;
	/// <summary>
	/// end turns true 3 s into Ender and credits 7 s in. ending is set just before the coroutine
	/// starts, so Update launches it only once.
	/// </summary>
	private bool end;
	private bool credits;
	private bool ending;
	public Transition overlay;
	public GameObject creds;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// The three waits total 7 seconds of scaled time, so a Time.timeScale of 0 would hold the
	/// sequence in place.
	/// </summary>
	IEnumerator Ender()
	{
		yield return new WaitForSeconds (3f);
		end = true;
		yield return new WaitForSeconds (3f);
		hud.SetActive (false);
		overlay.targetPos = 0f;
		yield return new WaitForSeconds (1f);
		credits = true;
	}

	/// <summary>
	/// LoadScene in its default single mode finishes on a later frame, so every assignment below
	/// still runs before the new scene starts. Scene 0 becoming active then makes Game.Update
	/// destroy the persistent Game.
	/// </summary>
	void Reset()
	{
		SceneManager.LoadScene (0);
		// timeScale returns to 1 and the pause flag clears, so the reloaded scene runs at normal
		// speed and unpaused.
		Time.timeScale = 1f;
		PauseScreen.paused = false;
		
		//Reset Static Values
		//Map Manager
		SpawnZom.reset = false;
		NPCController2.active = false;
		Store.active = false;
		
		//Sounds
		Abomination.reset = false;
		Cannibal.reset = false;
		DeadZombie.reset = false;
		Incubator.reset = false;
		Screecher.reset = false;
		Zombie.reset = false;
		ZombieController.reset = false;
		PlaySound.volume = 0f;
		CameraPan.reset = false;
		CameraPan.zoom = false;
		Car.driver = 0;
		Car.gas = 0;
		Car.npcincar = false;
		Gas.res1 = false;
		Gas.res2 = false;
		Gas.res3 = false;
		Gas.res4 = false;
		
		//Game
		Game.time = 0f;
		Game.newGame = false;
		Game.saveA = false;
		Game.saveB = false;
		Game.saveC = false;
		
		fin = false;
		
		TitleMenu.option = 0;
		
		Labels.reset = false;
		
		//Map Chooser
		MapChooser.neededPlayers = 0;
		// All four slots are marked dead, which keeps every survivor portrait test in Update false
		// until the slots change.
		MapChooser.player1Dead = true;
		MapChooser.player2Dead = true;
		MapChooser.player3Dead = true;
		MapChooser.player4Dead = true;
		MapChooser.loading = false;
		
		//Map Manager
		MapManager.currentscene = 0;
		MapManager.worldPos = 0;
		MapManager.currentMap = 0;
		MapManager.targetMap = 0;
		MapManager.started = false;
		ResetBlood.reset = false;
		
		//Character Select
		CharacterSelect.survivor = true;
		CharacterSelect.sheriff = false;
		CharacterSelect.farmer = false;
		CharacterSelect.counselor = false;
		CharacterSelect.drunk = false;
		CharacterSelect.housewife = false;
		CharacterSelect.jock = false;
		CharacterSelect.nurse = false;
		CharacterSelect.girlscout = false;
		CharacterSelect.gravedigger = false;
		CharacterSelect.mountainman = false;
		CharacterSelect.grimkey = false;
		
		//Player Manager
		PlayerManager.players = 0;
		PlayerManager.chosenOne = 0;
		
		PlayerManager.nextHand = 4;
		
		PlayerManager.playerOne = 1;
		PlayerManager.playerTwo = 1;
		PlayerManager.playerThree = 1;
		PlayerManager.playerFour = 1;
		
		PlayerManager.spawnPoint = 0;
		
		PlayerManager.currentOne = 1;
		PlayerManager.currentTwo = 1;
		PlayerManager.currentThree = 1;
		PlayerManager.currentFour = 1;
		
		PlayerManager.p1SettingsBox = false;
		PlayerManager.p2SettingsBox = false;
		PlayerManager.p3SettingsBox = false;
		PlayerManager.p4SettingsBox = false;
		
		PlayerManager.p1Build = false;
		PlayerManager.p2Build = false;
		PlayerManager.p3Build = false;
		PlayerManager.p4Build = false;
		
		PlayerManager.p1Stats = false;
		PlayerManager.p2Stats = false;
		PlayerManager.p3Stats = false;
		PlayerManager.p4Stats = false;
		
		PlayerManager.reset = false;
		
		PlayerManager.playersactive = 0;
		
		//NPC Quests
		CounselorQuest.started = false;
		CounselorQuest.objective = 0;
		CounselorQuest.wood = 0;
		CounselorQuest.mushrooms = 0;
		CounselorQuest.taken = false;
		CounselorQuest.kids = 0;
		CounselorQuest.failed = false;
		CounselorQuest.allsaved = false;
		
		DrunkQuest.objective = 0;
		DrunkQuest.started = false;
		DrunkQuest.pizza = 0;
		DrunkQuest.bottles = 0;
		DrunkQuest.gas = false;
		
		FarmerQuest.started = false;
		FarmerQuest.objective = 0;
		FarmerQuest.fence = false;
		FarmerQuest.zombies = 0;
		FarmerQuest.corns = 0;
		FarmerQuest.harvest = false;
		
		SheriffQuest.objective = 0;
		SheriffQuest.badge = false;
		SheriffQuest.donuts = 0;
		SheriffQuest.started = false;
		SheriffQuest.tower = false;
		
		//Barriers
		DoorSeal.open = false;
		
		//Monolith
		Monolith.endgame = false;
		
		//Shard
		Shards.cave = false;
		Shards.crypt = false;
		Shards.hospital = false;
		
		//Coffin
		Coffin.coffinplaced = false;
		
		//Player 1
		PlayerResources.player1resource = 0;
		PlayerResources.player1rawfood = 0;
		PlayerResources.player1food = 0;
		PlayerResources.player1loadedbullet = 0;
		PlayerResources.player1maxbullet = 0;
		PlayerResources.player1health = 0;
		PlayerResources.player1level = 0;
		
		//Player 2
		PlayerResources.player2resource = 0;
		PlayerResources.player2rawfood = 0;
		PlayerResources.player2food = 0;
		PlayerResources.player2loadedbullet = 0;
		PlayerResources.player2maxbullet = 0;
		PlayerResources.player2health = 0;
		PlayerResources.player2level = 0;
		
		//Player 3
		PlayerResources.player3resource = 0;
		PlayerResources.player3rawfood = 0;
		PlayerResources.player3food = 0;
		PlayerResources.player3loadedbullet = 0;
		PlayerResources.player3maxbullet = 0;
		PlayerResources.player3health = 0;
		PlayerResources.player3level = 0;
		
		//Player 4
		PlayerResources.player4resource = 0;
		PlayerResources.player4rawfood = 0;
		PlayerResources.player4food = 0;
		PlayerResources.player4loadedbullet = 0;
		PlayerResources.player4maxbullet = 0;
		PlayerResources.player4health = 0;
		PlayerResources.player4level = 0;
		
		//General
		PlayerResources.bones = 0;
		
		// The current herd values and their start counterparts get the same numbers: a 150 s
		// timer, 2 zombies and level 1, with a 0.5 s cooldown.
		HerdSystem.cooldown = 0.5f;
		HerdSystem.time = 150f;
		HerdSystem.zomAmount = 2;
		HerdSystem.startZom = 2;
		HerdSystem.startTime = 150f;
		HerdSystem.startLevel = 1;
		HerdSystem.level = 1;
		
		// Unlike Game's Reset, this sets the home level to 1 and also clears building, moved and
		// bed.
		Home.resource = 0;
		Home.food = 0;
		Home.level = 1;
		Home.started = false;
		Home.building = false;
		Home.reset = false;
		Home.moved = false;
		Home.bed = false;
		Home.health = 3f;
		Home.healthMax = 3f;
		
		//Track Stats
		TrackTotal.zombies = 0;
		TrackTotal.food = 0;
		TrackTotal.resources = 0;
		TrackTotal.bones = 0;
		TrackTotal.treescut = 0;
		TrackTotal.trees = 0;
		TrackTotal.herd = 0;
		TrackTotal.shots = 0;
		TrackTotal.landed = 0;
		
		//Save Options
		SaveOptions.music = 3f;
		SaveOptions.sfx = 5f;
		SaveOptions.shake = true;
		SaveOptions.blur = true;
		SaveOptions.blood = true;
		SaveLoadMenu.started = false;
		SaveLoadMenu.save = false;
		
	}

	// Update is called once per frame
	void Update () {
		// Nothing in Update runs until Monolith.endgame is true.
		if (Monolith.endgame) {
			if (credits) {
				// The stored y is clamped to the range 0 to 0.22 before input is applied. A scroll
				// below 0 is therefore stored for one frame before this clamp pulls it back, while
				// overshoot past 0.22 is caught by the top check further down.
				Vector3 temp = theend.transform.localPosition;
				if (temp.y < 0) {
					temp.y = 0;
				}

				if (temp.y > 0.22f)
				{
					temp.y = 0.22f;
				}
				
				// Pushing up lowers y and pushing down raises it, both at 0.05 units per second.
				// The keyboard axis and the controller are read separately, so holding both at
				// once moves the text twice as fast.
				if (Input.GetAxis ("P1_Vertical") > 0) {
					temp.y -= Time.deltaTime * 0.05f;
				}
				
				if (Input.GetAxis ("P1_Vertical") < 0) {
					temp.y += Time.deltaTime * 0.05f;
				}

				if(InControl.InputManager.ActiveDevice!=null)
				
				{
					// The stick counts only past half deflection, while the D-pad counts whenever
					// it is held.
					if (InControl.InputManager.ActiveDevice.LeftStickY > 0.5f || InControl.InputManager.ActiveDevice.DPadUp.IsPressed) {
						temp.y -= Time.deltaTime * 0.05f;
					}
					
					if (InControl.InputManager.ActiveDevice.LeftStickY < -0.5f || InControl.InputManager.ActiveDevice.DPadDown.IsPressed) {
						temp.y += Time.deltaTime * 0.05f;
					}
				}			
				// Below 0.22 the text keeps drifting up at 0.0025 units per second while the HUD
				// stays hidden. From 0 this takes 88 seconds unaided, or about 4.2 seconds with
				// down held on one input (0.0525 per second).
				if (temp.y < 0.22f) {
					temp.y += Time.deltaTime * 0.0025f;
					hud.SetActive (false);
				} else {
					// At the top, y is pinned to 0.22 and the HUD returns. A single press of P1_X,
					// or of the controller's Action1 or Command, then calls Reset.
					temp.y = 0.22f;
					hud.SetActive (true);
					if (Input.GetButtonDown ("P1_X")) {
						Reset ();
					}

					if(InControl.InputManager.ActiveDevice!=null)

					{
						if (InControl.InputManager.ActiveDevice.Action1.WasPressed || InControl.InputManager.ActiveDevice.Command.WasPressed) {
							Reset ();
						}
					}				
				}
				theend.transform.localPosition = temp;
				// creds appears on the first credits frame and nothing in this class hides it
				// again.
				if (!creds.activeSelf) {
					creds.SetActive (true);
				}
			} else {
				// Until credits start, the HUD is forced off every frame.
				hud.SetActive (false);
			}

			// Ender starts only while map 0 is current. Setting ending and fin first keeps later
			// frames from starting it again and halts Game's clock at once.
			if (!end && !ending && MapManager.currentMap==0) {
				fin = true;
				ending = true;
				StartCoroutine("Ender");

			}
			
			// Once end is set, the end text is shown. complete additionally needs all twelve
			// characters unlocked and all four gas flags, the same set Game's Cheat turns on.
			if (end && MapManager.currentMap==0) {
				//Activate Text
				if (!theend.activeSelf) {
					theend.SetActive (true);
				}

				if (!complete.activeSelf && 
					CharacterSelect.survivor && CharacterSelect.sheriff && CharacterSelect.farmer &&
				    CharacterSelect.counselor && CharacterSelect.drunk && CharacterSelect.housewife && CharacterSelect.jock &&
				    CharacterSelect.nurse && CharacterSelect.girlscout && CharacterSelect.gravedigger && CharacterSelect.mountainman &&
				    CharacterSelect.grimkey && Gas.res1 && Gas.res2 && Gas.res3 && Gas.res4) {
					complete.SetActive (true);
				}
			}
			
			if (!clear.activeSelf) {
				clear.SetActive (true);
			} 
			
			//Surivor
			if ((CharacterSelect.survivor && PlayerManager.playerOne != 1 && !MapChooser.player1Dead) || 
			    (CharacterSelect.survivor && PlayerManager.playerTwo != 1 && !MapChooser.player2Dead) || 
			    (CharacterSelect.survivor && PlayerManager.playerThree != 1 && !MapChooser.player3Dead) || 
			    (CharacterSelect.survivor && PlayerManager.playerFour != 1 && !MapChooser.player4Dead)) {
				if (!survivors[0].activeSelf) {
					survivors[0].SetActive (true);
				}
			}

			
			//Sheriff
			if ((CharacterSelect.sheriff && PlayerManager.playerOne != 2 && !MapChooser.player1Dead) || 
			    (CharacterSelect.sheriff && PlayerManager.playerTwo != 2 && !MapChooser.player2Dead) || 
			    (CharacterSelect.sheriff && PlayerManager.playerThree != 2 && !MapChooser.player3Dead) || 
			    (CharacterSelect.sheriff && PlayerManager.playerFour != 2 && !MapChooser.player4Dead)) {
				if (!survivors[1].activeSelf) {
					survivors[1].SetActive (true);
				}
			}
			
			//Farmer
			if ((CharacterSelect.farmer && PlayerManager.playerOne != 3 && !MapChooser.player1Dead) || 
				(CharacterSelect.farmer && PlayerManager.playerTwo != 3 && !MapChooser.player2Dead) || 
				(CharacterSelect.farmer && PlayerManager.playerThree != 3 && !MapChooser.player3Dead) || 
				(CharacterSelect.farmer && PlayerManager.playerFour != 3 && !MapChooser.player4Dead)) {
				if (!survivors[2].activeSelf) {
					survivors[2].SetActive (true);
				}
			}
			
			//Counselor
			if ((CharacterSelect.counselor && PlayerManager.playerOne != 4 && !MapChooser.player1Dead) || 
				(CharacterSelect.counselor && PlayerManager.playerTwo != 4 && !MapChooser.player2Dead) || 
				(CharacterSelect.counselor && PlayerManager.playerThree != 4 && !MapChooser.player3Dead) || 
				(CharacterSelect.counselor && PlayerManager.playerFour != 4 && !MapChooser.player4Dead)) {
				if (!survivors[3].activeSelf) {
					survivors[3].SetActive (true);
				}
			}
			
			//Drunk
			if ((CharacterSelect.drunk && PlayerManager.playerOne != 5 && !MapChooser.player1Dead) || 
			    (CharacterSelect.drunk && PlayerManager.playerTwo != 5 && !MapChooser.player2Dead) || 
			    (CharacterSelect.drunk && PlayerManager.playerThree != 5 && !MapChooser.player3Dead) || 
			    (CharacterSelect.drunk && PlayerManager.playerFour != 5 && !MapChooser.player4Dead)) {
				if (!survivors[4].activeSelf) {
					survivors[4].SetActive (true);
				}
			}
			
			//Housewife
			if ((CharacterSelect.housewife && PlayerManager.playerOne != 6 && !MapChooser.player1Dead) || 
			    (CharacterSelect.housewife && PlayerManager.playerTwo != 6 && !MapChooser.player2Dead) || 
			    (CharacterSelect.housewife && PlayerManager.playerThree != 6 && !MapChooser.player3Dead) || 
			    (CharacterSelect.housewife && PlayerManager.playerFour != 6 && !MapChooser.player4Dead)) {
				if (!survivors[5].activeSelf) {
					survivors[5].SetActive (true);
				}
			}
			
			//Jock
			if ((CharacterSelect.jock && PlayerManager.playerOne != 7 && !MapChooser.player1Dead) || 
				(CharacterSelect.jock && PlayerManager.playerTwo != 7 && !MapChooser.player2Dead) || 
				(CharacterSelect.jock && PlayerManager.playerThree != 7 && !MapChooser.player3Dead) || 
				(CharacterSelect.jock && PlayerManager.playerFour != 7 && !MapChooser.player4Dead)) {
				if (!survivors[6].activeSelf) {
					survivors[6].SetActive (true);
				}
			}
			
			//Nurse
			if ((CharacterSelect.nurse && PlayerManager.playerOne != 8 && !MapChooser.player1Dead) || 
				(CharacterSelect.nurse && PlayerManager.playerTwo != 8 && !MapChooser.player2Dead) || 
				(CharacterSelect.nurse && PlayerManager.playerThree != 8 && !MapChooser.player3Dead) || 
				(CharacterSelect.nurse && PlayerManager.playerFour != 8 && !MapChooser.player4Dead)) {
				if (!survivors[7].activeSelf) {
					survivors[7].SetActive (true);
				}
			}
			
			//GirlScout
			if ((CharacterSelect.girlscout && PlayerManager.playerOne != 9 && !MapChooser.player1Dead) || 
				(CharacterSelect.girlscout && PlayerManager.playerTwo != 9 && !MapChooser.player2Dead) || 
				(CharacterSelect.girlscout && PlayerManager.playerThree != 9 && !MapChooser.player3Dead) || 
				(CharacterSelect.girlscout && PlayerManager.playerFour != 9 && !MapChooser.player4Dead)) {
				if (!survivors[8].activeSelf) {
					survivors[8].SetActive (true);
				}
			}
			
			//GraveDigger
			if ((CharacterSelect.gravedigger && PlayerManager.playerOne != 10 && !MapChooser.player1Dead) || 
				(CharacterSelect.gravedigger && PlayerManager.playerTwo != 10 && !MapChooser.player2Dead) || 
				(CharacterSelect.gravedigger && PlayerManager.playerThree != 10 && !MapChooser.player3Dead) || 
				(CharacterSelect.gravedigger && PlayerManager.playerFour != 10 && !MapChooser.player4Dead)) {
				if (!survivors[9].activeSelf) {
					survivors[9].SetActive (true);
				}
			}
			
			//MountainMan
			if ((CharacterSelect.mountainman && PlayerManager.playerOne != 11 && !MapChooser.player1Dead) || 
				(CharacterSelect.mountainman && PlayerManager.playerTwo != 11 && !MapChooser.player2Dead) || 
				(CharacterSelect.mountainman && PlayerManager.playerThree != 11 && !MapChooser.player3Dead) || 
				(CharacterSelect.mountainman && PlayerManager.playerFour != 11 && !MapChooser.player4Dead)) {
				if (!survivors[10].activeSelf) {
					survivors[10].SetActive (true);
				}
			}
			
			//GrimKey
			if ((CharacterSelect.grimkey && PlayerManager.playerOne != 12 && !MapChooser.player1Dead) || 
				(CharacterSelect.grimkey && PlayerManager.playerTwo != 12 && !MapChooser.player2Dead) || 
				(CharacterSelect.grimkey && PlayerManager.playerThree != 12 && !MapChooser.player3Dead) || 
				(CharacterSelect.grimkey && PlayerManager.playerFour != 12 && !MapChooser.player4Dead)) {
				if (!survivors[11].activeSelf) {
					survivors[11].SetActive (true);
				}
			}
			
		}
		
	}
}
