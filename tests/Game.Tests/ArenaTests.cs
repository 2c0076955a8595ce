using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The older arena prototype (jobs L1-L7): its scenes are built here with the objects its scripts use.
public class ArenaTests : WorldTest
{
	static Image Img(string name) { return new GameObject(name, typeof(Image)).GetComponent<Image>(); }
	static Text Txt(string name) { return new GameObject(name, typeof(Text)).GetComponent<Text>(); }

	static GameObject Off(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// A prefab: kept under an inactive holder, so it never runs; its clones do.
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(Off("Prefabs").transform);
		return go;
	}

	static GameObject Body(string name, string tag, Vector3 at)
	{
		GameObject go = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody));
		go.tag = tag;
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.transform.position = at;
		return go;
	}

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

	static void Axis(string name, float value)
	{
		Input.SetAxis(name, value);
		PlayerLoop.RunFrame();
		Input.SetAxis(name, 0);
		PlayerLoop.RunFrames(2);
	}

	static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		PlayerLoop.RunFrames(2);
	}

	// ---- L1 title and mode select ----

	static TitleScreen Title()
	{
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
		SceneManager.RegisterScene(3, () => Overlay(true));
		TitleScreen menu = Title();
		PlayerLoop.RunFrames(10);
		Assert.True(menu.startGO.activeSelf);
		Assert.Equal(0f, menu.single.color.a);

		Press("Start", 1);
		PlayerLoop.RunFrames(50);
		Assert.False(menu.startGO.activeSelf);
		Assert.True(menu.single.color.a >= 1f);
		Assert.Equal("singleHLT", menu.single.sprite.name);

		Axis("P1_Vertical", -1);
		Assert.Equal("splitHLT", menu.split.sprite.name);
		Assert.Equal("singleDES", menu.single.sprite.name);

		Press("P1_Action", 1);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		PlayerLoop.RunFrames(2);
		Loading[] overlays = Object.FindObjectsOfType<Loading>();
		Assert.Single(overlays);
		Assert.Equal(0f, overlays[0].bg.color.a);
	}

	[Fact]
	public void TitleHighlightWrapsBetweenSingleAndSplitAndPressStartLoadsTwo()
	{
		TitleScreen menu = Title();
		Press("Start", 1);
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
		InControl.InputDevice pad = new InControl.InputDevice("pad");
		InControl.InputManager.AttachDevice(pad);
		pad.SetControl(InControl.InputControlType.Command, 1);
		PlayerLoop.RunFrame();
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
			choose.transform.position = new Vector3(4, 0, 2);
			choose.characterModel = new GameObject("Player").transform;
			choose.character = new GameObject[] { Prefab("SheriffModel"), Prefab("FarmerModel"), Prefab("CampModel") };
			choose.cam = follow;
		});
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
		Assert.Equal("Sheriff", pick.chosenChar.sprite.name);
		Assert.True(slots[0].selector.enabled);

		Axis("P1_Horizontal", 1);
		Assert.Equal("Farmer", pick.chosenChar.sprite.name);
		Assert.True(slots[1].selector.enabled);
		Assert.False(slots[0].selector.enabled);

		Press("P1_Action", 1);
		Assert.Equal(1, Choose.choice);
		Assert.True(slots[1].selected.enabled);
		Assert.False(slots[1].selector.enabled);
		Assert.False(TheHerd.started);

		Press("Start", 1);
		Assert.True(TheHerd.started);
		Assert.False(pick.grid.activeSelf);
		Assert.True(pick.CharacterCam.activeSelf);
		Assert.Equal(1, choose.characterModel.childCount);
		Transform model = choose.characterModel.GetChild(0);
		Assert.Equal("FarmerModel(Clone)", model.name);
		Assert.Same(model, choose.cam.target);
		PlayerLoop.RunFrames(200);
		Assert.True(Vector3.Distance(choose.cam.transform.position, new Vector3(4, 10, -8)) < 0.1f);
		Assert.True(pick.bg.color.a <= 0f);
	}

	[Fact]
	public void PickCancelUndoesThePickThenGoesBackToTheTitle()
	{
		Choose choose;
		Selector[] slots;
		SinglePlayer pick = Pick(out choose, out slots);
		Axis("P1_Horizontal", -1);
		Assert.Equal("Camp", pick.chosenChar.sprite.name);
		Press("Start", 1);
		Assert.Equal(2, Choose.choice);
		Assert.False(TheHerd.started);

		Press("Cancel", 1);
		Assert.Equal(0, Choose.choice);
		Assert.True(slots[2].selector.enabled);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Press("Cancel", 1);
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
			for (int i = 0; i < 3; i++) c[i] = Body(names[i], "Player", new Vector3(10 + 3 * i, 0, 0));
		});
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
		Assert.False(practice.game.activeSelf);
		Assert.True(practice.construct.activeSelf);

		cast[0].transform.position = Vector3.zero;
		cast[1].transform.position = Vector3.zero;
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
		PlayerLoop.RunFrames(3);
	}

	[Fact]
	public void EscapeWithKeyGasAndWrenchAtTheCarEndsTheRoundAndRestartReloads()
	{
		GameObject player, pause;
		EndGame end = Arena(out player, out pause);
		Press("Start", 1);
		Assert.True(TheHerd.started);
		Walk(player, 20);
		Assert.False(end.gameObject.activeSelf);

		Walk(player, 5);
		Walk(player, 10);
		Assert.Null(GameObject.Find("CarIcon"));
		Walk(player, 15);
		Assert.Null(GameObject.Find("Key"));
		Assert.Null(GameObject.Find("KeyIcon"));
		Assert.True(GameObject.Find("CarIcon").activeSelf);
		Walk(player, 20);
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal("SURVIVOR WIN", end.winner.text);
		Assert.Equal(30, end.restart.fontSize);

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
		GameManager.deadPlayers = 1;
		PlayerLoop.RunFrames(2);
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal("THE HERD WINS", end.winner.text);

		Axis("P1_Vertical", -1);
		Assert.Equal(30, end.quit.fontSize);
		Assert.Equal(20, end.restart.fontSize);
		Press("P1_Action", 1);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Null(GameObject.Find("Menu"));
	}

	[Fact]
	public void StartPausesAndResumesTheRoundAndCancelWhilePausedQuits()
	{
		GameObject player, pause;
		Arena(out player, out pause);
		Press("Start", 1);
		Press("Start", 1);
		Assert.True(pause.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		float at = Time.time;
		PlayerLoop.RunFrames(10);
		Assert.Equal(at, Time.time);

		Press("Start", 1);
		Assert.False(pause.activeSelf);
		Assert.Equal(1f, Time.timeScale);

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
		PlayerLoop.RunFrames(10);
		Press("Start", 1);
		Assert.False(restart.pressstart.activeSelf);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		PlayerLoop.RunFrames(50);
		Assert.True(restart.pressstart.activeSelf);
		Press("Start", 1);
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
		public OnlinePlayer pick;
		public Waiting waiting;
		public OnlineSelector[] slots = new OnlineSelector[4];
		public GameObject player, hostPlayer, full;
		public Camera playerCam, hostCam;
	}

	static Lobby LobbyScene()
	{
		Lobby l = new Lobby();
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
			GameObject mark = Prefab("LobbyMark");
			l.player = LobbyPlayer("Player", false, mark, out l.playerCam);
			l.hostPlayer = LobbyPlayer("HostPlayer", true, mark, out l.hostCam);
			l.pick.player = l.player;
			WatcherSwitch view = new GameObject("View").AddComponent<WatcherSwitch>();
			view.full = l.full = Off("FullView");
			view.cam1 = new GameObject("Cam1");
			view.cam2 = new GameObject("Cam2");
			view.cam3 = new GameObject("Cam3");
			view.cam4 = new GameObject("Cam4");
			view.border = new GameObject("Border");
			view.zombies = new GameObject("Zombies");
		});
		return l;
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
		Assert.False(Waiting.host);
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
		PlayerLoop.RunFrame();

		Input.SetInputString(new string('\b', IPGui.ipAddress.Length) + "127.0.0.1");
		PlayerLoop.RunFrame();
		Assert.Equal("127.0.0.1", IPGui.ipAddress);

		Assert.Equal(2, GameObject.Find("Lobby").transform.childCount);
		Assert.True(lobby.playerCam.enabled);
		Assert.False(lobby.hostCam.enabled);
		Assert.True(lobby.waiting.cont.activeSelf);
		Assert.False(lobby.full.activeSelf);

		Axis("P1_Horizontal", -1);
		Assert.Equal("Kid", lobby.pick.chosenChar.sprite.name);
		Assert.True(lobby.slots[3].selector.enabled);
		// The continue prompt is up (no count of players holds it), so the pick also starts the game.
		Press("P1_Action", 1);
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
		Press("Cancel", 1);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		Load(4);
		Press("Start", 1);
		Assert.True(Waiting.host);
		PlayerLoop.RunFrame();
		Assert.True(lobby.hostCam.enabled);
		Assert.False(lobby.playerCam.enabled);
		lobby.player.SendMessage("Choose", 2);
		Assert.Equal(2, lobby.player.GetComponent<ChosenOnline>().choice);

		Assert.Equal(5, Loading.targetScene);
		Press("Cancel", 1);
		Assert.Equal(0, Loading.targetScene);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}
}
