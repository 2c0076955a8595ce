using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTravelTests : WorldTest, IDisposable
{
	// What the scripts throw is logged by the loop; a job that runs clean logs nothing.
	readonly TextWriter stderr = Console.Error;
	readonly StringWriter errors = new StringWriter();

	public WorldTravelTests()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetError(errors);
	}

	public new void Dispose()
	{
		Console.SetError(stderr);
		base.Dispose();
	}

	void NoErrors()
	{
		Assert.True(errors.ToString().Length == 0, errors.ToString());
	}

	static GameObject Obj(string name, Transform parent, Vector3 pos, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		if (parent) g.transform.parent = parent;
		g.transform.position = pos;
		return g;
	}

	static BoxCollider Trigger(GameObject g, float size)
	{
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = Vector3.one * size;
		return c;
	}

	// Player 1 joined in the camp, his /Players kept across loads as the game keeps it.
	static GameObject JoinKept(Action extra)
	{
		GameObject p1 = JoinCamp(extra);
		UnityEngine.Object.DontDestroyOnLoad(p1.transform.parent.gameObject);
		return p1;
	}

	// The overworld of the camp: the map with its tiles, the objective title and one exit trigger that
	// leads to tile 1.
	class Overworld
	{
		public MapManager manager;
		public Transform tile1;
		public TextMesh title;
		public MapChooser exit;
	}

	// A map (the camp's where there is one) with its camera target and tiles named by index, 60 apart along z.
	static MapManager Map(int tiles)
	{
		GameObject map = GameObject.Find("/Map") ?? Obj("Map", null, Vector3.zero);
		AddTable(map, "MapManager.csv");
		MapManager m = map.AddComponent<MapManager>();
		m.camTarget = map.transform.Find("CameraTarget") ?? Obj("CameraTarget", map.transform, Vector3.zero).transform;
		m.map = new Transform[tiles];
		for (int i = 0; i < tiles; i++) m.map[i] = Obj(i.ToString(), map.transform, new Vector3(0, 0, 60 * i)).transform;
		return m;
	}

	static Overworld BuildOverworld()
	{
		Overworld w = new Overworld();
		w.manager = Map(2);
		GameObject map = w.manager.gameObject;
		w.tile1 = w.manager.map[1];

		GameObject obj = Obj("Objective", null, Vector3.zero, typeof(Objective), typeof(TextMesh));
		AddTable(obj, "Objective.csv");
		w.title = obj.GetComponent<TextMesh>();
		obj.GetComponent<Objective>().title = w.title;

		w.exit = Exit(map.transform, new Vector3(0, 0, 20), 1);
		return w;
	}

	// An exit trigger to the tile of the given level, with its light, player icons and markers.
	static MapChooser Exit(Transform parent, Vector3 pos, int level)
	{
		GameObject g = Obj("Exit" + level, parent, pos, typeof(MapChooser));
		Trigger(g, 4);
		MapChooser exit = g.GetComponent<MapChooser>();
		exit.level = level;
		exit.marker1 = Obj("m1", g.transform, pos);
		exit.marker2 = Obj("m2", g.transform, pos);
		exit.marker3 = Obj("m3", g.transform, pos);
		exit.marker4 = Obj("m4", g.transform, pos);
		exit.luz = Obj("Light", g.transform, pos);
		exit.p1 = Obj("p1", g.transform, pos);
		exit.p2 = Obj("p2", g.transform, pos);
		exit.p3 = Obj("p3", g.transform, pos);
		exit.p4 = Obj("p4", g.transform, pos);
		return exit;
	}

	static void LoadScene(int index, Action build)
	{
		SceneManager.RegisterScene(index, build);
		SceneManager.LoadScene(index);
		PlayerLoop.RunFrame();
	}

	// The living player in the exit trigger sends the camera target to tile 1, where a cleared
	// obstacle opens its objective; dead, the party goes home after 3 seconds.
	[Fact]
	public void PlayerInAnExitTravelsToTheNextTileAndAnAllDeadPartyGoesHome()
	{
		Overworld w = null;
		GameObject p1 = JoinCamp(() => { w = BuildOverworld(); });
		PlayerLoop.RunFrames(5);
		Assert.Equal(0, MapManager.currentMap);
		Assert.Equal("DEV CAMP", w.title.text);

		p1.transform.position = new Vector3(0, 0, 20);
		Assert.True(RunUntil(() => MapManager.currentMap == 1, 10));
		Assert.Equal(1, Objective.task);
		Assert.False(CameraPan.zoom);
		PlayerLoop.RunFrames(200);
		Assert.Equal("EXPLORATION\nDEMO", w.title.text);
		Assert.Equal(w.tile1.position, w.manager.camTarget.position);

		// On the tile, the objective's trigger opens once the car that blocks it is destroyed.
		ClearTheWay way = null;
		PlayerLoop.Build(() =>
		{
			way = Obj("Blocked", w.tile1, w.tile1.position, typeof(ClearTheWay)).GetComponent<ClearTheWay>();
			way.pushCar = Obj("PushCar", w.tile1, w.tile1.position);
			way.trigger = Trigger(Obj("Objective", w.tile1, w.tile1.position), 4);
			way.map = w.exit;
		});
		PlayerLoop.RunFrame();
		Assert.False(way.trigger.enabled);
		UnityEngine.Object.Destroy(way.pushCar);
		PlayerLoop.RunFrames(2);
		Assert.True(way.trigger.enabled);
		Assert.True(w.exit.lit);

		SurvivorScene.Die(p1);
		PlayerLoop.RunFrames(100);
		Assert.Equal(1, MapManager.currentMap);
		Assert.True(RunUntil(() => MapManager.currentMap == 0, 60));
		PlayerLoop.RunFrame();
		Assert.Equal(0, Objective.task);
		Assert.Equal("DEV CAMP", w.title.text);
		NoErrors();
	}

	// The HUD camera's scene fader, found by the scripts at /Cameras/HUD CAM/SceneTransition (the camp's
	// where there is one), and the players' settings boxes and HUDs beside it.
	static SceneTransition Fader()
	{
		GameObject camp = GameObject.Find("/Cameras/HUD CAM/SceneTransition");
		if (camp) return camp.GetComponent<SceneTransition>();
		GameObject cams = GameObject.Find("/Cameras") ?? new GameObject("Cameras");
		GameObject hud = Obj("HUD CAM", cams.transform, Vector3.zero);
		SceneTransition st = Obj("SceneTransition", hud.transform, Vector3.zero, typeof(SceneTransition)).GetComponent<SceneTransition>();
		st.eng = Obj("Eng", st.transform, Vector3.zero);
		st.spa = Obj("Spa", st.transform, Vector3.zero);
		st.bar = Obj("Bar", st.transform, Vector3.zero);
		st.saveicon = Obj("SaveIcon", st.transform, Vector3.zero);
		st.load = Obj("Load", st.transform, new Vector3(-3, 0, 0), typeof(Transition)).GetComponent<Transition>();
		st.overlay = Obj("Overlay", st.transform, new Vector3(-3, 0, 0), typeof(Transition)).GetComponent<Transition>();
		Transform boxes = Obj("HUD", hud.transform, Vector3.zero).transform;
		for (int i = 1; i <= 4; i++)
		{
			Obj("Player" + i + "Settings", boxes, Vector3.zero, typeof(CharacterSelect)).GetComponent<CharacterSelect>().enabled = false;
			Transform p = Obj("Player" + i + "Hud", boxes, Vector3.zero).transform;
			Obj("Stats", p, Vector3.zero);
			Obj("Join", p, Vector3.zero);
		}
		return st;
	}

	// Reaching the cave's entrance tile loads scene 3 with player 1 at its entrance; its exit
	// brings the party back to scene 2 at the cave's tile, where the cave's kept root hides.
	[Fact]
	public void EnteringTheCaveAndLeavingItBringsThePartyBackToItsTile()
	{
		GameObject caveRoot = null;
		Game.saveA = true;
		Action world = () =>
		{
			Map(3);
			ChangeScene entrance = new GameObject("CaveEntrance", typeof(ChangeScene)).GetComponent<ChangeScene>();
			entrance.targetmap = 2;
			entrance.targetscene = 3;
		};
		SceneManager.RegisterScene(3, () =>
		{
			Fader();
			Map(2);
			ChangeScene exit = new GameObject("CaveExit", typeof(ChangeScene)).GetComponent<ChangeScene>();
			exit.targetmap = 1;
			exit.targetscene = 2;
			new GameObject("Indoor", typeof(IndoorNoCutscene)).GetComponent<IndoorNoCutscene>().inside = true;
			caveRoot = new GameObject("Cave", typeof(DontDestroy));
			DontDestroy keep = caveRoot.GetComponent<DontDestroy>();
			keep.hidden = Obj("Inside", caveRoot.transform, Vector3.zero);
			keep.hide = true;
			keep.activeScene = 3;
		});
		GameObject p1 = JoinKept(world);
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(-2.5f, 1, -3.5f), p1.transform.position);

		MapManager.targetMap = 2;
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 300));
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_SaveA.sav"));
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(-2.5f, 1, -6.5f), p1.transform.position);
		Assert.Equal(0, MapManager.targetMap);
		Assert.True(caveRoot.transform.GetChild(0).gameObject.activeSelf);

		MapManager.targetMap = 1;
		SceneManager.RegisterScene(2, () => { Scenes.BuildCamp(); world(); });
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 300));
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(1.5f, 1, 45), p1.transform.position);
		Assert.Equal(1, MapManager.currentMap);
		Assert.Equal(new Vector3(0, 0, 60), GameObject.Find("/Map/CameraTarget").transform.position);
		Assert.False(caveRoot.transform.GetChild(0).gameObject.activeSelf);
		NoErrors();
	}

	// A dungeon tile prefab: a 30-long room with an "Entry" socket at each given side.
	static GameObject Tile(Transform holder, string name, params Vector3[] sockets)
	{
		GameObject t = Obj(name, holder, Vector3.zero);
		foreach (Vector3 s in sockets) Obj("Entry", t.transform, s);
		GameObject dark = Obj("Dark", t.transform, Vector3.zero, typeof(MeshRenderer), typeof(DarkOverlay));
		dark.GetComponent<DarkOverlay>().rogue = true;
		return t;
	}

	// A crypt floor (scene 12) whose map generates a level of the given size from tile prefabs,
	// behind the loading curtain.
	static MapManager Dungeon(int size)
	{
		MapManager m = null;
		LoadScene(12, () =>
		{
			SceneTransition st = Fader();
			st.rogue = true;
			st.load.transform.localPosition = Vector3.zero;
			st.load.targetPos = 0;
			m = Map(1);
			m.map = new Transform[30];
			m.generate = true;
			m.size = size;
			GameObject holder = new GameObject("Prefabs");
			holder.SetActive(false);
			Vector3 ahead = new Vector3(0, 0, 30), left = new Vector3(-30, 0, 0), right = new Vector3(30, 0, 0);
			m.Entrance = new GameObject[] { Tile(holder.transform, "Entrance", ahead) };
			m.Straight = new GameObject[] { Tile(holder.transform, "Straight", ahead) };
			m.Turn = new GameObject[] { Tile(holder.transform, "Turn", left) };
			m.TwoEntry = new GameObject[] { Tile(holder.transform, "TwoEntry", ahead, right) };
			m.ThreeEntry = new GameObject[] { Tile(holder.transform, "ThreeEntry", ahead, left, right) };
			m.Exit = new GameObject[] { Tile(holder.transform, "Exit") };
			m.End = new GameObject[] { Tile(holder.transform, "End") };
			GameObject gate = Exit(Obj("Triggers", m.Straight[0].transform, Vector3.zero).transform, Vector3.zero, 0).gameObject;
			gate.GetComponent<MapChooser>().rogue = true;
			GameObject torch = Obj("Torch", m.Straight[0].transform, Vector3.zero, typeof(Flashlight));
			torch.GetComponent<Flashlight>().lit = Obj("Beam", torch.transform, Vector3.zero, typeof(Light));
		});
		return m;
	}

	// A crypt level builds its chain of tiles from the entrance until no socket is left, then
	// lifts the loading curtain; a room seals its door while an enemy is left in it.
	[Fact]
	public void ADungeonLevelBuildsItsTilesUntilNoSocketIsLeftThenLiftsTheCurtain()
	{
		Cutscene.started = true;
		MapManager m = Dungeon(5);
		SceneTransition st = GameObject.Find("/Cameras/HUD CAM/SceneTransition").GetComponent<SceneTransition>();
		Assert.True(RunUntil(() => MapManager.started, 60));
		Assert.Null(GameObject.Find("Entry"));
		Assert.Equal(m.transform.position, m.map[0].position);
		int tiles = 0, caps = 0;
		for (; tiles < m.map.Length && m.map[tiles]; tiles++)
		{
			Assert.Equal(tiles.ToString(), m.map[tiles].name);
			Assert.Equal(m.transform, m.map[tiles].parent);
			if (m.map[tiles].childCount == 1) caps++;
		}
		Assert.True(tiles >= 6);
		Assert.True(caps >= 1);
		Assert.Equal(0.0f, st.load.targetPos);
		Assert.True(RunUntil(() => st.bar.transform.localScale.x == 0, 200));
		Assert.Equal(-3f, st.load.targetPos);

		// A room with an enemy left in it seals its door until the enemy is gone.
		GameObject zombie = null;
		Collider door = null;
		PlayerLoop.Build(() =>
		{
			zombie = Obj("Zombie", new GameObject("Room", typeof(SealRoom)).transform, Vector3.zero);
			door = Obj("Door", null, new Vector3(0, 0, 5), typeof(ParticleSystem), typeof(DoorSeal)).AddComponent<BoxCollider>();
		});
		PlayerLoop.RunFrames(2);
		Assert.True(door.enabled);
		Assert.True(door.GetComponent<ParticleSystem>().emission.enabled);
		UnityEngine.Object.Destroy(zombie);
		PlayerLoop.RunFrames(3);
		Assert.False(DoorSeal.open);
		Assert.False(door.enabled);
		NoErrors();
	}

	static void Key(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		PlayerLoop.RunFrames(frames);
		Input.SetKey(key, false);
		PlayerLoop.RunFrames(2);
	}

	static void Pad(InControl.InputDevice pad, InControl.InputControlType control, int frames)
	{
		pad.SetControl(control, 1);
		PlayerLoop.RunFrames(frames);
		pad.SetControl(control, 0);
		PlayerLoop.RunFrames(2);
	}

	// The truck as the camp holds it: a heavy body, a wider door trigger, the HUD objects it shows,
	// its seat and exits, and the hit sound and dust it leaves.
	static Car Truck(Vector3 pos)
	{
		GameObject t = Obj("Truck", null, pos, typeof(Rigidbody), typeof(BoxCollider));
		Rigidbody rb = t.GetComponent<Rigidbody>();
		rb.mass = 1500;
		rb.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		t.GetComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		Trigger(Obj("Door", t.transform, pos), 6);
		Car car = t.AddComponent<Car>();
		car.nogas = Obj("NoGas", t.transform, pos);
		car.options = Obj("Options", t.transform, pos);
		car.home = Obj("HomeArrow", t.transform, pos);
		car.compass = Obj("Compass", t.transform, pos);
		car.slotD = Obj("Seat", t.transform, pos).transform;
		car.exit1 = Obj("Exit1", t.transform, pos + new Vector3(4, 0, 0)).transform;
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		car.sound = Obj("Crash", prefabs.transform, Vector3.zero);
		car.particle = Obj("Dust", prefabs.transform, Vector3.zero);
		return car;
	}

	// Player 1 in the truck's door gets in with Square, drives with W until the truck rams a
	// zombie at full speed, burning gas, and gets out with Circle.
	[Fact]
	public void APlayerGetsInTheTruckDrivesIntoAZombieAndGetsOut()
	{
		Car car = null;
		GameObject needle = null;
		TutorialQuest.objective = 50;
		Car.gas = 30;
		GameObject p1 = JoinCamp(() =>
		{
			SceneTransition st = Fader();
			needle = Obj("Needle", Obj("GasHud", Obj("Gas", st.transform.parent.Find("HUD"), Vector3.zero).transform, Vector3.zero).transform, Vector3.zero);
			car = Truck(Vector3.zero);
			GameObject zombie = Obj("Zombie", null, new Vector3(0, 0, 60), typeof(BoxCollider));
			zombie.tag = "Zombie";
		});
		p1.transform.position = new Vector3(2.5f, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.True(car.options.activeSelf);
		Assert.Equal("PC", car.options.name);

		Key(KeyCode.Q, 1);
		Assert.Equal(1, Car.driver);
		Assert.Equal(car.slotD.position, p1.transform.position);
		Assert.True(p1.transform.localScale.x < 0.01f);

		Input.SetKey(KeyCode.W, true);
		Assert.True(RunUntil(() => car.tag == "Attack_Max", 200));
		Assert.True(RunUntil(() => CameraShake.shakeDuration > 0, 200));
		Input.SetKey(KeyCode.W, false);
		Assert.NotEqual(Vector3.zero, GameObject.Find("/Cameras/Main Camera").transform.localPosition);
		Assert.NotNull(GameObject.Find("Crash(Clone)"));
		Assert.True(car.transform.position.z > 50);
		Assert.True(Car.gas < 30);
		Assert.Equal(Car.gas * 162 / 100, needle.transform.localEulerAngles.z, 2);

		// Out at the exit, where what is left of his own push (W moved him too) carries him a little.
		Key(KeyCode.E, 1);
		Assert.Equal(0, Car.driver);
		Assert.True(Vector3.Distance(car.exit1.position, p1.transform.position) < 1);
		Assert.Equal(1f, p1.transform.localScale.x);
		NoErrors();
	}

	// With player 2 driving, player 1 rides in the back; when the passenger dies he is let out and
	// the driver drives on. A slight tilt on a slope stays; a tipped truck is set back on its wheels.
	[Fact]
	public void APassengerWhoDiesIsLetOutAndTheDriverDrivesOn()
	{
		Car car = null;
		TutorialQuest.objective = 50;
		Car.gas = 30;
		GameObject p1 = JoinCamp(() =>
		{
			Fader();
			car = Truck(Vector3.zero);
			car.slot1 = Obj("Back", car.transform, Vector3.zero).transform;
			car.exit2 = Obj("Exit2", car.transform, new Vector3(-15, 0, 0)).transform;
		});
		p1.transform.position = new Vector3(30, 0, 0);
		InControl.InputDevice pad = new InControl.InputDevice("Xbox Controller");
		InControl.InputManager.AttachDevice(pad);
		Pad(pad, InControl.InputControlType.Action1, 1);
		GameObject p2 = Player(2);
		p2.transform.position = new Vector3(2.5f, 0, 0);
		PlayerLoop.RunFrames(3);
		Pad(pad, InControl.InputControlType.Action2, 1);
		Assert.Equal(2, Car.driver);
		p1.transform.position = new Vector3(-2.5f, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.Equal(car.slot1.position, p1.transform.position);

		MapChooser.player1Dead = true;
		PlayerLoop.RunFrames(2);
		Assert.Equal(car.exit2.position, p1.transform.position);
		Assert.Equal(2, Car.driver);
		Assert.Equal(car.slotD.position, p2.transform.position);

		car.transform.eulerAngles = new Vector3(-5, 0, -5);
		PlayerLoop.RunFrames(2);
		Assert.Equal(355f, car.transform.eulerAngles.x, 1);
		Assert.Equal(355f, car.transform.eulerAngles.z, 1);
		car.transform.eulerAngles = new Vector3(0, 0, 120);
		PlayerLoop.RunFrames(2);
		Assert.Equal(0f, car.transform.eulerAngles.z, 1);
	}

	// Holding Square at a roadside car siphons fuel into the truck up to 100; a reserve tank
	// adds 25 and a fourth of the gauge, a can adds 25 more, and its marker on the map goes out.
	[Fact]
	public void SiphoningAndPickupsFillTheTruckUpToItsCapsAndTheReserveTanks()
	{
		Gas gauge = null;
		SpriteRenderer marker = null;
		StreetCar street = null;
		TutorialQuest.objective = 50;
		Car.gas = 95;
		GameObject p1 = JoinCamp(() =>
		{
			SceneTransition st = Fader();
			gauge = Obj("Gas", st.transform.parent.Find("HUD"), Vector3.zero, typeof(Gas)).GetComponent<Gas>();
			gauge.res1obj = Obj("Res1", gauge.transform, Vector3.zero);
			gauge.res2obj = Obj("Res2", gauge.transform, Vector3.zero);
			gauge.res3obj = Obj("Res3", gauge.transform, Vector3.zero);
			gauge.res4obj = Obj("Res4", gauge.transform, Vector3.zero);
			gauge.fill1 = Obj("Fill1", gauge.transform, Vector3.zero);
			gauge.fill2 = Obj("Fill2", gauge.transform, Vector3.zero);
			gauge.fill3 = Obj("Fill3", gauge.transform, Vector3.zero);
			gauge.fill4 = Obj("Fill4", gauge.transform, Vector3.zero);

			GameObject car = Obj("StreetCar", null, new Vector3(20, 0, 0), typeof(Rigidbody), typeof(BoxCollider));
			street = car.AddComponent<StreetCar>();
			street.options = Obj("Options", car.transform, car.transform.position);
			street.needle = Obj("Needle", car.transform, car.transform.position);
			street.mat = new Material[] { new Material("Paint") };
			street.rend = new Renderer[0];
			street.col = car.GetComponent<BoxCollider>();
			street.trig = Trigger(Obj("Door", car.transform, car.transform.position), 6);

			GameObject vfx = Obj("Spark", new GameObject("Prefabs").transform, Vector3.zero);
			vfx.transform.parent.gameObject.SetActive(false);
			GameObject tank = Obj("Tank", null, new Vector3(40, 0, 0), typeof(GasPickup), typeof(SaveGas));
			Trigger(tank, 1);
			tank.GetComponent<GasPickup>().resevoir = true;
			tank.GetComponent<GasPickup>().vfx = vfx;
			GameObject can = Obj("Can", null, new Vector3(60, 0, 0), typeof(GasPickup), typeof(SaveGas));
			Trigger(can, 1);
			can.GetComponent<GasPickup>().vfx = vfx;
			marker = Obj("Can", Obj("MapIcons", null, Vector3.zero).transform, Vector3.zero, typeof(SpriteRenderer), typeof(MapObjectives)).GetComponent<SpriteRenderer>();
		});
		PlayerLoop.RunFrames(3);
		Assert.True(marker.enabled);

		p1.transform.position = new Vector3(20, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.True(street.options.activeSelf);
		Key(KeyCode.Q, 20);
		Assert.Equal(100f, Car.gas);
		Assert.True(TutorialQuest.gas);

		p1.transform.position = new Vector3(40, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.Equal(125f, Car.gas);
		Assert.True(Gas.res1);
		Assert.False(Gas.res2);
		Assert.True(gauge.res1obj.activeSelf);
		Assert.False(gauge.res2obj.activeSelf);

		p1.transform.position = new Vector3(60, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.Equal(150f, Car.gas);
		Assert.False(marker.enabled);
		Assert.Equal(1.15f, gauge.fill1.transform.localScale.y, 3);
		Assert.Equal(1.15f, gauge.fill2.transform.localScale.y, 3);
		Assert.Equal(0f, gauge.fill3.transform.localScale.y);
		NoErrors();
	}

	// Near the shopkeeper, Circle and X buy defence and speed for 10 bones each into the first
	// free slots; Square finds too few bones left; the upgrades are flagged for the players.
	[Fact]
	public void BonesBuyUpgradesFromTheShopkeeperIntoTheFirstFreeSlots()
	{
		ShopKeeperController keeper = null;
		PlayerResources.bones = 25;
		GameObject p1 = JoinCamp(() =>
		{
			new GameObject("Upgrades", typeof(PlayerUpgrades));
			GameObject k = Obj("Shopkeeper", null, new Vector3(0, 0, 10), typeof(ShopKeeperController));
			k.AddComponent<SphereCollider>().isTrigger = true;
			k.GetComponent<SphereCollider>().radius = 3;
			keeper = k.GetComponent<ShopKeeperController>();
			keeper.speed = 1;
			keeper.Nodes = new GameObject[] { Obj("Node0", null, new Vector3(0, 0, 20)), Obj("Node1", null, new Vector3(0, 0, 0)) };
			keeper.anim = Obj("Body", k.transform, k.transform.position, typeof(Animation), typeof(ShopkeeperAnim)).GetComponent<ShopkeeperAnim>();
			keeper.dialog = Obj("Dialog", k.transform, k.transform.position);
			keeper.items = Obj("Items", k.transform, k.transform.position);
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			keeper.bone = Obj("BigBone", prefabs.transform, Vector3.zero);
			keeper.boneSpots = new GameObject[] { Obj("BoneSpot", null, new Vector3(50, 0, 50)) };
		});
		PlayerLoop.RunFrames(3);
		Assert.False(keeper.dialog.activeSelf);
		p1.transform.position = keeper.transform.position + Vector3.right;
		PlayerLoop.RunFrames(3);
		Assert.True(keeper.dialog.activeSelf);
		Assert.True(keeper.items.activeSelf);
		Assert.True(CameraPan.zoom);
		Assert.Equal("idle", keeper.anim.GetComponent<Animation>().playing);
		Assert.NotNull(GameObject.Find("BigBone(Clone)"));

		Key(KeyCode.E, 1);
		Assert.Equal(15, PlayerResources.bones);
		Assert.Equal(2, PlayerUpgrades.player1slotA);
		Key(KeyCode.Space, 1);
		Assert.Equal(5, PlayerResources.bones);
		Assert.Equal(3, PlayerUpgrades.player1slotB);
		Key(KeyCode.Q, 1);
		Assert.Equal(5, PlayerResources.bones);
		Assert.Equal(0, PlayerUpgrades.player1slotC);
		Assert.True(PlayerUpgrades.player1Def);
		Assert.True(PlayerUpgrades.player1Spd);
		Assert.False(PlayerUpgrades.player1Atk);
		NoErrors();
	}

	static GameObject[] Pair(Transform parent, string name)
	{
		GameObject[] pair = { Obj(name + "Slot", parent, parent.position), Obj(name, parent, parent.position + Vector3.up * 5) };
		pair[0].SetActive(false);
		pair[1].SetActive(false);
		return pair;
	}

	// The ending's screen: the clear banner, the scrolling text with the stats, the badge, the HUD
	// hint, the credits and a portrait for each of the 12 survivors, all hidden.
	static TheEnd Ending()
	{
		GameObject ending = Obj("TheEnd", null, Vector3.zero, typeof(TheEnd));
		TheEnd end = ending.GetComponent<TheEnd>();
		end.clear = Obj("Clear", ending.transform, Vector3.zero);
		end.theend = Obj("Scroll", ending.transform, Vector3.zero);
		end.complete = Obj("Complete", ending.transform, Vector3.zero);
		end.hud = Obj("Hud", ending.transform, Vector3.zero);
		end.creds = Obj("Credits", ending.transform, Vector3.zero, typeof(Credits));
		end.overlay = Obj("Overlay", ending.transform, new Vector3(-3, 0, 0), typeof(Transition)).GetComponent<Transition>();
		end.survivors = new GameObject[12];
		for (int i = 0; i < 12; i++) end.survivors[i] = Obj("Survivor" + i, ending.transform, Vector3.zero);
		TextMesh stats = Obj("Stats", end.theend.transform, Vector3.zero, typeof(TextMesh), typeof(TheEndStats)).GetComponent<TextMesh>();
		stats.GetComponent<TheEndStats>().values = stats;
		foreach (GameObject g in new GameObject[] { end.clear, end.theend, end.complete, end.creds }) g.SetActive(false);
		foreach (GameObject g in end.survivors) g.SetActive(false);
		return end;
	}

	// A weapon takes the three shards, the player wakes the monolith at home, and the ending
	// stops the clock, shows the stats, the "complete" badge and the credits; X goes back to scene 0.
	[Fact]
	public void TheThreeShardsWakeTheMonolithAndTheEndingGoesBackToTheSplash()
	{
		GameObject weapon = null, exit = null;
		GameObject[] shards = new GameObject[3];
		Monolith monolith = null;
		TheEnd end = null;
		TextMesh stats = null;
		TrackTotal.zombies = 42;
		TrackTotal.herd = 6;
		Game.time = 3725;
		string[] unlocks = { "sheriff", "farmer", "counselor", "drunk", "housewife", "jock", "nurse", "girlscout", "gravedigger", "mountainman", "grimkey" };
		foreach (string u in unlocks) typeof(CharacterSelect).GetField(u).SetValue(null, true);
		Gas.res1 = Gas.res2 = Gas.res3 = Gas.res4 = true;
		SceneManager.RegisterScene(0, () => { });
		GameObject p1 = JoinCamp(() =>
		{
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			for (int i = 0; i < 3; i++)
			{
				Shards shard = Obj("Shard" + i, null, new Vector3(20 * i + 20, 0, 40), typeof(BoxCollider), typeof(Shards)).GetComponent<Shards>();
				shard.caveBall = i == 0;
				shard.cryptBall = i == 1;
				shard.hospitalBall = i == 2;
				shard.fx = Obj("Glow", prefabs.transform, Vector3.zero);
				shard.sound = Obj("Chime", prefabs.transform, Vector3.zero);
				shards[i] = shard.gameObject;
			}
			ShardUnlocked lair = new GameObject("CaveLair", typeof(ShardUnlocked)).GetComponent<ShardUnlocked>();
			lair.cave = true;
			lair.boss = new GameObject("Boss");
			exit = lair.exit = new GameObject("CaveExit");
			exit.SetActive(false);
			weapon = Obj("Axe", null, new Vector3(0, 0, -40), typeof(Rigidbody), typeof(BoxCollider));
			weapon.tag = "Attack_Low";

			GameObject mono = Obj("Monolith", null, new Vector3(0, 0, 20), typeof(Monolith));
			Trigger(mono, 6);
			monolith = mono.GetComponent<Monolith>();
			monolith.ball = Obj("Ball", mono.transform, mono.transform.position);
			monolith.ball.SetActive(false);
			monolith.top = Obj("Top", mono.transform, mono.transform.position);
			monolith.caveShard = Pair(mono.transform, "CaveShard");
			monolith.cryptShard = Pair(mono.transform, "CryptShard");
			monolith.hospitalShard = Pair(mono.transform, "HospitalShard");
			monolith.lit = mono.AddComponent<Light>();

			end = Ending();
			stats = end.theend.transform.Find("Stats").GetComponent<TextMesh>();
		});
		PlayerLoop.RunFrames(2);
		for (int i = 0; i < 3; i++)
		{
			weapon.transform.position = shards[i].transform.position;
			PlayerLoop.RunFrames(2);
			Assert.True(shards[i] == null);
		}
		Assert.True(Shards.cave && Shards.crypt && Shards.hospital);
		Assert.True(exit.activeSelf);
		Assert.NotNull(GameObject.Find("Chime(Clone)"));

		p1.transform.position = monolith.transform.position;
		Assert.True(RunUntil(() => Monolith.endgame, 400));
		Assert.True(monolith.ball.activeSelf);
		Assert.True(CameraPan.zoom);
		PlayerLoop.RunFrames(2);
		Assert.True(TheEnd.fin);
		float time = Game.time;
		Assert.True(RunUntil(() => end.creds.activeSelf, 500));
		Assert.Equal(time, Game.time);
		Assert.True(end.clear.activeSelf);
		Assert.True(end.complete.activeSelf);
		Assert.False(end.hud.activeSelf);
		Assert.True(time > 3725 && time < 3730);
		Assert.Equal("42\n0\n0\n0\n0\n0\n3\n6\n0\n0\n0\n\n1:02:0" + ((int)time - 3720), stats.text);

		Input.SetAxis("P1_Vertical", -1);
		Assert.True(RunUntil(() => end.hud.activeSelf, 400));
		Input.SetAxis("P1_Vertical", 0);
		NoErrors();
		Press("P1_X", 1);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0, 5));
		Assert.False(Monolith.endgame);
		Assert.False(TheEnd.fin);
		Assert.False(Shards.cave);
	}

	static Store Stand(Vector3 pos, Transform prefabs)
	{
		GameObject g = Obj("Stand", null, pos, typeof(BoxCollider), typeof(Store));
		Store stand = g.GetComponent<Store>();
		stand.text = Obj("Label", g.transform, pos, typeof(TextMesh)).GetComponent<TextMesh>();
		stand.hand = Obj("Hand", g.transform, pos);
		stand.bones = Obj("Bones", g.transform, pos);
		stand.particle = Obj("Sparkle", prefabs, Vector3.zero);
		stand.costfx = Obj("Cost", prefabs, Vector3.zero);
		stand.error = Obj("Buzz", prefabs, Vector3.zero);
		stand.needb = Obj("NeedBones", prefabs, Vector3.zero);
		return stand;
	}

	// The boost stands share one claim: touching the speed stand opens it (and not the attack stand
	// beside it); X buys the boost for 5 bones once, a second X is refused, and leaving closes it.
	[Fact]
	public void ABoostStandSellsItsBoostOnceAndHoldsTheClaimForAllStands()
	{
		Store speed = null, attack = null;
		PlayerResources.bones = 12;
		GameObject p1 = JoinCamp(() =>
		{
			new GameObject("Upgrades", typeof(PlayerUpgrades));
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			speed = Stand(new Vector3(20, 0, 0), prefabs.transform);
			speed.speed = true;
			attack = Stand(new Vector3(21.5f, 0, 0), prefabs.transform);
			attack.attack = true;
		});
		PlayerLoop.RunFrames(2);
		Assert.Equal("What are ya\nbuying", speed.text.text);
		Assert.False(speed.hand.activeSelf);

		p1.transform.position = new Vector3(20.8f, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.True(speed.hand.activeSelf);
		Assert.Equal("Speed Boost", speed.text.text);
		Assert.False(attack.hand.activeSelf);
		Assert.Equal("PC", speed.name);

		Key(KeyCode.Space, 1);
		Assert.Equal(7, PlayerResources.bones);
		Assert.Equal(3, PlayerUpgrades.player1slotA);
		Assert.True(PlayerUpgrades.player1Spd);
		Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
		Assert.Null(GameObject.Find("Buzz(Clone)"));
		Key(KeyCode.Space, 1);
		Assert.Equal(7, PlayerResources.bones);
		Assert.Equal(0, PlayerUpgrades.player1slotB);
		Assert.NotNull(GameObject.Find("Buzz(Clone)"));
		Assert.NotNull(GameObject.Find("NeedBones(Clone)"));

		p1.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(3);
		Assert.False(Store.active);
		Assert.False(speed.hand.activeSelf);
		Assert.Equal("What are ya\nbuying", speed.text.text);
		NoErrors();
	}

	// On a pad the driver reverses with L2 and drives with R2 until the tank runs dry, which puts
	// them out and shows the no-gas warnings; a dry truck takes no driver.
	[Fact]
	public void OnAPadTheTruckReversesWithL2DrivesWithR2AndStopsWhenTheTankRunsDry()
	{
		Car car = null;
		GameObject danger = null;
		InControl.InputDevice pad = new InControl.InputDevice("Xbox Controller");
		InControl.InputManager.AttachDevice(pad);
		Cutscene.started = true;
		TutorialQuest.objective = 50;
		Car.gas = 1;
		LoadCamp(() =>
		{
			SceneTransition st = Fader();
			danger = Obj("Danger", st.transform.parent, Vector3.zero);
			Obj("NoGasHud", st.transform.parent, Vector3.zero, typeof(NoGas)).GetComponent<NoGas>().danger = danger;
			car = Truck(Vector3.zero);
		});
		Pad(pad, InControl.InputControlType.Action1, 1);
		GameObject p1 = Player(1);
		p1.transform.position = new Vector3(2.5f, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.Equal("XBOX", car.options.name);
		Assert.False(danger.activeSelf);
		Pad(pad, InControl.InputControlType.Action2, 1);
		Assert.Equal(1, Car.driver);

		Pad(pad, InControl.InputControlType.LeftTrigger, 40);
		Assert.True(car.transform.position.z < -1);
		Assert.True(Car.gas < 1);
		pad.SetControl(InControl.InputControlType.RightTrigger, 1);
		Assert.True(RunUntil(() => Car.driver == 0, 100));
		pad.SetControl(InControl.InputControlType.RightTrigger, 0);
		PlayerLoop.RunFrames(2);
		Assert.Equal(0f, Car.gas);
		Assert.Equal(car.exit1.position, p1.transform.position);
		Assert.True(danger.activeSelf);

		p1.transform.position = car.transform.position + new Vector3(2.5f, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.True(car.nogas.activeSelf);
		Pad(pad, InControl.InputControlType.Action2, 1);
		Assert.Equal(0, Car.driver);
		NoErrors();
	}

	// With two players, an exit waits for both while both live, showing who stands in it; once
	// player 2 is dead, player 1 alone leaves.
	[Fact]
	public void AnExitWaitsForEveryLivingPlayer()
	{
		Overworld w = null;
		MapChooser back = null;
		GameObject p1 = JoinCamp(() =>
		{
			w = BuildOverworld();
			back = Exit(w.tile1, new Vector3(0, 0, 70), 0);
		});
		InControl.InputDevice pad = new InControl.InputDevice("Xbox Controller");
		InControl.InputManager.AttachDevice(pad);
		Pad(pad, InControl.InputControlType.Action1, 1);
		GameObject p2 = Player(2);
		PlayerLoop.RunFrames(3);
		Assert.True(w.exit.marker1.activeSelf && w.exit.marker2.activeSelf);
		Assert.False(w.exit.marker3.activeSelf);
		p1.transform.position = w.exit.transform.position;
		PlayerLoop.RunFrames(10);
		Assert.Equal(0, MapManager.targetMap);
		Assert.True(w.exit.p1.activeSelf);
		Assert.False(w.exit.p2.activeSelf);
		p2.transform.position = w.exit.transform.position;
		Assert.True(RunUntil(() => MapManager.currentMap == 1, 10));

		InControl.InputManager.DetachDevice(pad);
		PlayerLoop.RunFrames(150);
		p1.transform.position = back.transform.position;
		Assert.True(RunUntil(() => MapManager.currentMap == 0, 10));
		Assert.False(back.marker2.activeSelf);
		NoErrors();
	}

	// A party that dies on the cave's lower floor is sent back to its entrance floor after 2
	// seconds; the cave's kept root goes along and the entrance floor's copy of it removes itself.
	[Fact]
	public void AnAllDeadPartyOnALowerFloorGoesBackToTheEntranceFloor()
	{
		GameObject kept = null;
		Cutscene.started = true;
		Action cave = () =>
		{
			Fader();
			Map(1);
			GameObject root = new GameObject("Cave", typeof(DontDestroy));
			root.GetComponent<DontDestroy>().hidden = Obj("Inside", root.transform, Vector3.zero);
			if (kept == null) kept = root;
		};
		SceneManager.RegisterScene(3, cave);
		LoadScene(10, () => { cave(); new GameObject("Reset", typeof(DeathReset)); });
		PlayerLoop.RunFrames(90);
		Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 200));
		PlayerLoop.RunFrames(2);
		Assert.True(kept != null);
		Assert.Same(kept, GameObject.Find("Cave"));
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DontDestroy>());
		NoErrors();
	}

	// In a generated level each gate leads to the tile it belongs to, found by the tile's index
	// name, and a torch lights brighter on the crypt's lower floors.
	[Fact]
	public void ADungeonGateSendsTheCameraToItsOwnTile()
	{
		GameObject p1 = JoinKept(null);
		MapManager m = Dungeon(4);
		Assert.True(RunUntil(() => MapManager.started, 60));
		Transform tile = null;
		for (int i = m.map.Length - 1; i > 0; i--)
			if (m.map[i] && m.map[i].Find("Triggers")) { tile = m.map[i]; break; }
		Assert.NotNull(tile);
		Assert.Equal(5f, tile.Find("Torch/Beam").GetComponent<Light>().intensity);
		p1.transform.position = tile.Find("Triggers/Exit0").position;
		int index = int.Parse(tile.name);
		Assert.True(RunUntil(() => MapManager.currentMap == index, 10));
		Assert.Equal(tile.position, m.camTarget.position);
		NoErrors();
	}

	static SpriteRenderer Icon(string tile, Sprite active, Sprite visited, Sprite notvisited)
	{
		MapBlink blink = Obj(tile, GameObject.Find("/MapIcons").transform, Vector3.zero, typeof(SpriteRenderer), typeof(MapBlink)).GetComponent<MapBlink>();
		blink.active = active;
		blink.visited = visited;
		blink.notvisited = notvisited;
		return blink.GetComponent<SpriteRenderer>();
	}

	// What belongs to a tile follows the travel: the map icon of the current tile blinks and the
	// one left behind stays marked visited; the camp's litter, zombies and safe-zone objective go.
	[Fact]
	public void LeavingATileMarksItVisitedAndClearsWhatBelongsToIt()
	{
		Overworld w = null;
		GameObject litter = null, zombies = null, safe = null;
		SpriteRenderer home = null, next = null;
		Sprite on = new Sprite("on"), seen = new Sprite("seen"), unseen = new Sprite("unseen");
		MapZombie.zombiePlaced = true;
		GameObject p1 = JoinCamp(() =>
		{
			w = BuildOverworld();
			new GameObject("MapIcons");
			home = Icon("0", on, seen, unseen);
			next = Icon("1", on, seen, unseen);
			litter = new GameObject("Litter", typeof(DestroyLitter));
			zombies = new GameObject("CampZombies", typeof(DestroyZombies));
			safe = new GameObject("SafeZone", typeof(SafeZoneOBJ));
		});
		PlayerLoop.RunFrames(20);
		Assert.Equal(unseen, next.sprite);
		Assert.True(litter != null && zombies != null && safe != null);

		p1.transform.position = w.exit.transform.position;
		Assert.True(RunUntil(() => MapManager.currentMap == 1, 10));
		PlayerLoop.RunFrame();
		Assert.True(litter == null && zombies == null && safe == null);
		Assert.False(MapZombie.zombiePlaced);
		Assert.Equal(seen, home.sprite);
		bool blinked = false;
		for (int i = 0; i < 20; i++, PlayerLoop.RunFrame()) blinked |= next.sprite == on;
		Assert.True(blinked);
		Assert.Equal(seen, home.sprite);
		NoErrors();
	}

	// Stats stop counting once the monolith wakes; the badge needs every survivor and all four gas
	// tanks; the portraits show the unlocked survivors the living players did not pick.
	[Fact]
	public void TheEndingCountsWhatCameBeforeItAndShowsTheBadgeOnlyForEverything()
	{
		TheEnd end = null;
		string[] unlocks = { "sheriff", "farmer", "counselor", "drunk", "housewife", "jock", "nurse", "girlscout", "gravedigger", "mountainman", "grimkey" };
		foreach (string u in unlocks) typeof(CharacterSelect).GetField(u).SetValue(null, true);
		Gas.res1 = Gas.res2 = Gas.res3 = true;
		JoinCamp(() =>
		{
			Map(1);
			end = Ending();
			new GameObject("Kill", typeof(Tracker)).GetComponent<Tracker>().zombies = true;
		});
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, TrackTotal.zombies);
		Monolith.endgame = true;
		PlayerLoop.Build(() => { new GameObject("Kill", typeof(Tracker)).GetComponent<Tracker>().zombies = true; });
		Assert.True(RunUntil(() => end.theend.activeSelf, 400));
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, TrackTotal.zombies);
		Assert.False(end.complete.activeSelf);
		Assert.False(end.survivors[0].activeSelf);
		Assert.True(end.survivors[1].activeSelf && end.survivors[11].activeSelf);
		Assert.StartsWith("1\n", end.theend.transform.Find("Stats").GetComponent<TextMesh>().text);
		NoErrors();
	}

	// A road to a survivor's own land (level 137, the farmer's) shows its lock to a player and
	// stays shut until the farmer is unlocked; then the lock's bar fills, the lock goes and the
	// road leads on.
	[Fact]
	public void ALockedRoadOpensOnlyForItsUnlockedSurvivor()
	{
		Overworld w = null;
		MapChooser road = null;
		GameObject p1 = JoinCamp(() =>
		{
			w = BuildOverworld();
			Transform[] map = new Transform[138];
			map[0] = w.manager.map[0];
			map[137] = Obj("137", w.manager.transform, new Vector3(60, 0, 0)).transform;
			w.manager.map = map;
			road = Exit(w.manager.transform, new Vector3(20, 0, 0), 137);
			road.locked = Obj("Lock", road.transform, road.transform.position);
			road.lockbar = Obj("Bar", road.locked.transform, road.transform.position);
		});
		PlayerLoop.RunFrames(2);
		Assert.False(road.locked.activeSelf);
		p1.transform.position = road.transform.position;
		PlayerLoop.RunFrames(60);
		Assert.True(road.locked.activeSelf);
		Assert.Equal(0, MapManager.targetMap);
		p1.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(2);
		Assert.False(road.locked.activeSelf);

		CharacterSelect.farmer = true;
		p1.transform.position = road.transform.position;
		PlayerLoop.RunFrames(20);
		Assert.True(road.lockbar.transform.localPosition.y > 0);
		Assert.Equal(0, MapManager.targetMap);
		Assert.True(RunUntil(() => MapManager.currentMap == 137, 60));
		Assert.True(road.locked == null);
		NoErrors();
	}
}
