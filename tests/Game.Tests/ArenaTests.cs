/*
 * Each test builds one scene of the prototype from plain GameObjects and fills in the fields its
 * scripts read. It then drives the scene through Input buttons and axes, an InControl pad, or
 * direct changes to fields and positions, stepping PlayerLoop a set number of frames before each
 * assertion. A scene given to SceneManager.RegisterScene is built only when a LoadScene for that
 * index takes effect at the end of a frame, so helpers such as Title, Pick and OnlineTitle
 * register first and load afterwards. PlayerLoop.Build is used where no scene switch is needed.
 * Many results are read from static fields such as TheHerd.started, Choose.choice,
 * Loading.targetScene and WatcherSystem.zunits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The older arena prototype (jobs L1-L7): its scenes are built here with the objects its scripts use.
public class ArenaTests : WorldTest
{
	/// <summary>
	/// Bare UI pieces: a new object holding just one Image or Text, returned as that component so
	/// the tests can set and read it directly.
	/// </summary>
	static Image Img(string name) { return new GameObject(name, typeof(Image)).GetComponent<Image>(); }
	static Text Txt(string name) { return new GameObject(name, typeof(Text)).GetComponent<Text>(); }

	/// <summary>
	/// A kinematic, tagged body with a box collider. Tests move it by setting its position, and a
	/// few make it non-kinematic afterwards.
	/// </summary>
	static GameObject Body(string name, string tag, Vector3 at)
	{
		GameObject go = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody));
		go.tag = tag;
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.transform.position = at;
		return go;
	}

	/// <summary>
	/// A trigger collider with no Rigidbody; the Body that enters it supplies the Rigidbody that a
	/// Unity trigger event needs.
	/// </summary>
	static GameObject Trigger(string name, Vector3 at)
	{
		GameObject go = new GameObject(name, typeof(BoxCollider));
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.transform.position = at;
		return go;
	}

	// The loading overlay every scene of the prototype holds (active or shown on a load).
	static GameObject Overlay(bool active)
	{
		GameObject go = new GameObject("Loading", typeof(Loading));
		Loading l = go.GetComponent<Loading>();
		l.load = Txt("LoadText");
		l.bg = Img("LoadBg");
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Holds the axis for exactly one frame, then zeroes it and runs two more, so a menu sees a
	/// single flick rather than a held stick; three frames pass in all.
	/// </summary>
	static void Axis(string name, float value)
	{
		Input.SetAxis(name, value);
		PlayerLoop.RunFrame();
		Input.SetAxis(name, 0);
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// LoadScene only records the index and the switch happens when a frame ends, so the first
	/// frame builds the registered scene and the second gives its new objects a frame of their own.
	/// </summary>
	static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		PlayerLoop.RunFrames(2);
	}

	// ---- L1 title and mode select ----

	static TitleScreen Title()
	{
		// Set by the builder when Load(1) below switches to scene 1, so it is not null by the time
		// it is returned.
		TitleScreen menu = null;
		SceneManager.RegisterScene(1, () =>
		{
			menu = new GameObject("Title", typeof(Image), typeof(AudioSource)).AddComponent<TitleScreen>();
			menu.title = Img("TitleText");
			menu.start = Img("PressStart");
			menu.startGO = menu.start.gameObject;
			menu.single = Img("Single");
			menu.split = Img("Split");
			menu.mult = Img("Multi");
			// Each sprite carries a name, so the assertions can tell from sprite.name whether a
			// button shows its highlighted or dimmed image.
			menu.singleHLT = new Sprite("singleHLT");
			menu.singleDES = new Sprite("singleDES");
			menu.splitHLT = new Sprite("splitHLT");
			menu.splitDES = new Sprite("splitDES");
			menu.multDES = new Sprite("multDES");
			menu.loading = Overlay(false);
		});
		Load(1);
		return menu;
	}

	[Fact]
	public void TitleStartShowsTheModesAndConfirmLoadsTheHighlightedOne()
	{
		// Registered before the title loads; its builder makes a second overlay, this one active,
		// for the check after the switch to scene 3.
		SceneManager.RegisterScene(3, () => Overlay(true));
		TitleScreen menu = Title();
		// Ten frames in (0.2 s), the press-start prompt shows and the Single button is still fully
		// transparent.
		PlayerLoop.RunFrames(10);
		Assert.True(menu.startGO.activeSelf);
		Assert.Equal(0f, menu.single.color.a);

		Press("Start", 1);
		// 50 frames, one second at 0.02 s, give the mode buttons time to reach full alpha.
		PlayerLoop.RunFrames(50);
		Assert.False(menu.startGO.activeSelf);
		Assert.True(menu.single.color.a >= 1f);
		Assert.Equal("singleHLT", menu.single.sprite.name);

		// Stick down moves the highlight from Single to Split and dims Single.
		Axis("P1_Vertical", -1);
		Assert.Equal("splitHLT", menu.split.sprite.name);
		Assert.Equal("singleDES", menu.single.sprite.name);

		Press("P1_Action", 1);
		// Scene 3 is already active when Press returns, so the confirm's load took effect within
		// the frames that Press runs.
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		PlayerLoop.RunFrames(2);
		// Only one Loading exists after the switch, and it is the title's own overlay, so the
		// overlay that scene 3 built is not among the live objects.
		Loading[] overlays = Object.FindObjectsOfType<Loading>();
		Assert.Single(overlays);
		Assert.Same(menu.loading, overlays[0].gameObject);
		Assert.Equal(0f, overlays[0].bg.color.a);
	}

	[Fact]
	public void TitleHighlightWrapsBetweenSingleAndSplitAndPressStartLoadsTwo()
	{
		TitleScreen menu = Title();
		Press("Start", 1);
		// With only two choices, either direction leads to the other: up from Single lands on
		// Split, and down from Split returns to Single.
		Axis("P1_Vertical", 1);
		Assert.Equal("splitHLT", menu.split.sprite.name);
		Axis("P1_Vertical", -1);
		Assert.Equal("singleHLT", menu.single.sprite.name);

		GameObject load = null;
		PlayerLoop.Build(() =>
		{
			PressStart press = new GameObject("PressStart", typeof(InControl.InControlManager)).AddComponent<PressStart>();
			press.load = load = Off("Load");
		});
		// Attaching makes this pad InputManager.ActiveDevice at once, since the last attached is
		// active until another is used, so any reader of the active pad sees its Command.
		InControl.InputDevice pad = new InControl.InputDevice("pad");
		InControl.InputManager.AttachDevice(pad);
		pad.SetControl(InControl.InputControlType.Command, 1);
		PlayerLoop.RunFrame();
		// One frame after the Command press, the Load object is shown and scene 2 is active.
		Assert.True(load.activeSelf);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	// ---- L2 single-player character pick ----

	static SinglePlayer Pick(out Choose spawner, out Selector[] slots)
	{
		SinglePlayer pick = null;
		Choose choose = null;
		Selector[] s = new Selector[3];
		SceneManager.RegisterScene(2, () =>
		{
			pick = new GameObject("Select", typeof(AudioSource)).AddComponent<SinglePlayer>();
			pick.bg = Img("Bg");
			pick.title = Img("SelectTitle");
			pick.pressStart = Img("Ready");
			pick.chosenChar = Img("Portrait");
			pick.grid = new GameObject("Grid");
			pick.SceneCam = new GameObject("SceneCam");
			pick.CharacterCam = new GameObject("CharacterCam");
			pick.characters = new Sprite[] { new Sprite("Sheriff"), new Sprite("Farmer"), new Sprite("Camp") };
			pick.loading = Off("Load");
			for (int i = 0; i < 3; i++)
			{
				// Each slot's thisOne is its index, which lines up with pick.characters and
				// choose.character. The slots sit under the grid, so hiding the grid hides them
				// all.
				s[i] = new GameObject("Slot" + i).AddComponent<Selector>();
				s[i].thisOne = i;
				s[i].selector = Img("Cursor" + i);
				s[i].selected = Img("Mark" + i);
				s[i].transform.SetParent(pick.grid.transform);
			}
			GameObject cam = new GameObject("Camera");
			SmoothFollow2D follow = cam.AddComponent<SmoothFollow2D>();
			follow.startfollow = true;
			follow.cam = true;
			choose = new GameObject("Spawn").AddComponent<Choose>();
			// The spawn point at (4, 0, 2) is where the camera's final position below is measured
			// from.
			choose.transform.position = new Vector3(4, 0, 2);
			choose.characterModel = new GameObject("Player").transform;
			choose.character = new GameObject[] { Prefab("SheriffModel"), Prefab("FarmerModel"), Prefab("CampModel") };
			choose.cam = follow;
		});
		// The outs are copied only after Load(2) has run the builder; before that, choose and the
		// slots are still unset.
		Load(2);
		spawner = choose;
		slots = s;
		return pick;
	}

	[Fact]
	public void PickCyclesWithTheStickPicksWithActionAndStartBegins()
	{
		Choose choose;
		Selector[] slots;
		SinglePlayer pick = Pick(out choose, out slots);
		// The pick opens on slot 0, Sheriff.
		Assert.Equal("Sheriff", pick.chosenChar.sprite.name);
		Assert.True(slots[0].selector.enabled);

		Axis("P1_Horizontal", 1);
		Assert.Equal("Farmer", pick.chosenChar.sprite.name);
		Assert.True(slots[1].selector.enabled);
		Assert.False(slots[0].selector.enabled);

		// Action stores the highlighted index 1 in Choose.choice and swaps the slot's cursor for
		// its mark, but the game does not start until Start.
		Press("P1_Action", 1);
		Assert.Equal(1, Choose.choice);
		Assert.True(slots[1].selected.enabled);
		Assert.False(slots[1].selector.enabled);
		Assert.False(TheHerd.started);

		Press("Start", 1);
		Assert.True(TheHerd.started);
		Assert.False(pick.grid.activeSelf);
		Assert.True(pick.CharacterCam.activeSelf);
		// Start puts exactly one clone of the picked model under characterModel and points the
		// follow camera at it.
		Assert.Equal(1, choose.characterModel.childCount);
		Transform model = choose.characterModel.GetChild(0);
		Assert.Equal("FarmerModel(Clone)", model.name);
		Assert.Same(model, choose.cam.target);
		PlayerLoop.RunFrames(200);
		// 200 frames are four seconds; (4, 10, -8) is the spawn point (4, 0, 2) raised by 10 and
		// moved 10 back along z.
		Assert.True(Vector3.Distance(choose.cam.transform.position, new Vector3(4, 10, -8)) < 0.1f);
		Assert.True(pick.bg.color.a <= 0f);
	}

	[Fact]
	public void PickCancelUndoesThePickThenGoesBackToTheTitle()
	{
		Choose choose;
		Selector[] slots;
		SinglePlayer pick = Pick(out choose, out slots);
		// Left from Sheriff wraps to the last slot, Camp.
		Axis("P1_Horizontal", -1);
		Assert.Equal("Camp", pick.chosenChar.sprite.name);
		// With no Action pick made, Start still records the highlighted 2 in Choose.choice, yet
		// the game does not start.
		Press("Start", 1);
		Assert.Equal(2, Choose.choice);
		Assert.False(TheHerd.started);

		// The first Cancel undoes the pick (choice back to 0, cursor back on slot 2) and stays in
		// scene 2; only the second Cancel leaves.
		Press("Cancel", 1);
		Assert.Equal(0, Choose.choice);
		Assert.True(slots[2].selector.enabled);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Press("Cancel", 1);
		// Scene 1 has no builder in this test, so the stub's load builds nothing and only the
		// build index is checked.
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	// ---- L3 practice ----

	static PracticeEnd PracticeScene(out Practice practice, out GameObject[] cast)
	{
		PracticeEnd end = null;
		Practice p = null;
		GameObject[] c = new GameObject[3];
		PlayerLoop.Build(() =>
		{
			new GameObject("TheHerd").AddComponent<TheHerd>();
			p = new GameObject("Practice").AddComponent<Practice>();
			p.game = new GameObject("Game");
			p.construct = new GameObject("Construct");
			end = Trigger("PracticeEnd", Vector3.zero).AddComponent<PracticeEnd>();
			end.transform.SetParent(p.construct.transform);
			string[] names = { "Sheriff", "Farmer", "Camp" };
			// The three Player bodies stand at x 10, 13 and 16 (10 + 3 × i), outside the end
			// trigger at the origin.
			for (int i = 0; i < 3; i++) c[i] = Body(names[i], "Player", new Vector3(10 + 3 * i, 0, 0));
		});
		// Two frames let the scene's scripts start before the test moves anyone.
		PlayerLoop.RunFrames(2);
		practice = p;
		cast = c;
		return end;
	}

	[Fact]
	public void PracticeEndsWhenTheThreeCharactersStandInTheTrigger()
	{
		Practice practice;
		GameObject[] cast;
		PracticeScene(out practice, out cast);
		Assert.True(TheHerd.practice);
		// When practice starts, the game root is off and the construct is on; finishing practice
		// swaps the two.
		Assert.False(practice.game.activeSelf);
		Assert.True(practice.construct.activeSelf);

		cast[0].transform.position = Vector3.zero;
		cast[1].transform.position = Vector3.zero;
		// Two of the three inside the trigger are not enough to end practice.
		PlayerLoop.RunFrames(5);
		Assert.True(TheHerd.practice);

		cast[2].transform.position = Vector3.zero;
		PlayerLoop.RunFrames(5);
		Assert.False(TheHerd.practice);
		Assert.True(TheHerd.started);
		Assert.True(practice.game.activeSelf);
		Assert.False(practice.construct.activeSelf);
	}

	[Fact]
	public void PracticeGoesOnWhenACharacterLeavesTheTriggerBeforeTheOthersCome()
	{
		Practice practice;
		GameObject[] cast;
		PracticeScene(out practice, out cast);
		cast[0].transform.position = Vector3.zero;
		PlayerLoop.RunFrames(5);
		// The first character leaves before the other two arrive, so all three are never inside
		// together and practice goes on.
		cast[0].transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunFrames(5);
		cast[1].transform.position = Vector3.zero;
		cast[2].transform.position = Vector3.zero;
		PlayerLoop.RunFrames(5);
		Assert.True(TheHerd.practice);
		Assert.False(TheHerd.started);
		Assert.True(practice.construct.activeSelf);
	}

	// ---- L4 arena escape and end screen ----

	static EndGame Arena(out GameObject player, out GameObject pause)
	{
		EndGame end = null;
		GameObject p = null, paused = null;
		PlayerLoop.Build(() =>
		{
			Pause pauser = new GameObject("Pause").AddComponent<Pause>();
			pauser.pause = paused = Off("PausePanel");
			pauser.loading = Off("Load");
			Titles titles = new GameObject("Curtain", typeof(Image)).AddComponent<Titles>();
			titles.start = Img("PressStartImage");
			itemTracker tracker = Trigger("EndGame", new Vector3(20, 0, 0)).AddComponent<itemTracker>();
			tracker.keyIcon = new GameObject("KeyIcon");
			tracker.gasIcon = new GameObject("GasIcon");
			tracker.wrenchIcon = new GameObject("WrenchIcon");
			tracker.carIcon = new GameObject("CarIcon");
			Trigger("Key", new Vector3(5, 0, 0)).AddComponent<itemFound>().key = true;
			Trigger("Gas", new Vector3(10, 0, 0)).AddComponent<itemFound>().gas = true;
			Trigger("Wrench", new Vector3(15, 0, 0)).AddComponent<itemFound>().wrench = true;
			GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
			manager.scenePlayers = 1;
			manager.menu = Off("Menu");
			end = manager.menu.AddComponent<EndGame>();
			manager.menu.AddComponent<AudioSource>();
			end.winner = Txt("Winner");
			end.restart = Txt("Restart");
			end.quit = Txt("Quit");
			end.loading = Off("Load");
			end.single = true;
			// Player1 starts at x -5, left of every item; the key, gas and wrench triggers are at
			// x 5, 10 and 15, and the car's tracker is at x 20.
			p = Body("Player1", "Player", new Vector3(-5, 0, 0));
		});
		// The round comes after the practice (L3), which leaves it off.
		TheHerd.practice = false;
		PlayerLoop.RunFrames(2);
		player = p;
		pause = paused;
		return end;
	}

	static void Walk(GameObject player, float x)
	{
		player.transform.position = new Vector3(x, 0, 0);
		// Three frames after each move give the trigger scripts time to react.
		PlayerLoop.RunFrames(3);
	}

	[Fact]
	public void EscapeWithKeyGasAndWrenchAtTheCarEndsTheRoundAndRestartReloads()
	{
		GameObject player, pause;
		EndGame end = Arena(out player, out pause);
		Press("Start", 1);
		Assert.True(TheHerd.started);
		// Reaching the car with no items does not end the round.
		Walk(player, 20);
		Assert.False(end.gameObject.activeSelf);

		Walk(player, 5);
		Walk(player, 10);
		// In Unity, GameObject.Find skips inactive objects, so null here means the car icon is not
		// showing yet after the key and the gas.
		Assert.Null(GameObject.Find("CarIcon"));
		Walk(player, 15);
		Assert.Null(GameObject.Find("Key"));
		Assert.Null(GameObject.Find("KeyIcon"));
		// After the wrench, the picked-up Key is gone, its icon is hidden, and the car icon shows.
		Assert.True(GameObject.Find("CarIcon").activeSelf);
		Walk(player, 20);
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal("SURVIVOR WIN", end.winner.text);
		// Font size 30 marks the highlighted entry; the next test shows 20 on the one that is not
		// highlighted.
		Assert.Equal(30, end.restart.fontSize);

		// Action on Restart shows the loading overlay, clears TheHerd.started and loads scene 2.
		Press("P1_Action", 1);
		Assert.True(end.loading.activeSelf);
		Assert.False(TheHerd.started);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void EndScreenSaysTheHerdWinsWhenAllAreDeadAndQuitGoesToSceneZero()
	{
		GameObject player, pause;
		EndGame end = Arena(out player, out pause);
		Press("Start", 1);
		// Arena set scenePlayers to 1, so one dead player means every player in the scene is dead.
		GameManager.deadPlayers = 1;
		PlayerLoop.RunFrames(2);
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal("THE HERD WINS", end.winner.text);

		// Stick down moves the highlight to Quit, so the font sizes swap: 30 for Quit and 20 for
		// Restart.
		Axis("P1_Vertical", -1);
		Assert.Equal(30, end.quit.fontSize);
		Assert.Equal(20, end.restart.fontSize);
		Press("P1_Action", 1);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		// Scene 0 has no builder here, and the load removes the old scene's objects, so the end
		// menu is gone.
		Assert.Null(GameObject.Find("Menu"));
	}

	[Fact]
	public void StartPausesAndResumesTheRoundAndCancelWhilePausedQuits()
	{
		GameObject player, pause;
		Arena(out player, out pause);
		// The first Start begins the round; the second opens the pause panel.
		Press("Start", 1);
		Press("Start", 1);
		Assert.True(pause.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		float at = Time.time;
		// At timeScale 0, each stub frame adds 0.02 × 0 to Time.time, so ten paused frames leave
		// it unchanged.
		PlayerLoop.RunFrames(10);
		Assert.Equal(at, Time.time);

		Press("Start", 1);
		Assert.False(pause.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// Paused again, Cancel quits: it restores timeScale to 1, clears started, and the scene
		// switch removes the pause panel.
		Press("Start", 1);
		Press("Cancel", 1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(TheHerd.started);
		Assert.Null(GameObject.Find("PausePanel"));
	}

	[Fact]
	public void RestartPromptWaitsASecondThenStartReloadsTheArena()
	{
		RestartLevel restart = null;
		PlayerLoop.Build(() =>
		{
			restart = new GameObject("Restart").AddComponent<RestartLevel>();
			restart.pressstart = Off("PressStart");
		});
		// Ten frames, 0.2 s, with the prompt still hidden.
		PlayerLoop.RunFrames(10);
		// Start before the prompt shows does nothing: the prompt stays off and the scene stays 0.
		Press("Start", 1);
		Assert.False(restart.pressstart.activeSelf);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		// 50 more frames, one second, and the prompt shows.
		PlayerLoop.RunFrames(50);
		Assert.True(restart.pressstart.activeSelf);
		Press("Start", 1);
		// The second Start goes through Loading, which records 2 as its target and loads the
		// arena's scene.
		Assert.Equal(2, Loading.targetScene);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	// ---- L5 online lobby ----

	static OnlineTitleScreen OnlineTitle()
	{
		OnlineTitleScreen menu = null;
		SceneManager.RegisterScene(4, () =>
		{
			menu = new GameObject("OnlineTitle", typeof(AudioSource)).AddComponent<OnlineTitleScreen>();
			menu.title = Img("OnlineTitleText");
			menu.startG = Img("Host");
			menu.join = Img("Join");
			menu.startGHLT = new Sprite("hostHLT");
			menu.startGDES = new Sprite("hostDES");
			menu.joinHLT = new Sprite("joinHLT");
			menu.joinDes = new Sprite("joinDES");
			menu.loading = Off("Load");
		});
		Load(4);
		return menu;
	}

	class Lobby
	{
		/// <summary>
		/// References into the lobby scene, filled by LobbyScene's builder when scene 5 loads and
		/// read by the lobby tests.
		/// </summary>
		public OnlinePlayer pick;
		public Waiting waiting;
		public OnlineSelector[] slots = new OnlineSelector[4];
		public GameObject player, hostPlayer, full;
		public Camera playerCam, hostCam;
	}

	static Lobby LobbyScene()
	{
		Lobby l = new Lobby();
		// Only registered here; the lobby is built when the online title's choice loads scene 5.
		SceneManager.RegisterScene(5, () =>
		{
			GameObject lobby = new GameObject("Lobby");
			Overlay(true);
			new GameObject("IP").AddComponent<IPGui>();
			GameObject online = new GameObject("Online", typeof(TheHerdOnline));
			l.waiting = online.AddComponent<Waiting>();
			l.waiting.wait = new GameObject("Wait");
			l.waiting.cont = Off("Continue");
			l.waiting.waiting = Img("WaitingImage");
			l.pick = online.AddComponent<OnlinePlayer>();
			l.pick.bg = Img("Bg");
			l.pick.title = Img("LobbyTitle");
			l.pick.pressStart = Img("Ready");
			l.pick.chosenChar = Img("Portrait");
			l.pick.grid = new GameObject("Grid");
			l.pick.characters = new Sprite[] { new Sprite("Sheriff"), new Sprite("Farmer"), new Sprite("Camp"), new Sprite("Kid") };
			for (int i = 0; i < 4; i++)
			{
				l.slots[i] = new GameObject("Slot" + i).AddComponent<OnlineSelector>();
				l.slots[i].thisOne = i;
				l.slots[i].selector = Img("Cursor" + i);
				l.slots[i].selected = Img("Mark" + i);
				l.slots[i].transform.SetParent(l.pick.grid.transform);
			}
			// A single mark prefab is shared by both lobby players.
			GameObject mark = Prefab("LobbyMark");
			l.player = LobbyPlayer("Player", false, mark, out l.playerCam);
			l.hostPlayer = LobbyPlayer("HostPlayer", true, mark, out l.hostCam);
			l.pick.player = l.player;
			l.full = View().full;
		});
		return l;
	}

	// The watcher's view switch: the full view (off) and the four cameras, the border and the zombies.
	static WatcherSwitch View()
	{
		WatcherSwitch view = new GameObject("View").AddComponent<WatcherSwitch>();
		view.full = Off("FullView");
		view.cam1 = new GameObject("Cam1");
		view.cam2 = new GameObject("Cam2");
		view.cam3 = new GameObject("Cam3");
		view.cam4 = new GameObject("Cam4");
		view.border = new GameObject("Border");
		view.zombies = new GameObject("Zombies");
		return view;
	}

	static GameObject LobbyPlayer(string name, bool host, GameObject mark, out Camera cam)
	{
		GameObject go = new GameObject(name, typeof(SetPlayer), typeof(Camera));
		ChosenOnline chosen = go.AddComponent<ChosenOnline>();
		chosen.online = true;
		chosen.mark = mark;
		cam = go.GetComponent<Camera>();
		PlayerSetup setup = go.AddComponent<PlayerSetup>();
		setup.host = host;
		// Sets the non-public disableComponents field of PlayerSetup by reflection to hold just
		// this player's Camera; the tests then read that camera's enabled flag to see whose parts
		// were kept.
		typeof(PlayerSetup).GetField("disableComponents", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(setup, new Behaviour[] { cam });
		return go;
	}

	[Fact]
	public void JoinEditsTheAddressThenTheLobbyPicksACharacterAndStarts()
	{
		Lobby lobby = LobbyScene();
		OnlineTitleScreen menu = OnlineTitle();
		Assert.Equal("hostHLT", menu.startG.sprite.name);
		Axis("P1_Vertical", -1);
		Assert.Equal("joinHLT", menu.join.sprite.name);
		Press("P1_Action", 1);
		// Picking Join leaves Waiting.host false and moves on to the lobby, scene 5.
		Assert.False(Waiting.host);
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
		PlayerLoop.RunFrame();

		Input.SetInputString(new string('\b', IPGui.ipAddress.Length) + "127.0.0.1");
		PlayerLoop.RunFrame();
		Assert.Equal("127.0.0.1", IPGui.ipAddress);

		// Lobby was created with no children, so both of these were put under it by the scene's
		// scripts.
		Assert.Equal(2, GameObject.Find("Lobby").transform.childCount);
		// As the joining side, the plain player's camera stays on and the host player's camera is
		// off.
		Assert.True(lobby.playerCam.enabled);
		Assert.False(lobby.hostCam.enabled);
		Assert.True(lobby.waiting.cont.activeSelf);
		Assert.False(lobby.full.activeSelf);

		// Left from Sheriff wraps to the fourth character, Kid, at slot 3.
		Axis("P1_Horizontal", -1);
		Assert.Equal("Kid", lobby.pick.chosenChar.sprite.name);
		Assert.True(lobby.slots[3].selector.enabled);
		// The continue prompt is up (no count of players holds it), so the pick also starts the game.
		Press("P1_Action", 1);
		// The pick is stored on the player's ChosenOnline as index 3.
		Assert.Equal(3, lobby.player.GetComponent<ChosenOnline>().choice);
		Assert.True(OnlinePlayer.selected);
		Assert.True(TheHerd.started);
		Assert.True(lobby.pick.GetComponent<TheHerdOnline>().started);
		Assert.False(lobby.waiting.wait.activeSelf);
		Assert.False(lobby.pick.grid.activeSelf);
	}

	[Fact]
	public void HostKeepsTheHostPlayersPartsAndCancelLeavesTheLobbyAndTheTitle()
	{
		Lobby lobby = LobbyScene();
		OnlineTitle();
		// Cancel on the online title goes back to scene 1.
		Press("Cancel", 1);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		// Reloading scene 4 reruns its builder, so a new menu handles the Start below.
		Load(4);
		Press("Start", 1);
		Assert.True(Waiting.host);
		PlayerLoop.RunFrame();
		Assert.True(lobby.hostCam.enabled);
		Assert.False(lobby.playerCam.enabled);
		// SendMessage calls a method named Choose on this player's components with the argument 2.
		lobby.player.SendMessage("Choose", 2);
		Assert.Equal(2, lobby.player.GetComponent<ChosenOnline>().choice);

		// The lobby was reached through Loading with 5 as its target; Cancel sets the target to 0
		// and loads scene 0.
		Assert.Equal(5, Loading.targetScene);
		Press("Cancel", 1);
		Assert.Equal(0, Loading.targetScene);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	// ---- L6 watcher mode ----

	[Fact]
	public void WatcherSeesTheFullViewAndCountsTheUnitsOfDeadSpecialZombies()
	{
		// Nothing in the code raises the watcher flag: the lobby's watcher would arrive with it set.
		Waiting.watcher = true;
		WatcherSwitch view = null;
		TextMesh count = null;
		ButtonCooldowns zombieBar = null, screechBar = null;
		GameObject abom = null, hand = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("WatcherSystem").AddComponent<WatcherSystem>();
			view = View();
			count = new GameObject("Units", typeof(TextMesh), typeof(MeshRenderer), typeof(UnitCount)).GetComponent<TextMesh>();
			zombieBar = new GameObject("ZombieBar").AddComponent<ButtonCooldowns>();
			zombieBar.zombie = true;
			screechBar = new GameObject("ScreechBar").AddComponent<ButtonCooldowns>();
			screechBar.screech = true;
			abom = Body("Abomination", "Zombie", new Vector3(0, 0, 0));
			// The abomination is not kinematic, so the Hand trigger moved onto it can register a
			// contact without a Rigidbody of its own.
			abom.GetComponent<Rigidbody>().isKinematic = false;
			abom.AddComponent<Abomination>().health = 3;
			hand = Trigger("Hand", new Vector3(10, 0, 0));
			hand.tag = "Hand";
		});
		PlayerLoop.RunFrames(2);
		Assert.True(view.full.activeSelf);
		Assert.False(view.cam1.activeSelf || view.cam4.activeSelf || view.border.activeSelf || view.zombies.activeSelf);
		// No units at the start, and the count's renderer is on for the watcher.
		Assert.Equal("0", count.text);
		Assert.True(count.GetComponent<Renderer>().enabled);
		Assert.Equal(0f, zombieBar.transform.localScale.y);

		hand.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(2);
		// Two frames after the hand reaches it, the abomination is destroyed and the unit count
		// shows 1.
		Assert.True(abom == null);
		Assert.Equal("1", count.text);

		// A zombie placed: its bar fills and empties over the zombie's cool time; the others stay empty.
		WatcherSystem.zomPlaced = true;
		// Time.fixedDeltaTime equals the 0.02 s frame step in this stub, so this runs half the
		// zombie cool time in frames, plus one frame for the flag to be taken.
		PlayerLoop.RunFrames(1 + (int)(WatcherSystem.zombCoolTime / 2 / Time.fixedDeltaTime));
		// Half-way through the cool time, the zombie bar's height is about half.
		Assert.InRange(zombieBar.transform.localScale.y, 0.4f, 0.6f);
		Assert.Equal(0f, screechBar.transform.localScale.y);
	}

	[Fact]
	public void ShotAbominationReturnsOneUnitOnTheFirstHitAndOneWhenItDies()
	{
		GameObject abom = null, bullet = null;
		PlayerLoop.Build(() =>
		{
			abom = Body("Abomination", "Zombie", Vector3.zero);
			abom.AddComponent<Abomination>().health = 2;
			bullet = Body("Bullet", "Bullet", new Vector3(10, 0, 0));
		});
		PlayerLoop.RunFrames(2);
		// The bullet's first entry into the abomination returns one unit.
		bullet.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, WatcherSystem.zunits);
		// The bullet is moved away and back so that the second hit is a fresh entry into the
		// abomination's collider.
		bullet.transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunFrames(2);
		bullet.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(2);
		Assert.True(abom == null);
		// The death returns a second unit, for two in all.
		Assert.Equal(2, WatcherSystem.zunits);
	}

	// ---- L7 hand and chosen-one modes ----

	static GameObject Hud()
	{
		// Only names and nesting: Cameras/HUD CAM/HUD holds, for each of players 1 to 4, a
		// PlayerNSettings object and a PlayerNHud with Stats and Join under it. None of them gets
		// a component.
		GameObject cams = new GameObject("Cameras");
		GameObject hudCam = new GameObject("HUD CAM");
		hudCam.transform.SetParent(cams.transform);
		GameObject hud = new GameObject("HUD");
		hud.transform.SetParent(hudCam.transform);
		for (int i = 1; i <= 4; i++)
		{
			new GameObject("Player" + i + "Settings").transform.SetParent(hud.transform);
			GameObject ph = new GameObject("Player" + i + "Hud");
			ph.transform.SetParent(hud.transform);
			new GameObject("Stats").transform.SetParent(ph.transform);
			new GameObject("Join").transform.SetParent(ph.transform);
		}
		return hud;
	}

	[Fact]
	public void HandCameraFollowsTheNextHandAndPassesOverADeadPlayer()
	{
		HandSmoothFollow2D follow = null;
		GameObject[] players = new GameObject[4];
		SceneManager.RegisterScene(2, () =>
		{
			Hud();
			PlayerManager manager = new GameObject("PlayerManager").AddComponent<PlayerManager>();
			manager.hand = Off("Hand");
			GameObject parent = new GameObject("Players");
			for (int i = 0; i < 4; i++)
			{
				players[i] = new GameObject("Player" + (i + 1));
				players[i].transform.SetParent(parent.transform);
				// The four players stand at x 0, 3, 6 and 9 (3 × i).
				players[i].transform.position = new Vector3(3 * i, 0, 0);
			}
			OldMapManager maps = new GameObject("MapManager").AddComponent<OldMapManager>();
			maps.transition = new GameObject("Transition").AddComponent<Transition>();
			maps.zoom = new GameObject("Zoom").AddComponent<ObjectiveZoom>();
			maps.safeZone = new GameObject("SafeZone");
			follow = new GameObject("HandCam").AddComponent<HandSmoothFollow2D>();
		});
		// The four have joined, which marks them alive.
		MapChooser.player1Dead = MapChooser.player2Dead = MapChooser.player3Dead = MapChooser.player4Dead = false;
		Load(2);
		// 150 frames, three seconds, for the hand camera to settle.
		PlayerLoop.RunFrames(150);
		// Player 4 stands at x 9, and the camera settles 10 above it and 10 back: (9, 10, -10).
		Assert.True(Vector3.Distance(follow.transform.position, new Vector3(9, 10, -10)) < 0.1f);

		// Player 4 dies in the safe zone, where its object is removed (Death, PlayerManager.RemovePlayer).
		MapChooser.player4Dead = true;
		// With player 4 dead and gone, both hand counters move to 1, and the camera settles over
		// player 1 at x 0 with the same offset, (0, 10, -10).
		Object.Destroy(players[3]);
		PlayerLoop.RunFrames(150);
		Assert.Equal(1, PlayerManager.nextHand);
		Assert.Equal(1, HandSmoothFollow2D.nextHand);
		Assert.True(Vector3.Distance(follow.transform.position, new Vector3(0, 10, -10)) < 0.1f);
	}

	[Fact]
	public void TripToTheTownResetsTheWatcherAndTheReturnPassesTheHand()
	{
		OldMapManager maps = null;
		GameObject town = null, objective = null;
		HandSmoothFollow2D follow = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("WatcherSystem").AddComponent<WatcherSystem>();
			maps = new GameObject("MapManager").AddComponent<OldMapManager>();
			GameObject curtain = new GameObject("Transition");
			curtain.transform.localPosition = new Vector3(-3, 0, 0);
			maps.transition = curtain.AddComponent<Transition>();
			maps.zoom = new GameObject("Zoom").AddComponent<ObjectiveZoom>();
			maps.safeZone = new GameObject("SafeZone");
			maps.townOne = town = Off("Town");
			objective = Prefab("Objective");
			// Only slot 1 holds an objective prefab, matching target map 1 used below.
			maps.obj = new GameObject[] { null, objective, null };
			// Player2 is the only player object, under Players, so setting both hand counters to 2
			// points the hand camera at it.
			GameObject p2 = new GameObject("Player2");
			p2.transform.SetParent(new GameObject("Players").transform);
			follow = new GameObject("HandCam").AddComponent<HandSmoothFollow2D>();
		});
		MapChooser.player1Dead = MapChooser.player2Dead = false;
		PlayerManager.nextHand = 2;
		HandSmoothFollow2D.nextHand = 2;
		// zunits starts at 7 so that the trip's reset to 0 can be seen.
		WatcherSystem.zunits = 7;
		PlayerLoop.RunFrames(5);
		Assert.Equal("Player2", follow.target.name);

		OldMapManager.targetMap = 1;
		// RunUntil steps up to 200 frames and reports whether the transition reached map 1.
		Assert.True(RunUntil(() => OldMapManager.currentMap == 1, 200));
		PlayerLoop.RunFrame();
		Assert.True(town.activeSelf);
		Assert.False(maps.safeZone.activeSelf);
		Assert.Equal(1, Objective.task);
		Assert.Equal("Objective(Clone)", GameObject.Find("Objective(Clone)").name);
		// The trip to the town cleared the watcher's units and set HandSmoothFollow2D.setTarget.
		Assert.Equal(0, WatcherSystem.zunits);
		Assert.True(HandSmoothFollow2D.setTarget);

		// On a map the hand's camera ends once its player is gone.
		Object.Destroy(GameObject.Find("/Players/Player2"));
		PlayerLoop.RunFrames(2);
		Assert.True(follow == null);

		OldMapManager.targetMap = 0;
		Assert.True(RunUntil(() => OldMapManager.currentMap == 0, 200));
		Assert.True(maps.safeZone.activeSelf);
		Assert.False(town.activeSelf);
		// The return passes the hand from 2 to 3 and clears the objective task.
		Assert.Equal(3, PlayerManager.nextHand);
		Assert.Equal(0, Objective.task);
		PlayerLoop.RunFrame();
		// setTarget is cleared only one frame after the return.
		Assert.False(HandSmoothFollow2D.setTarget);
	}

	[Fact]
	public void ChosenOneTakesItsModelAndDropsItWhenTheRisenZombiesBite()
	{
		ChosenDeath death = null;
		GameObject model = null, hud = null;
		PlayerLoop.Build(() =>
		{
			GameObject camera = new GameObject("Camera1");
			hud = new GameObject("Cam1HUD");
			hud.transform.SetParent(camera.transform);
			new GameObject("Curtain", typeof(Image)).AddComponent<Titles>().start = Img("PressStartImage");
			GameObject chosen = Body("Chosen", "Player", new Vector3(0, 1, 0));
			chosen.GetComponent<Rigidbody>().isKinematic = false;
			model = new GameObject("Model");
			model.transform.SetParent(chosen.transform);
			ChosenOne one = chosen.AddComponent<ChosenOne>();
			one.characterModel = model.transform;
			one.character = new GameObject[] { Prefab("Tank"), Prefab("Speedy"), Prefab("Slippery") };
			one.characterHUD = new RectTransform[3];
			for (int i = 0; i < 3; i++)
			{
				one.characterHUD[i] = (RectTransform)new GameObject("Hud" + i, typeof(RectTransform)).transform;
				// Each HUD starts under its own inactive Prefabs object; after Start, exactly one
				// is found under Cam1HUD.
				one.characterHUD[i].SetParent(Off("Prefabs").transform);
			}
			death = chosen.AddComponent<ChosenDeath>();
			death.character = model;
			death.deadModel = new GameObject[] { Prefab("DeadTank"), Prefab("DeadSpeedy"), Prefab("DeadSlippery") };
			Zombie(new Vector3(5, -1, 0));
			Zombie(new Vector3(-5, -1, 0));
		});
		PlayerLoop.RunFrames(2);
		// No model is attached until Start is pressed; then the Tank, at index 0, is put under the
		// model.
		Assert.Equal(0, model.transform.childCount);
		Press("Start", 1);
		PlayerLoop.RunFrame();
		Assert.Equal("Tank(Clone)", model.transform.GetChild(0).name);
		Assert.Equal(1, hud.transform.childCount);

		// Up to 500 frames for the risen zombies to bite; the bite hides the model and the HUD,
		// turns off the collider and makes the body kinematic.
		Assert.True(RunUntil(() => !model.activeSelf, 500));
		Assert.False(hud.activeSelf);
		Assert.False(death.GetComponent<BoxCollider>().enabled);
		Assert.True(death.GetComponent<Rigidbody>().isKinematic);
		PlayerLoop.RunFrames(5);
		// Two zombies can bite, yet exactly one DeadTank clone exists five frames later.
		Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "DeadTank(Clone)"));
	}

	// A test zombie rising from the ground, with its sight and its bite.
	static void Zombie(Vector3 at)
	{
		GameObject z = Body("TestZombie", "Zombie", at);
		Rigidbody rb = z.GetComponent<Rigidbody>();
		// Not kinematic, with a drag of 5, so the zombie is a moving body that slows quickly.
		rb.isKinematic = false;
		rb.drag = 5;
		TestZombie brain = z.AddComponent<TestZombie>();
		brain.zombieSpeed = 20;
		brain.wanderTime = 3;
		TestzomRise rise = z.AddComponent<TestzomRise>();
		rise.yPos = 1;
		rise.riseSpeed = 0.05f;
		rise.coolDown = 0.5f;
		rise.particles = new GameObject("Dirt");
		GameObject sight = new GameObject("Sight", typeof(SphereCollider), typeof(TestseePlayer));
		sight.GetComponent<SphereCollider>().isTrigger = true;
		// A sight radius of 8 reaches the chosen one: from (5, -1, 0) to (0, 1, 0) is about 5.4
		// units.
		sight.GetComponent<SphereCollider>().radius = 8;
		// Parented with worldPositionStays false, the sight keeps its local zero position and sits
		// at the zombie's centre; the bite below does the same.
		sight.transform.SetParent(z.transform, false);
		GameObject bite = new GameObject("Bite", typeof(BoxCollider), typeof(TestBite));
		bite.GetComponent<BoxCollider>().isTrigger = true;
		bite.transform.SetParent(z.transform, false);
	}
}
