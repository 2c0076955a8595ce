/*
 * Keeps one persistent game object for the session, plus static values that other scripts share:
 * play time, language and three save flags. Awake copies the inspector test flag into the static
 * newGame before any Start runs. Start then keeps only the first instance, destroys any later
 * copy, and keeps the remaining object alive across scene loads. On a new game, Start also spawns
 * the save prefab and switches on the freshStart objects. Each frame, Update removes the object
 * once scene build index 0 is active, advances the clock until TheEnd.fin is set, and applies
 * Cheat on F5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null until the first Game's Start has run.
	/// </summary>
	public static Game instance = null;

	public static Game Instance
	{
		get { return instance; }
	}

	[DontSaveMember]
	public bool newGameTest;
	[DontSaveMember]
	public static bool newGame;
	[DontSaveMember]
	public GameObject[] freshStart;
	[DontSaveMember]
	public GameObject save;

	public static float time;
	public static int language;

	public static bool saveA;
	public static bool saveB;
	public static bool saveC;

	//Starts the Game
	void Awake()
	{
		// Awake runs for every object before any Start, so a copy that will be destroyed as a
		// duplicate can still turn newGame on.
		if (newGameTest) {
			newGame = true;
		}
	}

	//Starts the Game
	void Start () 
	{
		// The first Game to reach Start claims the slot. A later one removes itself and returns,
		// so it neither persists nor spawns a second save object.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		} else {
			instance = this;
		}
		
		DontDestroyOnLoad(gameObject);


		// newGame is static and this class never clears it; TheEnd's Reset sets it back to false.
		if (newGame) {
			Instantiate (save, transform.position, transform.rotation);
			// Every freshStart entry must be assigned, because a null slot throws and the
			// remaining entries are never activated.
			for (int i = 0; i < freshStart.Length; i++) {
				freshStart[i].SetActive (true);
			}
		}
	}

	//Resets The Save Game
	void Reset()
	{
		//Death System
		SpawnZom.reset = false;
		
		//Map Managers
		NPCController2.active = false;
		NPCController2.nurseplaced = false;
		NPCController2.diggerplaced = false;
		NPCController2.savednurse = false;
		NPCController2.saveddigger = false;
		
		//Zombies
		Abomination.reset = false;
		Cannibal.reset = false;
		DeadZombie.reset = false;
		Incubator.reset = false;
		Screecher.reset = false;
		Zombie.reset = false;
		ZombieController.reset = false;
		ResetBlood.reset = false;

		//GasCan Tracker
		Gas.res1 = false;
		Gas.res2 = false;
		Gas.res3 = false;
		Gas.res4 = false;

		//Unlocks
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
		
		//Player Skin Ids
		Players.p1Skin = 0;
		Players.p2Skin = 0;
		Players.p3Skin = 0;
		Players.p4Skin = 0;
		
		//Player Character Ids
		PlayerManager.playerOne = 1;
		PlayerManager.playerTwo = 1;
		PlayerManager.playerThree = 1;
		PlayerManager.playerFour = 1;

		PlayerManager.spawnPoint = 0;
		
		PlayerManager.currentOne = 1;
		PlayerManager.currentTwo = 1;
		PlayerManager.currentThree = 1;
		PlayerManager.currentFour = 1;
		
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
		
		Home.resource = 0;
		Home.food = 0;
		Home.level = 0;
		Home.started = false;
		Home.reset = false;
		Home.health = 3f;
		Home.healthMax = 3f;
	
	}

	/// <summary>
	/// Bound to F5 in Update. It fills the car's gas and every gas can flag, unlocks all twelve
	/// characters, stocks storage and bones, grants the three shards, and gives each player 6
	/// loaded and 999 reserve shots. Together these cover every flag TheEnd checks before showing
	/// its complete object.
	/// </summary>
	void Cheat()
	{
		//Car Gas
		Car.gas = 200f;
		
		//Gas Can
		Gas.res1 = true;
		Gas.res2 = true;
		Gas.res3 = true;
		Gas.res4 = true;
		
		//Characters
		CharacterSelect.survivor = true;
		CharacterSelect.sheriff = true;
		CharacterSelect.farmer = true;
		CharacterSelect.counselor = true;
		CharacterSelect.drunk = true;
		CharacterSelect.housewife = true;
		CharacterSelect.jock = true;
		CharacterSelect.nurse = true;
		CharacterSelect.girlscout = true;
		CharacterSelect.gravedigger = true;
		CharacterSelect.mountainman = true;
		CharacterSelect.grimkey = true;
		
		//Brain Storage
		Home.resource = 9999;
		Home.food = 999;
		
		//Bone Storage
		PlayerResources.bones = 999;
		
		//Map Shards
		Shards.cave = true;
		Shards.crypt = true;
		Shards.hospital = true;
		SceneTransition.cave = false;
		SceneTransition.crypt = false;
		SceneTransition.hospital = false;
		
		//Shots
		PlayerResources.player1loadedbullet = 6;
		PlayerResources.player1maxbullet = 999;
		PlayerResources.player2loadedbullet = 6;
		PlayerResources.player2maxbullet = 999;
		PlayerResources.player3loadedbullet = 6;
		PlayerResources.player3maxbullet = 999;
		PlayerResources.player4loadedbullet = 6;
		PlayerResources.player4maxbullet = 999;
	}


	//Updates The Game
	void Update () {
		// Checked every frame, so the object goes away on the first frame that scene 0 is active,
		// for example after TheEnd's Reset reloads it.
		if (SceneManager.GetActiveScene ().buildIndex < 1) {
				Destroy (gameObject);
		}
		// Play time stops accumulating once TheEnd sets fin; TheEndStats formats this total for
		// display.
		if(!TheEnd.fin)
        	time += Time.deltaTime;
		if (Input.GetKeyDown (KeyCode.F5)) {
			Cheat();
		}
	}
}
