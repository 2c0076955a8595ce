/*
 * Manages joining, leaving and respawning of up to four players, plus the shared HUD and settings
 * state, as a single persistent manager. In each frame Update reads join buttons from a keyboard
 * listener and a joystick listener, and CreatePlayer fills the lowest empty slot. The matching
 * P1Reset to P4Reset then spawn that character prefab. Leaving goes through RemovePlayer, either
 * on device detach or during a reset pass. Static flags such as the settings boxes, reset,
 * nextHand and chosenOne are shared with other scripts, and Update turns them into HUD visibility
 * and hand state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using System;

public class PlayerManager :MonoBehaviour
{
	//number of Players spawned
	public int plyrs = 4;
	public static int players;

	//Where the platforms are made at
	public bool theHand;
	public GameObject hand;

	//What player needs to become the hand
	static public int nextHand = 4;

	//what is the (p)laying character
	static public int chosenOne = 0;
	/// <summary>
	/// Prefabs indexed by playerOne to playerFour. A selection of 0 makes the matching reset spawn
	/// nothing, so index 0 is never instantiated through those fields.
	/// </summary>
	public GameObject[] characters;
	private GameObject playerParent;

	//Variables for each player
	private GameObject P1, P2, P3, P4, nxtHand;

	/// <summary>
	/// Picks which of two position sets the reset methods use: 0 or 1. Any other value makes them
	/// do nothing at all, not even destroy the old object.
	/// </summary>
	static public int spawnPoint = 0;

	//What character they are playing
	static public int playerOne = 1;
	static public int playerTwo = 1;
	static public int playerThree = 1;
	static public int playerFour = 1;

	//Settings
	public GameObject player1Settings, player2Settings, player3Settings, player4Settings;
	static public bool p1SettingsBox = false, p2SettingsBox = false, p3SettingsBox = false, p4SettingsBox = false;

	//Build settings
	static public bool p1Build = false, p2Build = false, p3Build = false, p4Build = false;
	/// <summary>
	/// Cleared in Start together with the settings-box and build flags, so they never carry over
	/// from an earlier manager.
	/// </summary>
	static public bool p1Stats = false, p2Stats = false, p3Stats = false, p4Stats = false;
	/// <summary>
	/// Set from outside. Update then respawns every existing player with the same device and clears
	/// the flag in that same frame.
	/// </summary>
	static public bool reset = false;

	//The next hand marker
	public GameObject nextHandMarker;

	//Saving and loading
	static public int currentOne = 1, currentTwo = 1, currentThree = 1, currentFour = 1;

	/// <summary>
	/// Mirrors playerslist.Count, refreshed each Update. The join gate reads it, so with no players
	/// joined the hub still accepts a join before the herd has started.
	/// </summary>
	static public int playersactive;
	/*--------------------
	*
	* This area is referring to the InControl Inputs.
	*
	--------------------*/

	const int maxPlayers = 4;

	/// <summary>
	/// Starts with four entries. CreatePlayer takes one off the front on each join and RemovePlayer
	/// puts the leaver's current position back at the front, so the count stays at four minus the
	/// joined players.
	/// </summary>
	public List<Vector3> playerPositions = new List<Vector3>() {
		new Vector3( -1f,  1f, -10f),
		new Vector3(  1f,  1f, -10f),
		new Vector3( -1f, -1f, -10f),
		new Vector3(  1f, -1f, -10f)
	};

	/// <summary>
	/// Joined players in join order, not slot order. Its Count drives both the four-player cap and
	/// the slot choice in CreatePlayer.
	/// </summary>
	public List<Players> playerslist = new List<Players>( maxPlayers );

	/// <summary>
	/// Shared by every keyboard join. A keyboard player is recognised by holding this exact
	/// instance, which is why RemovePlayer replaces it rather than destroying the player's own
	/// actions.
	/// </summary>
	PlayerActions keyboardListener;
	PlayerActions joystickListener;

	//The things that will be with the players
	public GameObject p1Hud, p2Hud, p3Hud, p4Hud;
	public GameObject p1HudStats, p2HudStats, p3HudStats, p4HudStats;
	public GameObject p1HudJoin, p2HudJoin, p3HudJoin, p4HudJoin;

	/// <summary>
	/// Set in Start by the first manager to run. Any later copy destroys itself there before taking
	/// over.
	/// </summary>
	public static PlayerManager instance;

	public static PlayerManager Instance {
		get { return instance; }
	}

	/// <summary>
	/// Subscribes to detach events and builds both listeners. OnDisable undoes each step, so the
	/// listeners exist only while the component is enabled.
	/// </summary>
	void OnEnable(){
		InputManager.OnDeviceDetached += OnDeviceDetached;
		keyboardListener = PlayerActions.CreateWithKeyboardBindings ();
		joystickListener = PlayerActions.CreateWithJoystickBindings ();
	}

	void OnDisable(){
		InputManager.OnDeviceDetached -= OnDeviceDetached;
		joystickListener.Destroy();
		keyboardListener.Destroy();
	}

	/// <summary>
	/// The HUD lookups run before the singleton check. A duplicate therefore still does the lookups
	/// before it destroys itself.
	/// </summary>
	void Start()
	{
		//Hud Objects
		player1Settings = GameObject.Find ("/Cameras/HUD CAM/HUD/Player1Settings");
		player2Settings = GameObject.Find ("/Cameras/HUD CAM/HUD/Player2Settings");
		player3Settings = GameObject.Find ("/Cameras/HUD CAM/HUD/Player3Settings");
		player4Settings = GameObject.Find ("/Cameras/HUD CAM/HUD/Player4Settings");
		p1Hud = GameObject.Find ("/Cameras/HUD CAM/HUD/Player1Hud");
		p2Hud = GameObject.Find ("/Cameras/HUD CAM/HUD/Player2Hud");
		p3Hud = GameObject.Find ("/Cameras/HUD CAM/HUD/Player3Hud");
		p4Hud = GameObject.Find ("/Cameras/HUD CAM/HUD/Player4Hud");
		p1HudStats = GameObject.Find ("/Cameras/HUD CAM/HUD/Player1Hud/Stats");
		p2HudStats = GameObject.Find ("/Cameras/HUD CAM/HUD/Player2Hud/Stats");
		p3HudStats = GameObject.Find ("/Cameras/HUD CAM/HUD/Player3Hud/Stats");
		p4HudStats = GameObject.Find ("/Cameras/HUD CAM/HUD/Player4Hud/Stats");
		p1HudJoin = GameObject.Find ("/Cameras/HUD CAM/HUD/Player1Hud/Join");
		p2HudJoin = GameObject.Find ("/Cameras/HUD CAM/HUD/Player2Hud/Join");
		p3HudJoin = GameObject.Find ("/Cameras/HUD CAM/HUD/Player3Hud/Join");
		p4HudJoin = GameObject.Find ("/Cameras/HUD CAM/HUD/Player4Hud/Join");

		// A second manager, for example one that comes with a reloaded scene, removes itself and
		// returns, so the first one's state and DontDestroyOnLoad survive.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		// Keeps the manager and its joined players' bookkeeping alive across map loads. Update
		// destroys it once the active scene's build index drops to 1 or below.
		DontDestroyOnLoad(this.gameObject);

		//turn off settings boxes
		p1SettingsBox = false;
		p2SettingsBox = false;
		p3SettingsBox = false;
		p4SettingsBox = false;

		//turn off the build
		p1Build = false;
		p2Build = false;
		p3Build = false;
		p4Build = false;


		//Stats are off
		p1Stats = false;
		p2Stats = false;
		p3Stats = false;
		p4Stats = false;



		//Players
		players = plyrs;
		// Game.newGame is read only once here, at start-up.
		if(Game.newGame){
			ReadCSV ();
		}
		// Parent for every spawned player and for the hand marker. Later lookups such as
		// "Players/Player1" depend on this hierarchy.
		playerParent = GameObject.Find ("Players");

		// Tells MapChooser how many players to expect. Update also compares nextHand against this
		// value to wrap it.
		MapChooser.neededPlayers = players;
	}

	/// <summary>
	/// Looks up a CSVTable on this object when Start runs for a new game.
	/// </summary>
	void ReadCSV(){
		CSVTable grid = GetComponent<CSVTable>();
		if (grid) {
		}
	}

	/*--------------------
	*
	* Here is where the MAIN part of the InControl starts
	*
	*-------------------*/

	bool JoinButtonWasPressedOnListener(PlayerActions actions) {
		// Joins are accepted only in the hub: both currentMap and targetMap are 0, and the
		// cutscene has started. On top of that, either the herd timer is running without the
		// endgame, or the herd has not started and nobody has joined yet. In any other case no
		// button counts.
		if((MapManager.currentMap == 0 && MapManager.targetMap == 0 && HerdSystem.time > 0 && !Monolith.endgame && Cutscene.started) || (MapManager.currentMap == 0 && MapManager.targetMap == 0 && !HerdSystem.started && Cutscene.started && playersactive < 1))
			return actions.Start.WasPressed || actions.X.WasPressed || actions.Circle.WasPressed || actions.Square.WasPressed || actions.R2.WasPressed;
		return false;
	}

	/// <summary>
	/// Linear search over at most four players, matching by bound device. It returns null when no
	/// joined player holds that device.
	/// </summary>
	Players FindPlayerUsingJoystick(InputDevice inputDevice) {
		var playerCount = playerslist.Count;
		for (var i = 0; i < playerCount; i++)
		{
			var player = playerslist[i];
			if (player.Actions.Device == inputDevice)
			{
				return player;
			}
		}
		return null;
	}

	bool ThereIsNoPlayerUsingJoystick(InputDevice inputDevice) {
		return FindPlayerUsingJoystick( inputDevice ) == null;
	}

	/// <summary>
	/// Finds the keyboard player by reference to the shared listener, not by device. Only one
	/// keyboard player can exist at a time.
	/// </summary>
	Players FindPlayerUsingKeyboard() {
		var playerCount = playerslist.Count;
		for (var i = 0; i < playerCount; i++)
		{
			var player = playerslist[i];
			if (player.Actions == keyboardListener)
			{
				return player;
			}
		}
		return null;
	}

	bool ThereIsNoPlayerUsingKeyboard() {
		return FindPlayerUsingKeyboard() == null;
	}

	/// <summary>
	/// Marks the player's slot as dead in MapChooser before removing it, so Join switches that
	/// slot's HUD to the join prompt. Detaching a device no player uses changes nothing.
	/// </summary>
	void OnDeviceDetached(InputDevice inputDevice){
		var player = FindPlayerUsingJoystick( inputDevice );
		if (player != null){
			if (player.name == "Player1") {
				MapChooser.player1Dead = true;
			}
			if (player.name == "Player2") {
				MapChooser.player2Dead = true;
			}
			if (player.name == "Player3") {
				MapChooser.player3Dead = true;
			}
			if (player.name == "Player4") {
				MapChooser.player4Dead = true;
			}
			RemovePlayer ( player );
		}
	}

	/// <summary>
	/// Joins a new player into the lowest free slot, checked in order from P1, and returns its
	/// Players component. It returns null once four are joined. A null inputDevice means keyboard.
	/// Any other device gets its own joystick actions bound to that device.
	/// </summary>
	public Players CreatePlayer(InputDevice inputDevice) {
		// The cap keeps RemoveAt(0) from running on an empty position list, since four joins use
		// up all four starting entries.
		if (playerslist.Count < maxPlayers){
			// Pop a position off the list. We'll add it back if the player is removed.
			playerPositions.RemoveAt( 0 );

			// With nobody joined, slot 1 is always used. The matching reset spawns the character,
			// clears the slot's dead flag, and wires this manager into the Death and Players
			// components.
			if (playerslist.Count == 0) {
				P1Reset ();

				MapChooser.player1Dead = false;

				var player1 = P1.GetComponent<Players> ();
				P1.GetComponent<Death> ().pm = this;
				P1.GetComponent<Players> ().pm = this;

				// Keyboard joins share the manager's listener. A joystick join gets its own action
				// set, which RemovePlayer later destroys.
				if (inputDevice == null) {
					player1.Actions = keyboardListener;
				} else {
					var actions = PlayerActions.CreateWithJoystickBindings ();
					actions.Device = inputDevice;
					player1.Actions = actions;
				}

				playerslist.Add (player1);
				return player1;
			}

			// With one player joined, slot 1 is refilled if its object is gone, otherwise slot 2
			// is used. Example: only Player2 remains, so P1 is null and the new joiner becomes
			// Player1.
			if (playerslist.Count == 1) {
				// Unity reports a destroyed GameObject as null here, so a slot emptied by
				// RemovePlayer counts as free on a later frame.
				if (P1 == null) {
					P1Reset ();

					MapChooser.player1Dead = false;

					var player1 = P1.GetComponent<Players> ();
					P1.GetComponent<Death> ().pm = this;
					P1.GetComponent<Players> ().pm = this;

					if (inputDevice == null) {
						player1.Actions = keyboardListener;
					} else {
						var actions = PlayerActions.CreateWithJoystickBindings ();
						actions.Device = inputDevice;
						player1.Actions = actions;
					}

					playerslist.Add (player1);
					return player1;
				}

				P2Reset ();

				MapChooser.player2Dead = false;

				var player2 = P2.GetComponent<Players> ();
				P2.GetComponent<Death> ().pm = this;
				P2.GetComponent<Players> ().pm = this;

				if (inputDevice == null) {
					player2.Actions = keyboardListener;
				} else {
					var actions = PlayerActions.CreateWithJoystickBindings ();
					actions.Device = inputDevice;
					player2.Actions = actions;
				}

				playerslist.Add (player2);
				return player2;
			}

			// With two joined, the first null among P1 and P2 is filled, else slot 3. Example:
			// Player1 and Player3 are in and Player2 left, so P2 is null and the joiner becomes
			// Player2.
			if (playerslist.Count == 2) {
				if (P1 == null) {
					P1Reset ();

					MapChooser.player1Dead = false;

					var player1 = P1.GetComponent<Players> ();
					P1.GetComponent<Death> ().pm = this;
					P1.GetComponent<Players> ().pm = this;

					if (inputDevice == null) {
						player1.Actions = keyboardListener;
					} else {
						var actions = PlayerActions.CreateWithJoystickBindings ();
						actions.Device = inputDevice;
						player1.Actions = actions;
					}

					playerslist.Add (player1);
					return player1;
				}

				else if (P2 == null) {
					P2Reset ();

					MapChooser.player2Dead = false;

					var player2 = P2.GetComponent<Players> ();
					P2.GetComponent<Death> ().pm = this;
					P2.GetComponent<Players> ().pm = this;

					if (inputDevice == null) {
						player2.Actions = keyboardListener;
					} else {
						var actions = PlayerActions.CreateWithJoystickBindings ();
						actions.Device = inputDevice;
						player2.Actions = actions;
					}

					playerslist.Add (player2);
					return player2;
				}

				// Reached only when P1 and P2 are both present, so the third slot is the lowest
				// free one.
				P3Reset ();

				MapChooser.player3Dead = false;

				var player3 = P3.GetComponent<Players> ();
				P3.GetComponent<Death> ().pm = this;
				P3.GetComponent<Players> ().pm = this;

				if (inputDevice == null) {
					player3.Actions = keyboardListener;
				} else {
					var actions = PlayerActions.CreateWithJoystickBindings ();
					actions.Device = inputDevice;
					player3.Actions = actions;
				}

				playerslist.Add(player3);
				return player3;
			}

			// With three joined, the first null among P1 to P3 is filled. If all three are
			// present, slot 4 is the only one left.
			if (playerslist.Count == 3) {
				if (P1 == null) {
					P1Reset ();

					MapChooser.player1Dead = false;

					var player1 = P1.GetComponent<Players> ();
					P1.GetComponent<Death> ().pm = this;
					P1.GetComponent<Players> ().pm = this;

					if (inputDevice == null) {
						player1.Actions = keyboardListener;
					} else {
						var actions = PlayerActions.CreateWithJoystickBindings ();
						actions.Device = inputDevice;
						player1.Actions = actions;
					}

					playerslist.Add (player1);
					return player1;
				}

				if (P2 == null) {
					P2Reset ();

					MapChooser.player2Dead = false;

					var player2 = P2.GetComponent<Players> ();
					P2.GetComponent<Death> ().pm = this;
					P2.GetComponent<Players> ().pm = this;

					if (inputDevice == null) {
						player2.Actions = keyboardListener;
					} else {
						var actions = PlayerActions.CreateWithJoystickBindings ();
						actions.Device = inputDevice;
						player2.Actions = actions;
					}

					playerslist.Add (player2);
					return player2;
				}

				if (P3 == null) {
					P3Reset ();

					MapChooser.player3Dead = false;

					var player3 = P3.GetComponent<Players> ();
					P3.GetComponent<Death> ().pm = this;
					P3.GetComponent<Players> ().pm = this;

					if (inputDevice == null) {
						player3.Actions = keyboardListener;
					} else {
						var actions = PlayerActions.CreateWithJoystickBindings ();
						actions.Device = inputDevice;
						player3.Actions = actions;
					}

					playerslist.Add (player3);
					return player3;
				}

				P4Reset ();

				MapChooser.player4Dead = false;

				var player4 = P4.GetComponent<Players> ();
				P4.GetComponent<Death> ().pm = this;
				P4.GetComponent<Players> ().pm = this;

				if (inputDevice == null) {
					player4.Actions = keyboardListener;
				} else {
					var actions = PlayerActions.CreateWithJoystickBindings ();
					actions.Device = inputDevice;
					player4.Actions = actions;
				}

				playerslist.Add (player4);
				return player4;
			}
		}

		// Reached when four players are already joined.
		return null;
	}

	/// <summary>
	/// Undoes a join. It returns a spawn position to the list, drops the player from playerslist,
	/// frees its input bindings, and destroys its object.
	/// </summary>
	public void RemovePlayer(Players player){
		
		// Put the position back at the start of the list.
		playerPositions.Insert( 0, player.transform.position );

		// Removing first lowers playerslist.Count, which the next CreatePlayer uses to choose a
		// slot.
		playerslist.Remove( player );

		// A keyboard player has no device and holds the shared listener. The listener is destroyed
		// and rebuilt so the next keyboard join gets a fresh one. A joystick player's own actions
		// are destroyed instead.
		if (player.Actions.Device == null) {
			keyboardListener.Destroy ();
			keyboardListener = PlayerActions.CreateWithKeyboardBindings ();
		} else {
			player.Actions.Destroy ();
		}
		// Clearing Actions stops the player object, which is only destroyed at the end of the
		// frame, from reading input bound to destroyed actions in the meantime.
		player.Actions = null;

		Destroy( player.gameObject );
	}

	/// <summary>
	/// Runs each frame after MapChange has refreshed the HUD references. A slot with its dead flag
	/// set shows the Join prompt, and any other slot shows Stats. Outside the hub, meaning both map
	/// indices are non-zero, a dead slot's whole HUD is hidden. In the hub all four HUDs are shown.
	/// Each SetActive runs only when the current state differs.
	/// </summary>
	void Join() {
		//Join prompt or stats for each player
		if (MapChooser.player1Dead) {
			if (!p1HudJoin.activeSelf) {
				p1HudJoin.SetActive (true);
			}
			if (p1HudStats.activeSelf) {
				p1HudStats.SetActive (false);
			}
		} else {
			if (p1HudJoin.activeSelf) {
				p1HudJoin.SetActive (false);
			}
			if (!p1HudStats.activeSelf) {
				p1HudStats.SetActive (true);
			}
		}

		if (MapChooser.player2Dead) {
			if (!p2HudJoin.activeSelf) {
				p2HudJoin.SetActive (true);
			}
			if (p2HudStats.activeSelf) {
				p2HudStats.SetActive (false);
			}
		} else {
			if (p2HudJoin.activeSelf) {
				p2HudJoin.SetActive (false);
			}
			if (!p2HudStats.activeSelf) {
				p2HudStats.SetActive (true);
			}
		}

		if (MapChooser.player3Dead) {
			if (!p3HudJoin.activeSelf) {
				p3HudJoin.SetActive (true);
			}
			if (p3HudStats.activeSelf) {
				p3HudStats.SetActive (false);
			}
		} else {
			if (p3HudJoin.activeSelf) {
				p3HudJoin.SetActive (false);
			}
			if (!p3HudStats.activeSelf) {
				p3HudStats.SetActive (true);
			}
		}

		if (MapChooser.player4Dead) {
			if (!p4HudJoin.activeSelf) {
				p4HudJoin.SetActive (true);
			}
			if (p4HudStats.activeSelf) {
				p4HudStats.SetActive (false);
			}
		} else {
			if (p4HudJoin.activeSelf) {
				p4HudJoin.SetActive (false);
			}
			if (!p4HudStats.activeSelf) {
				p4HudStats.SetActive (true);
			}
		}

		//Hide the hud of missing players outside the hub
		if (MapManager.targetMap != 0 && MapManager.currentMap != 0) {
			if (MapChooser.player1Dead) {
				if (p1Hud.activeSelf) {
					p1Hud.SetActive (false);
				}
			} else if (!p1Hud.activeSelf) {
				p1Hud.SetActive (true);
			}

			if (MapChooser.player2Dead) {
				if (p2Hud.activeSelf) {
					p2Hud.SetActive (false);
				}
			} else if (!p2Hud.activeSelf) {
				p2Hud.SetActive (true);
			}

			if (MapChooser.player3Dead) {
				if (p3Hud.activeSelf) {
					p3Hud.SetActive (false);
				}
			} else if (!p3Hud.activeSelf) {
				p3Hud.SetActive (true);
			}

			if (MapChooser.player4Dead) {
				if (p4Hud.activeSelf) {
					p4Hud.SetActive (false);
				}
			} else if (!p4Hud.activeSelf) {
				p4Hud.SetActive (true);
			}
		} else {
			// In the hub, or while a map change is pending, all four HUDs stay visible so free
			// slots can show their join prompts.
			if (!p1Hud.activeSelf) {
				p1Hud.SetActive (true);
			}
			if (!p2Hud.activeSelf) {
				p2Hud.SetActive (true);
			}
			if (!p3Hud.activeSelf) {
				p3Hud.SetActive (true);
			}
			if (!p4Hud.activeSelf) {
				p4Hud.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Fires a refresh when a new scene has destroyed the old HUD. Unity's implicit bool turns
	/// false for a destroyed object. Only player1Settings is tested, so the other fifteen
	/// references are assumed to live and die with it.
	/// </summary>
	void MapChange() {
		//Find the hud again after a new map is loaded
		if (!player1Settings) {
			// These paths have no leading slash, unlike the ones in Start.
			player1Settings = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Settings");
			player2Settings = GameObject.Find ("Cameras/HUD CAM/HUD/Player2Settings");
			player3Settings = GameObject.Find ("Cameras/HUD CAM/HUD/Player3Settings");
			player4Settings = GameObject.Find ("Cameras/HUD CAM/HUD/Player4Settings");
			p1Hud = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Hud");
			p2Hud = GameObject.Find ("Cameras/HUD CAM/HUD/Player2Hud");
			p3Hud = GameObject.Find ("Cameras/HUD CAM/HUD/Player3Hud");
			p4Hud = GameObject.Find ("Cameras/HUD CAM/HUD/Player4Hud");
			p1HudStats = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Hud/Stats");
			p2HudStats = GameObject.Find ("Cameras/HUD CAM/HUD/Player2Hud/Stats");
			p3HudStats = GameObject.Find ("Cameras/HUD CAM/HUD/Player3Hud/Stats");
			p4HudStats = GameObject.Find ("Cameras/HUD CAM/HUD/Player4Hud/Stats");
			p1HudJoin = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Hud/Join");
			p2HudJoin = GameObject.Find ("Cameras/HUD CAM/HUD/Player2Hud/Join");
			p3HudJoin = GameObject.Find ("Cameras/HUD CAM/HUD/Player3Hud/Join");
			p4HudJoin = GameObject.Find ("Cameras/HUD CAM/HUD/Player4Hud/Join");
		}
	}

	/// <summary>
	/// Per-frame order matters. HUD references are refreshed before Join uses them, and
	/// playersactive is set before the join gate reads it. The reset pass runs before the settings
	/// boxes are applied.
	/// </summary>
	void Update()
	{
		// Build indices 0 and 1 end the session: the persistent manager destroys itself and skips
		// the rest of the frame's work.
		if (SceneManager.GetActiveScene ().buildIndex <= 1) {
			Destroy (this.gameObject);
		} else {
			MapChange ();
			Join ();
			// Set before the join checks so a join made this frame is only reflected in the final
			// assignment at the end of Update.
			playersactive = playerslist.Count;

			// Both listeners are polled on the same frame, so a keyboard and a controller can join
			// together. Each is still limited to one player per device.
			if (Cutscene.started) {
				// The joystick listener is unbound, so the button may have come from any
				// controller. InputManager.ActiveDevice names the one to bind, and a controller
				// that already belongs to a player is ignored.
				if (JoinButtonWasPressedOnListener (joystickListener)) {
					var inputDevice = InputManager.ActiveDevice;
					if (ThereIsNoPlayerUsingJoystick (inputDevice)) {
						CreatePlayer (inputDevice);
					}
				}

				if (JoinButtonWasPressedOnListener (keyboardListener) && ThereIsNoPlayerUsingKeyboard ()) {
					CreatePlayer (null);
				}
			}

			// The copy is made before the wrap below. On the frame nextHand passes neededPlayers,
			// HandSmoothFollow2D still receives the unwrapped value.
			HandSmoothFollow2D.nextHand = nextHand;

			//Change the hand
			if (nextHand > MapChooser.neededPlayers) {
				// Cycles the hand through joined slots. Example: with neededPlayers 3, a nextHand
				// of 4 becomes 1.
				nextHand = 1;
			}

			/*--------------------
			 * 
			 * The [BUILD] Code
			 * 
			 --------------------*/

			if (reset) {
				// Players are found by name under the Players parent. Only slots with a live
				// object are respawned, each with the device it had.
				GameObject p1 = GameObject.Find ("Players/Player1");
				GameObject p2 = GameObject.Find ("Players/Player2");
				GameObject p3 = GameObject.Find ("Players/Player3");
				GameObject p4 = GameObject.Find ("Players/Player4");
				if (p1 != null) {
					InputDevice p1controller = p1.GetComponent<Players> ().Actions.Device;
					RemovePlayer (p1.GetComponent<Players> ());
					// Destroy only takes effect at the end of the frame, so P1 would still compare
					// non-null here. Clearing it makes CreatePlayer's slot search pick slot 1
					// again.
					P1 = null;
					CreatePlayer (p1controller);
				}
				if (p2 != null) {
					InputDevice p2controller = p2.GetComponent<Players> ().Actions.Device;
					RemovePlayer (p2.GetComponent<Players> ());
					P2 = null;
					CreatePlayer (p2controller);
				}
				if (p3 != null) {
					InputDevice p3controller = p3.GetComponent<Players> ().Actions.Device;
					RemovePlayer (p3.GetComponent<Players> ());
					P3 = null;
					CreatePlayer (p3controller);
				}
				if (p4 != null) {
					InputDevice p4controller = p4.GetComponent<Players> ().Actions.Device;
					RemovePlayer (p4.GetComponent<Players> ());
					CreatePlayer (p4controller);
				}
				// Cleared after one pass, so a single request respawns each player once.
				reset = false;
			}

			// chosenOne 0 means no one is chosen. The hand object is hidden and theHand cleared.
			if (chosenOne == 0) {
				if (hand.activeSelf) {
					hand.SetActive (false);
				}
				if (theHand) {
					theHand = false;
				}
			} else {
				// While a slot from 1 to 4 is chosen, that player's object is destroyed on every
				// frame it is found, and the hand is turned on.
				if (chosenOne == 1) {
					GameObject destroyP1 = GameObject.Find ("/Players/Player1");
					if (destroyP1 != null) {
						Destroy (destroyP1);
					}
				}
				if (chosenOne == 2) {
					GameObject destroyP2 = GameObject.Find ("/Players/Player2");
					if (destroyP2 != null) {
						Destroy (destroyP2);
					}
				}
				if (chosenOne == 3) {
					GameObject destroyP3 = GameObject.Find ("/Players/Player3");
					if (destroyP3 != null) {
						Destroy (destroyP3);
					}
				}
				if (chosenOne == 4) {
					GameObject destroyP4 = GameObject.Find ("/Players/Player4");
					if (destroyP4 != null) {
						Destroy (destroyP4);
					}
				}
				// Values of 5 or more wrap to 1. The wrap takes effect from the next frame, since
				// slot destruction above has already been checked for this one.
				if (chosenOne >= 5) {
					chosenOne = 1;
				}
				if (!hand.activeSelf) {
					hand.SetActive (true);
				}
				if (!theHand) {
					theHand = true;
				}
			}

			//Hud Stuff

			//No settings box during a change
			if (MapManager.targetMap != 0) {
				// Settings boxes are forced closed while a map load is pending, that is, whenever
				// targetMap is non-zero.
				if (p1SettingsBox) {
					p1SettingsBox = false;
				}
				if (p2SettingsBox) {
					p2SettingsBox = false;
				}
				if (p3SettingsBox) {
					p3SettingsBox = false;
				}
				if (p4SettingsBox) {
					p4SettingsBox = false;
				}
			}

			//Settings toggle
			if (p1SettingsBox) {
				// Each settings panel follows its static flag, so other scripts open or close a
				// panel only by setting that flag.
				if (!player1Settings.activeSelf) {
					player1Settings.SetActive (true);
				}
			} else {
				if (player1Settings.activeSelf) {
					player1Settings.SetActive (false);
				}
			}

			if (p2SettingsBox) {
				if (!player2Settings.activeSelf) {
					player2Settings.SetActive (true);
				}
			} else {
				if (player2Settings.activeSelf) {
					player2Settings.SetActive (false);
				}
			}

			if (p3SettingsBox) {
				if (!player3Settings.activeSelf) {
					player3Settings.SetActive (true);
				}
			} else {
				if (player3Settings.activeSelf) {
					player3Settings.SetActive (false);
				}
			}

			if (p4SettingsBox) {
				if (!player4Settings.activeSelf) {
					player4Settings.SetActive (true);
				}
			} else {
				if (player4Settings.activeSelf) {
					player4Settings.SetActive (false);
				}
			}
		}

		// Refreshed once more so the count includes joins, removals and resets made in this frame.
		playersactive = playerslist.Count;
	}

	/// <summary>
	/// Spawns the next-hand marker far above the map at (0, 200, 0), named "TheNextHand" so it can
	/// be found by name, under the Players parent.
	/// </summary>
	void HandReset() {
		Vector3 spawnPosition = new Vector3 (0, 200, 0);
		Quaternion spawnRotation = Quaternion.identity;
		nxtHand = Instantiate (nextHandMarker, spawnPosition, spawnRotation) as GameObject;
		nxtHand.name = "TheNextHand";
		nxtHand.transform.parent = playerParent.transform;
	}

	void P1Reset() {
		// The old Player1 is found by name and destroyed before spawning. spawnPoint 0 places the
		// new one at (-2.5, 1.005, -3.5), and 1 places it at (-3.5, 1.005, -18).
		GameObject destroyP1 = GameObject.Find ("Players/Player1");
		if (spawnPoint == 0) {
			Vector3 spawnPosition = new Vector3 (-2.5f, 1.005f, -3.5f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP1 != null) {
				Destroy (destroyP1);
			}
			// Spawns only if a character is selected and at least one player is allowed.
			// currentOne records the selection whether or not a spawn happened.
			if (playerOne != 0 && players >= 1) {
				P1 = Instantiate (characters [playerOne], spawnPosition, spawnRotation) as GameObject;
				P1.name = "Player1";
				P1.transform.parent = playerParent.transform;
			}
			currentOne = playerOne;
		}
		// A value of 1 is a separate check rather than an else, so a value outside 0 and 1 skips
		// both branches.
		if (spawnPoint == 1) {
			Vector3 spawnPosition = new Vector3 (-3.5f, 1.005f, -18f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP1 != null) {
				Destroy (destroyP1);
			}
			if (playerOne != 0 && players >= 1) {
				P1 = Instantiate (characters [playerOne], spawnPosition, spawnRotation) as GameObject;
				P1.name = "Player1";
				P1.transform.parent = playerParent.transform;
			}
			currentOne = playerOne;
		}
	}

	/// <summary>
	/// Same steps as P1Reset for slot 2. It needs players to be at least 2, and it uses (-0.5,
	/// 1.005, -3.5) or (-5.5, 1.25, -16) for spawnPoint 0 or 1.
	/// </summary>
	void P2Reset() {
		GameObject destroyP2 = GameObject.Find ("Players/Player2");
		if (spawnPoint == 0) {
			Vector3 spawnPosition = new Vector3 (-0.5f, 1.005f, -3.5f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP2 != null) {
				Destroy (destroyP2);
			}
			if (playerTwo != 0 && players >= 2) {
				P2 = Instantiate (characters [playerTwo], spawnPosition, spawnRotation) as GameObject;
				P2.name = "Player2";
				P2.transform.parent = playerParent.transform;
			}
			currentTwo = playerTwo;
		}
		if (spawnPoint == 1) {
			Vector3 spawnPosition = new Vector3 (-5.5f, 1.25f, -16f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP2 != null) {
				Destroy (destroyP2);
			}
			if (playerTwo != 0 && players >= 2) {
				P2 = Instantiate (characters [playerTwo], spawnPosition, spawnRotation) as GameObject;
				P2.name = "Player2";
				P2.transform.parent = playerParent.transform;
			}
			currentTwo = playerTwo;
		}
	}

	/// <summary>
	/// Same steps for slot 3. It needs players to be at least 3, and it uses (0.5, 1.005, -3.5) or
	/// (-1.5, 1, -16).
	/// </summary>
	void P3Reset() {
		GameObject destroyP3 = GameObject.Find ("Players/Player3");
		if (spawnPoint == 0) {
			Vector3 spawnPosition = new Vector3 (0.5f, 1.005f, -3.5f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP3 != null) {
				Destroy (destroyP3);
			}
			if (playerThree != 0 && players >= 3) {
				P3 = Instantiate (characters [playerThree], spawnPosition, spawnRotation) as GameObject;
				P3.name = "Player3";
				P3.transform.parent = playerParent.transform;
			}
			currentThree = playerThree;
		}
		if (spawnPoint == 1) {
			Vector3 spawnPosition = new Vector3 (-1.5f, 1f, -16f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP3 != null) {
				Destroy (destroyP3);
			}
			if (playerThree != 0 && players >= 3) {
				P3 = Instantiate (characters [playerThree], spawnPosition, spawnRotation) as GameObject;
				P3.name = "Player3";
				P3.transform.parent = playerParent.transform;
			}
			currentThree = playerThree;
		}
	}

	/// <summary>
	/// Same steps for slot 4. It needs players to be 4 or more, and it uses (2.5, 1.005, -3.5) or
	/// (-3.5, 1, -14).
	/// </summary>
	void P4Reset() {
		GameObject destroyP4 = GameObject.Find ("Players/Player4");
		if (spawnPoint == 0) {
			Vector3 spawnPosition = new Vector3 (2.5f, 1.005f, -3.5f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP4 != null) {
				Destroy (destroyP4);
			}
			if (playerFour != 0 && players >= 4) {
				P4 = Instantiate (characters [playerFour], spawnPosition, spawnRotation) as GameObject;
				P4.name = "Player4";
				P4.transform.parent = playerParent.transform;
			}
			currentFour = playerFour;
		}
		if (spawnPoint == 1) {
			Vector3 spawnPosition = new Vector3 (-3.5f, 1f, -14f);
			Quaternion spawnRotation = Quaternion.identity;
			if (destroyP4 != null) {
				Destroy (destroyP4);
			}
			if (playerFour != 0 && players >= 4) {
				P4 = Instantiate (characters [playerFour], spawnPosition, spawnRotation) as GameObject;
				P4.name = "Player4";
				P4.transform.parent = playerParent.transform;
			}
			currentFour = playerFour;
		}
	}}
