/*
 * Loads the camp through the shared test base, joins players from the keyboard and virtual
 * InControl pads, and drives them frame by frame. The tests cover joining and leaving, character
 * select at the tent, movement and aiming, the HUD and maps, the pause menu, camera follow and
 * shake, the F5 cheat and the pad reset. The constructor marks the intro as over, so the camp
 * opens for play unless a test clears Cutscene.started before loading. Key and Pad hold an input
 * for some frames, release it and run one more frame, so each release lands before the next step.
 */
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : WorldTest
{
	// A continued game in the camp: the intro is over.
	public PlayerTests()
	{
		Cutscene.started = true;
	}

	// The host's camp, with what extra adds to it, loaded as the host loads it (InControl's manager kept), and
	// its first frame run; later loads of scene 2 build the plain camp.

	// The home tent: a home BuildHealth with its trigger, menu objects and the Build table, at the camp's spawn.
	static void Tent()
	{
		// The box is a trigger scaled by 4 around the spawn, so a player who joins there stands
		// inside it without colliding.
		GameObject home = new GameObject("Tent", typeof(BoxCollider));
		home.transform.position = new Vector3(-1.5f, 1, -3.5f);
		home.transform.localScale = new Vector3(4, 4, 4);
		home.GetComponent<BoxCollider>().isTrigger = true;
		AddTable(home, "Build.csv");
		BuildHealth bh = home.AddComponent<BuildHealth>();
		bh.home = true;
		bh.item = 19;
		bh.options = Child(home, "Options");
		// Options start inactive; the Q press at the tent is what the tests expect to open
		// character select.
		bh.options.SetActive(false);
		bh.resources = Child(home, "Resources");
		bh.lit = Child(home, "Lit");
	}

	// With the farmer unlocked, at that tutorial step, player 1 joins at the tent and presses Square (Q) there.
	static void AtTheTent(int objective)
	{
		// The objective is set before the camp loads. The tests below show that 40 lets the tent
		// open character select and 10 does not.
		TutorialQuest.objective = objective;
		CharacterSelect.farmer = true;
		LoadCamp(Tent);
		// Return joins player 1 at the spawn, inside the tent trigger. The five frames let the
		// join settle before Q is pressed.
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(5);
		Key(KeyCode.Q, 1);
		PlayerLoop.RunFrames(2);
	}

	static PauseScreen PauseMenu() { return GameObject.Find("/Cameras/HUD CAM/Pause").GetComponent<PauseScreen>(); }

	static void Key(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		PlayerLoop.RunFrames(frames);
		Input.SetKey(key, false);
		PlayerLoop.RunFrame();
	}

	static void Pad(InputDevice pad, InputControlType control, int frames)
	{
		pad.SetControl(control, 1);
		PlayerLoop.RunFrames(frames);
		pad.SetControl(control, 0);
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void JoinWithKeyboardAndPadThenLeaveByDetaching()
	{
		LoadCamp(null);
		GameObject join1 = GameObject.Find("/Cameras/HUD CAM/HUD/Player1Hud/Join");
		Assert.True(join1.activeSelf);
		// Return joins player 1 as a Survivor. Three frames later the Join prompt is hidden and
		// the Stats panel shows.
		Key(KeyCode.Return, 1);
		GameObject p1 = Player(1);
		Assert.NotNull(p1);
		Assert.NotNull(p1.GetComponent<Survivor>());
		PlayerLoop.RunFrames(3);
		Assert.False(join1.activeSelf);
		Assert.True(GameObject.Find("/Cameras/HUD CAM/HUD/Player1Hud/Stats").activeSelf);

		// Action1 on a pad joins player 2 with its actions bound to that device. Detaching the
		// device removes player 2 and marks it dead for the map chooser.
		InputDevice pad = new InputDevice("Xbox Controller");
		InputManager.AttachDevice(pad);
		Pad(pad, InputControlType.Action1, 1);
		GameObject p2 = Player(2);
		Assert.NotNull(p2);
		Assert.Same(pad, p2.GetComponent<Players>().Actions.Device);
		Assert.Equal(2, PlayerManager.playersactive);

		InputManager.DetachDevice(pad);
		PlayerLoop.RunFrames(2);
		Assert.Null(Player(2));
		Assert.True(MapChooser.player2Dead);
		Assert.Equal(1, PlayerManager.playersactive);
	}

	[Fact]
	public void ANewGameOpensWithTheSurvivorWalkingToTheGuideAndThenPlayersJoin()
	{
		// Without the intro flag the camp plays the opening walk: Return joins nobody and Join is
		// hidden. P1_Horizontal held 40 frames walks the cutscene survivor until Cutscene.started
		// flips, the objective becomes 5, and Return then joins normally.
		Cutscene.started = false;
		Game.newGame = true;
		LoadCamp(null);
		Key(KeyCode.Return, 1);
		Assert.Null(Player(1));
		Assert.False(GameObject.Find("/Cameras/HUD CAM/HUD/Player1Hud/Join").activeInHierarchy);
		Input.SetAxis("P1_Horizontal", 1);
		PlayerLoop.RunFrames(40);
		Input.SetAxis("P1_Horizontal", 0);
		Assert.True(RunUntil(() => Cutscene.started, 400));
		Assert.Equal(5, TutorialQuest.objective);
		PlayerLoop.RunFrame();
		Assert.Equal("JOIN", GameObject.Find("/Cameras/HUD CAM/HUD/Player1Hud/Join").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("/Cutscene/Player1"));
		Key(KeyCode.Return, 1);
		Assert.NotNull(Player(1));
	}

	[Fact]
	public void TentOpensCharacterSelectThatSkipsLockedAndRespawnsWithTheSkin()
	{
		AtTheTent(40);
		GameObject box = GameObject.Find("/Cameras/HUD CAM/HUD/Player1Settings");
		Assert.True(PlayerManager.p1SettingsBox);
		Assert.NotNull(box);
		CharacterSelect cs = box.GetComponent<CharacterSelect>();
		Assert.Equal(0, cs.chosen);
		// D moves chosen from 0 to 2, past the locked entry. W sets the skin to 1, which shows
		// below as the material Skin1.
		Key(KeyCode.D, 1);
		PlayerLoop.RunFrames(2);
		Assert.Equal(2, cs.chosen);
		Key(KeyCode.W, 1);
		Assert.Equal(1, Players.p1Skin);
		// the confirm respawns the player; nothing is logged (no throw from the removed player's input)
		System.IO.TextWriter stderr = System.Console.Error;
		// Console.Error is swapped for a StringWriter around the confirm and restored before the
		// asserts, so assert failures still print normally.
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		Key(KeyCode.Space, 1);
		PlayerLoop.RunFrames(3);
		System.Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
		// Confirming chosen 2 closes the box and respawns player 1 as playerOne 3, a Farmer.
		Assert.False(PlayerManager.p1SettingsBox);
		Assert.Equal(3, PlayerManager.playerOne);
		GameObject p1 = Player(1);
		Assert.NotNull(p1.GetComponent<Farmer>());
		Assert.Equal("Skin1", p1.GetComponentInChildren<CharacterSkins>().GetComponent<Renderer>().materials[1].name);
	}

	[Fact]
	public void KeysMoveAndTurnThePlayerButNotWhileTalking()
	{
		LoadCamp(null);
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		Transform p1 = Player(1).transform;
		Vector3 start = p1.position;
		// D held 20 frames raises x by more than 0.5 and turns the player to yaw 270, the heading
		// for +x.
		Input.SetKey(KeyCode.D, true);
		PlayerLoop.RunFrames(20);
		Assert.True(p1.position.x > start.x + 0.5f);
		Assert.True(Mathf.Abs(p1.eulerAngles.y - 270) < 10);

		Input.SetKey(KeyCode.D, false);
		PlayerLoop.RunFrames(60);
		// With talking set, W held 20 frames moves the player less than 0.1.
		TutorialQuest.talking = true;
		Vector3 stopped = p1.position;
		Input.SetKey(KeyCode.W, true);
		PlayerLoop.RunFrames(20);
		Assert.True(Vector3.Distance(stopped, p1.position) < 0.1f);
	}

	[Fact]
	public void HudShowsHealthAndTheMapOpensOnTabAndMinimapIconsFollow()
	{
		TutorialQuest.objective = 33;
		GameObject big = null, zombie = null;
		LoadCamp(() =>
		{
			big = new GameObject("BigMap");
			big.SetActive(false);
			new GameObject("Map Toggle").AddComponent<Map>().map = big;
			new GameObject("MiniZombie");
			GameObject held = new GameObject("Held");
			held.SetActive(false);
			GameObject icon = new GameObject("ZombieIcon", typeof(MiniMapZombie));
			icon.transform.SetParent(held.transform);
			zombie = new GameObject("Zombie");
			// The zombie stands at the centre of both remap ranges below: 147.5 is midway between
			// -103 and 398, and -104 is midway between -296.5 and 88.5. Its icon therefore sits at
			// x 0.
			zombie.transform.position = new Vector3(147.5f, 1, -104);
			zombie.AddComponent<ZombieMM>().minimap = icon;
		});
		PlayerLoop.RunFrame();
		Assert.False(big.activeSelf);
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		Death death = Player(1).GetComponent<Death>();
		Transform bar = GameObject.Find("/Players/Player1/HUD/Health").transform;
		death.health = 6;
		PlayerLoop.RunFrame();
		// The bar's x scale is health * 1.5 / 12, so a health of 6 gives 0.75.
		Assert.Equal(death.health * 1.5f / 12, bar.localScale.x, 3);
		PlayerResources.player1resource = 7;
		PlayerResources.player1rawfood = 3;
		PlayerResources.player1maxbullet = 12;
		PlayerLoop.RunFrame();
		// This class's Shown returns the Stats text, so these asserts compare strings.
		Assert.Equal("7", Shown("Resource"));
		Assert.Equal("3", Shown("Food"));
		Assert.Equal("/12", Shown("Bullets"));

		Input.SetKey(KeyCode.Tab, true);
		PlayerLoop.RunFrames(2);
		Assert.True(big.activeSelf);
		// The big map stays open for the 200 frames Tab is held and closes two frames after
		// release.
		PlayerLoop.RunFrames(200);
		Input.SetKey(KeyCode.Tab, false);
		PlayerLoop.RunFrames(2);
		Assert.False(big.activeSelf);

		Transform p1 = Player(1).transform;
		Transform picon = GameObject.Find("/Map/SurvivorIcon(Clone)").transform;
		// The player's icon remaps world x from -103..398 onto ±0.672 and world z from
		// -296.5..88.5 onto ±0.5 of local y.
		Assert.Equal(p1.position.x.Remap(-103, 398, -0.672f, 0.672f), picon.localPosition.x, 4);
		Assert.Equal(p1.position.z.Remap(-296.5f, 88.5f, -0.5f, 0.5f), picon.localPosition.y, 4);
		GameObject zicon = GameObject.Find("MiniZombie/ZombieIcon(Clone)");
		Assert.Equal(0, zicon.transform.localPosition.x, 3);
		// Destroying the zombie removes its icon within two frames.
		Object.Destroy(zombie);
		PlayerLoop.RunFrames(2);
		Assert.Null(GameObject.Find("MiniZombie/ZombieIcon(Clone)"));
	}

	static string Shown(string count) { return GameObject.Find("/Cameras/HUD CAM/HUD/Player1Hud/Stats/" + count).GetComponent<TextMesh>().text; }

	[Fact]
	public void StartPausesAndTheMenuSetsOptionsSavesAndQuitsToTheTitle()
	{
		TutorialQuest.finished = true;
		Game.saveA = true;
		LoadCamp(null);
		PauseScreen ps = PauseMenu();
		Key(KeyCode.Return, 1);
		// a pad player 2 joins too: the menu is the keyboard's, who paused
		InputDevice pad = new InputDevice("Xbox Controller");
		InputManager.AttachDevice(pad);
		Pad(pad, InputControlType.Action1, 1);
		PlayerLoop.RunFrames(3);
		// Return from the keyboard pauses, so player 1 owns the menu: time stops and Resume is lit
		// red.
		Key(KeyCode.Return, 1);
		Assert.True(PauseScreen.paused);
		Assert.Equal(1, PauseScreen.player);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ps.pause.activeSelf);
		Assert.Equal("red", ps.resume.GetComponent<Renderer>().material.name);
		// Space chooses: the survivor who paused does not dash
		GameObject survivor = Player(1);
		Vector3 at = survivor.transform.position;

		// Three downs light Options. Music reads 7 as "-------|--", and D raises it to 8, moving
		// the mark one place. Two downs and Space then turn shake off, and E closes the box.
		Key(KeyCode.S, 1);
		Key(KeyCode.S, 1);
		Key(KeyCode.S, 1);
		PlayerLoop.RunFrame();
		Assert.Equal("red", ps.options.GetComponent<Renderer>().material.name);
		Key(KeyCode.Space, 1);
		Assert.True(ps.optionsbox.activeSelf);
		PlayerLoop.RunFrame();
		TextMesh music = ps.optionsbox.transform.Find("Music").GetComponent<TextMesh>();
		Assert.Equal("-------|--", music.text);
		Key(KeyCode.D, 1);
		Assert.Equal(8f, SaveOptions.music);
		Assert.Equal("--------|-", music.text);
		Key(KeyCode.S, 1);
		Key(KeyCode.S, 1);
		Key(KeyCode.Space, 1);
		Assert.False(SaveOptions.shake);
		Key(KeyCode.E, 1);
		Assert.False(ps.optionsbox.activeSelf);

		// Up one lights Save. Space writes both slot files under Saved Games and unpauses, and
		// that Space neither dashes nor moves the survivor.
		Key(KeyCode.W, 1);
		PlayerLoop.RunFrame();
		Assert.Equal("red", ps.save.GetComponent<Renderer>().material.name);
		Key(KeyCode.Space, 1);
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_Slot_A.sav"));
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_SaveA.sav"));
		Assert.False(PauseScreen.paused);
		PlayerLoop.RunFrame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(survivor.GetComponentInChildren<Melee>().dashtrail.activeSelf);
		Assert.Equal(at, survivor.transform.position);

		// Paused again, up and Space leave the camp active, and Escape then goes to the title.
		// Afterwards the game is unpaused, shake reads true again and the save flag is clear.
		Key(KeyCode.Return, 1);
		Key(KeyCode.W, 1);
		Key(KeyCode.Space, 1);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Key(KeyCode.Escape, 1);
		PlayerLoop.RunFrame();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.False(PauseScreen.paused);
		Assert.True(SaveOptions.shake);
		Assert.False(SaveLoadMenu.save);
	}

	[Fact]
	public void HoldingAllFaceButtonsAndStartResetsToTheSplash()
	{
		LoadCamp(null);
		InputDevice pad = new InputDevice("PlayStation 4 Controller");
		InputManager.AttachDevice(pad);
		Pad(pad, InputControlType.Action1, 1);
		PlayerLoop.RunFrames(3);
		// Gas and game time are set so the reset can be seen clearing them.
		Car.gas = 50;
		Game.time = 100;
		pad.SetControl(InputControlType.Action1, 1);
		pad.SetControl(InputControlType.Action2, 1);
		pad.SetControl(InputControlType.Action3, 1);
		pad.SetControl(InputControlType.Action4, 1);
		// The four face buttons alone keep the camp. Adding Options resets to the splash with gas
		// 0, game time below 1 and no player 1.
		PlayerLoop.RunFrames(3);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		pad.SetControl(InputControlType.Options, 1);
		PlayerLoop.RunFrames(2);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(0f, Car.gas);
		Assert.True(Game.time < 1);
		Assert.Null(Player(1));
	}

	[Fact]
	public void F5GivesEverything()
	{
		LoadCamp(null);
		Assert.False(CharacterSelect.grimkey);
		// F5 sets gas to 200, sets every listed unlock, and fills the resource counters, including
		// other players' bullets.
		Key(KeyCode.F5, 1);
		Assert.Equal(200f, Car.gas);
		Assert.True(Gas.res1 && Gas.res2 && Gas.res3 && Gas.res4);
		Assert.True(CharacterSelect.sheriff && CharacterSelect.nurse && CharacterSelect.grimkey);
		Assert.Equal(9999, Home.resource);
		Assert.Equal(999, Home.food);
		Assert.Equal(999, PlayerResources.bones);
		Assert.True(Shards.cave && Shards.crypt && Shards.hospital);
		Assert.Equal(6, PlayerResources.player3loadedbullet);
		Assert.Equal(999, PlayerResources.player4maxbullet);
	}

	[Fact]
	public void CameraFollowsThePlayerZoomsAndShakes()
	{
		LoadCamp(null);
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		GameObject cameras = GameObject.Find("/Cameras");
		SmoothFollow2D follow = cameras.GetComponent<SmoothFollow2D>();
		Transform p1 = Player(1).transform;
		Assert.Same(p1, follow.target);
		// With one player the camera follows them at distance -31 and catches up on x within 120
		// frames of stopping.
		Assert.Equal(-31f, follow.distance);
		Input.SetKey(KeyCode.D, true);
		PlayerLoop.RunFrames(60);
		Input.SetKey(KeyCode.D, false);
		PlayerLoop.RunFrames(120);
		Assert.Equal(p1.position.x, cameras.transform.position.x, 1);

		// Driving sets the distance to -32. Herd time 10 gives -30 with height -10, and zoom makes
		// the pan's zoom target the follow target.
		Car.driver = 1;
		PlayerLoop.RunFrame();
		Assert.Equal(-32f, follow.distance);
		Car.driver = 0;
		HerdSystem.time = 10;
		PlayerLoop.RunFrame();
		Assert.Equal(-30f, follow.distance);
		Assert.Equal(-10f, follow.height);
		HerdSystem.time = 100;
		CameraPan.zoom = true;
		PlayerLoop.RunFrame();
		Assert.Same(cameras.GetComponent<CameraPan>().zoomtarget, follow.target);
		CameraPan.zoom = false;

		Transform main = GameObject.Find("/Cameras/Main Camera").transform;
		Vector3 rest = main.localPosition;
		// A 0.5 shake moves the main camera off rest at once, and it is back within 40 frames. A
		// NoCamShake object, or the shake option off, keeps it at rest.
		CameraShake.shakeDuration = 0.5f;
		CameraShake.shakeAmount = 1;
		PlayerLoop.RunFrame();
		Assert.NotEqual(rest, main.localPosition);
		PlayerLoop.RunFrames(40);
		Assert.Equal(rest, main.localPosition);

		GameObject still = new GameObject("Still", typeof(NoCamShake));
		CameraShake.shakeDuration = 0.5f;
		PlayerLoop.RunFrame();
		Assert.Equal(rest, main.localPosition);
		Object.Destroy(still);
		SaveOptions.shake = false;
		PlayerLoop.RunFrame();
		Assert.Equal(rest, main.localPosition);
	}

	[Fact]
	public void HoldingTriangleOptsOutAndTheSeatCanBeTakenAgain()
	{
		LoadCamp(null);
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		// Escape held 110 frames opts player 1 out: the player is gone, dead for the map chooser,
		// Join shows again and a Player1body is left behind. Space then takes the seat again.
		Key(KeyCode.Escape, 110);
		PlayerLoop.RunFrames(2);
		Assert.Null(Player(1));
		Assert.True(MapChooser.player1Dead);
		Assert.Equal(0, PlayerManager.playersactive);
		Assert.True(GameObject.Find("/Cameras/HUD CAM/HUD/Player1Hud/Join").activeSelf);
		Assert.NotNull(GameObject.Find("Player1body"));

		Key(KeyCode.Space, 1);
		Assert.NotNull(Player(1));
	}

	[Fact]
	public void NoJoinAwayFromCampOrAfterTheHerdTimeAndAtMostFourWithOneKeyboard()
	{
		LoadCamp(null);
		// Map 3 refuses a join, and so does a started herd at time 0. At time 100 one keyboard
		// player joins, and a second Space adds no one.
		MapManager.targetMap = 3;
		Key(KeyCode.Space, 1);
		Assert.Equal(0, PlayerManager.playersactive);
		MapManager.targetMap = 0;
		HerdSystem.started = true;
		HerdSystem.time = 0;
		Key(KeyCode.Space, 1);
		Assert.Equal(0, PlayerManager.playersactive);
		HerdSystem.time = 100;

		Key(KeyCode.Space, 1);
		Key(KeyCode.Space, 1);
		Assert.Equal(1, PlayerManager.playersactive);
		// Four pads press Action2 but only three seats remain, so the count stops at 4. Player 1
		// stays on the keyboard, with no device.
		for (int i = 0; i < 4; i++)
		{
			InputDevice pad = new InputDevice("Pad" + i);
			InputManager.AttachDevice(pad);
			Pad(pad, InputControlType.Action2, 1);
		}
		Assert.Equal(4, PlayerManager.playersactive);
		for (int n = 1; n <= 4; n++) Assert.NotNull(Player(n));
		Assert.Null(Player(1).GetComponent<Players>().Actions.Device);

		// a reset (the failed wave's) builds the four again, each on its own controller
		PlayerManager.reset = true;
		// Two frames after the reset the same four seats are filled, player 1 again on the
		// keyboard and player 4 on a pad.
		PlayerLoop.RunFrames(2);
		Assert.Equal(4, PlayerManager.playersactive);
		for (int n = 1; n <= 4; n++) Assert.NotNull(Player(n));
		Assert.Null(Player(1).GetComponent<Players>().Actions.Device);
		Assert.NotNull(Player(4).GetComponent<Players>().Actions.Device);
	}

	[Fact]
	public void TentOpensOnlyAfterTheTutorialStepAndTriangleClosesWithoutAChange()
	{
		// At objective 10, Q at the tent opens nothing; at 40 it does. A from 0 also reaches 2,
		// and Escape closes without a respawn, leaving playerOne 1 and a Survivor.
		AtTheTent(10);
		Assert.False(PlayerManager.p1SettingsBox);

		TutorialQuest.objective = 40;
		PlayerLoop.RunFrames(2);
		Key(KeyCode.Q, 1);
		PlayerLoop.RunFrames(2);
		CharacterSelect cs = GameObject.Find("/Cameras/HUD CAM/HUD/Player1Settings").GetComponent<CharacterSelect>();
		Key(KeyCode.A, 1);
		PlayerLoop.RunFrames(2);
		Assert.Equal(2, cs.chosen);
		Key(KeyCode.Escape, 1);
		PlayerLoop.RunFrames(2);
		Assert.False(PlayerManager.p1SettingsBox);
		Assert.False(GameObject.Find("/Cameras/HUD CAM/HUD/Player1Settings").activeSelf);
		Assert.Equal(1, PlayerManager.playerOne);
		Assert.NotNull(Player(1).GetComponent<Survivor>());
	}

	[Fact]
	public void RightStickTurnsWithoutMovingAndTheEndStopsMoving()
	{
		LoadCamp(null);
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		Pad(pad, InputControlType.Action1, 1);
		PlayerLoop.RunFrames(3);
		Transform p1 = Player(1).transform;
		Vector3 start = p1.position;
		// Right stick down for 30 frames turns the player to yaw 0 (or 360) without moving it.
		pad.SetControl(InputControlType.RightStickY, -1);
		PlayerLoop.RunFrames(30);
		pad.SetControl(InputControlType.RightStickY, 0);
		Assert.True(Mathf.Abs(p1.eulerAngles.y) < 10 || Mathf.Abs(p1.eulerAngles.y - 360) < 10);
		Assert.True(Vector3.Distance(start, p1.position) < 0.1f);

		// While TheEnd.fin is set the held left stick moves nothing. Once it is cleared, the same
		// hold raises x by more than 0.5.
		TheEnd.fin = true;
		pad.SetControl(InputControlType.LeftStickX, 1);
		PlayerLoop.RunFrames(30);
		Assert.True(Vector3.Distance(start, p1.position) < 0.1f);
		TheEnd.fin = false;
		PlayerLoop.RunFrames(30);
		Assert.True(p1.position.x > start.x + 0.5f);
	}

	[Fact]
	public void PauseRefusesToSaveBeforeTheTutorialEndsAndOnPS4AndShowsTheControls()
	{
		Game.saveA = true;
		LoadCamp(null);
		PauseScreen ps = PauseMenu();
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		// Return pauses, and down one plus Space opens the controls box, which Space closes again.
		Key(KeyCode.Return, 1);
		Key(KeyCode.S, 1);
		Key(KeyCode.Space, 1);
		Assert.True(ps.contbox.activeSelf);
		Key(KeyCode.Space, 1);
		Assert.False(ps.contbox.activeSelf);
		Key(KeyCode.S, 1);
		PlayerLoop.RunFrame();
		// Before the tutorial ends, Save is grey and Space neither saves nor unpauses. With the
		// tutorial finished but PS4 set, it still writes no slot file.
		Assert.Equal("grey", ps.save.GetComponent<Renderer>().material.name);
		Key(KeyCode.Space, 1);
		Assert.False(SaveLoadMenu.save);
		Assert.True(PauseScreen.paused);
		TutorialQuest.finished = true;
		Platform.PS4 = true;
		Key(KeyCode.Space, 1);
		Assert.False(System.IO.File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_Slot_A.sav"));
		Assert.True(PauseScreen.paused);
	}

	[Fact]
	public void CameraGoesBackToTheCampTargetWithTwoPlayers()
	{
		LoadCamp(null);
		Key(KeyCode.Return, 1);
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		Pad(pad, InputControlType.Action1, 1);
		PlayerLoop.RunFrames(2);
		SmoothFollow2D follow = GameObject.Find("/Cameras").GetComponent<SmoothFollow2D>();
		// With two players the camera follows the map's CameraTarget at distance -30.
		Assert.Same(GameObject.Find("/Map/CameraTarget").transform, follow.target);
		Assert.Equal(-30f, follow.distance);
	}

	[Fact]
	public void MouseTurnsThePlayerAsTheStickDoes()
	{
		LoadCamp(null);
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		Transform p1 = Player(1).transform;
		// The new camera takes over the MainCamera tag and looks straight down from 20 above the
		// player, so screen right is world +x and screen up is world +z.
		GameObject.Find("/Cameras/Main Camera").tag = "Untagged";
		GameObject top = new GameObject("Top", typeof(Camera));
		top.tag = "MainCamera";
		top.transform.position = p1.position + new Vector3(0, 20, 0);
		top.transform.rotation = Quaternion.Euler(90, 0, 0);
		Vector3 start = p1.position;
		Input.SetMousePosition(new Vector3(1900, 540, 0));
		Input.SetAxis("Mouse X", 1);
		PlayerLoop.RunFrames(3);
		// Pointing right gives yaw 270, as the D key did, and pointing up gives 180; the player
		// does not move.
		Assert.True(Mathf.Abs(p1.eulerAngles.y - 270) < 1);
		Input.SetMousePosition(new Vector3(960, 1000, 0));
		PlayerLoop.RunFrames(3);
		Assert.True(Mathf.Abs(p1.eulerAngles.y - 180) < 1);
		Assert.True(Vector3.Distance(start, p1.position) < 0.1f);
	}

	[Fact]
	public void MapShowsOnlyWhileTabIsHeldBeforeTheTutorialStepAndNotWhilePaused()
	{
		// At objective 20, Tab shows the big map only while held and Map.started stays false.
		// While paused, Tab shows nothing.
		TutorialQuest.objective = 20;
		GameObject big = null;
		LoadCamp(() =>
		{
			big = new GameObject("BigMap");
			big.SetActive(false);
			new GameObject("Map Toggle").AddComponent<Map>().map = big;
		});
		Key(KeyCode.Return, 1);
		PlayerLoop.RunFrames(3);
		Input.SetKey(KeyCode.Tab, true);
		PlayerLoop.RunFrames(2);
		Assert.True(big.activeSelf);
		Input.SetKey(KeyCode.Tab, false);
		PlayerLoop.RunFrames(2);
		Assert.False(big.activeSelf);
		Assert.False(Map.started);
		PauseScreen.paused = true;
		Input.SetKey(KeyCode.Tab, true);
		PlayerLoop.RunFrames(2);
		Assert.False(big.activeSelf);
	}
}
