using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// The camp objects the economy's scripts use, built with their real components (art left blank).
static class CampKit
{
	public static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger, string tag)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static GameObject Player(int n, Vector3 at)
	{
		GameObject root = GameObject.Find("Players");
		if (root == null) root = new GameObject("Players");
		GameObject p = Box("Player" + n, at, new Vector3(1, 8, 1), false, "Player");
		p.transform.parent = root.transform;
		p.AddComponent<Rigidbody>();
		return p;
	}

	public class Controlled
	{
		public GameObject player, buildBox, errorSound;
		public BuildSystem build;
		public Survivor survivor;

		public void Joined(GameObject p, Vector3 at)
		{
			player = p;
			player.transform.position = at;
			survivor = player.GetComponent<Survivor>();
			build = survivor.build;
			buildBox = build.gameObject;
		}
	}

	// Player 1 as the host's camp joins it (Return on the keyboard), set at the given spot; the survivor's
	// prefab gets its build menu first (Menu), and extra adds the test's objects to the camp.
	public static Controlled Survivor(Vector3 at, GameObject[] items, Action extra)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Controlled c = new Controlled();
		c.Joined(WorldTest.JoinCamp(Menu(c, items, extra)), at);
		return c;
	}

	// The camp's extra objects: the survivor's build menu on its prefab (L2, LeftShift, opens it; its
	// BuildSystem offers the given items), then extra's.
	public static Action Menu(Controlled c, GameObject[] items, Action extra)
	{
		return () =>
		{
			c.errorSound = WorldTest.Prefab("ErrorSound");
			GameObject survivor = GameObject.Find("PlayerManager").GetComponent<PlayerManager>().characters[1];
			GameObject hud = survivor.GetComponent<Survivor>().hudScript.gameObject;
			GameObject box = WorldTest.Child(hud, "BuildBox");
			box.transform.localPosition = new Vector3(0, 0, 2);
			WorldTest.AddTable(box, "Build.csv");
			BuildSystem build = box.AddComponent<BuildSystem>();
			build.label = WorldTest.Child(box, "Label", typeof(TextMesh)).GetComponent<TextMesh>();
			build.slider = WorldTest.Child(box, "Slider").transform;
			build.selector = WorldTest.Child(box, "Selector").transform;
			build.left = WorldTest.Child(box, "Left");
			build.right = WorldTest.Child(box, "Right");
			build.icons = new GameObject[8];
			for (int i = 0; i < 8; i++) build.icons[i] = WorldTest.Child(box, "Icon" + i);
			build.item = items;
			build.errorSound = c.errorSound;
			box.SetActive(false);
			PlayerHUD h = hud.GetComponent<PlayerHUD>();
			h.buildBox = box;
			h.healthBar = WorldTest.Child(hud, "HealthBar");
			h.resources = WorldTest.Child(hud, "Resources");
			h.resources.AddComponent<PlayerResources>().enabled = false;
			h.compass = WorldTest.Child(hud, "Compass");
			survivor.GetComponent<Survivor>().build = build;
			if (extra != null) extra();
		};
	}

	// R2 on the keyboard, the left mouse button, held for a swing.
	public static void Swing()
	{
		Input.SetMouseButton(0, true);
		PlayerLoop.RunFrames(5);
		Input.SetMouseButton(0, false);
		PlayerLoop.RunFrame();
	}

	public static void Key(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		PlayerLoop.RunFrames(frames);
		Input.SetKey(key, false);
		PlayerLoop.RunFrames(2);
	}

	// The camp's holder of built things and the cameras (their script idle), as the builds look them up.
	public static void World()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (GameObject.Find("WorldConstant") == null)
		{
			GameObject hide = new GameObject("Hide");
			hide.transform.parent = new GameObject("WorldConstant").transform;
			new GameObject("BUILD").transform.parent = hide.transform;
		}
		if (GameObject.Find("Cameras") == null)
			new GameObject("Cameras").AddComponent<CameraPan>().enabled = false;
	}

	// The home: BuildHealth (home) and Home on one object, its menu, lit sign and resource board.
	public static BuildHealth Home(Vector3 at)
	{
		World();
		GameObject h = Box("House", at, new Vector3(4, 8, 4), false, null);
		WorldTest.AddTable(h, "Home.csv", "Build.csv");
		h.AddComponent<Home>();
		BuildHealth b = h.AddComponent<BuildHealth>();
		b.home = true;
		b.options = new GameObject("Options");
		b.options.SetActive(false);
		b.lit = new GameObject("Lit");
		b.lit.SetActive(false);
		b.resources = new GameObject("Board");
		b.destroyed = WorldTest.Prefab("Rubble");
		b.error = WorldTest.Prefab("NotReady");
		b.upgrade = WorldTest.Prefab("House2");
		b.upgradeSound = WorldTest.Prefab("UpgradeSound");
		return b;
	}

	public static TextMesh Text<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name, typeof(TextMesh));
		go.AddComponent<T>();
		return go.GetComponent<TextMesh>();
	}

	// A loose pickup prefab: its script, a body, a trigger (or solid) box and a renderer that blinks.
	public static GameObject Loot(string name, Type script, bool trigger)
	{
		GameObject go = WorldTest.Prefab(name, typeof(Rigidbody), typeof(MeshRenderer), script);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.isTrigger = trigger;
		return go;
	}

	public static CardboardBox Crate(Vector3 at, GameObject loot)
	{
		GameObject go = Box("Crate", at, Vector3.one, false, null);
		CardboardBox box = go.AddComponent<CardboardBox>();
		box.boxcol = go.GetComponent<BoxCollider>();
		// and the trigger that a swing enters
		go.AddComponent<BoxCollider>().isTrigger = true;
		box.boxrb = go.AddComponent<Rigidbody>();
		box.parts = new GameObject("Parts");
		box.parts.transform.parent = go.transform;
		box.brokenbox = new GameObject("Broken");
		box.brokenbox.transform.parent = go.transform;
		box.brokenbox.SetActive(false);
		box.obj = loot;
		return box;
	}

	public class Herd
	{
		public HerdSystem system;
		public GameObject approach, clear, destroyed, saveicon;
	}

	// The herd's clock and banners; its herd holds a spawner of zombies (real ZombieControllers).
	public static Herd HerdSystem()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Herd h = new Herd();
		GameObject fps = new GameObject("FPS", typeof(TextMesh), typeof(MeshRenderer));
		fps.AddComponent<FPSCounter>();
		GameObject game = new GameObject("Game");
		GameObject system = new GameObject("SYSTEM");
		system.transform.parent = game.transform;
		system.AddComponent<SaveLoadUtility>();

		GameObject zombie = WorldTest.Prefab("Zombie", typeof(Rigidbody), typeof(BoxCollider));
		WorldTest.AddTable(zombie, "Zombie.csv");
		ZombieController zc = zombie.AddComponent<ZombieController>();
		zc.blood = WorldTest.Prefab("Blood");
		zc.deadBody = WorldTest.Prefab("Body");
		zc.bone = WorldTest.Prefab("Bone");
		GameObject herd = WorldTest.Prefab("Herd");
		GameObject spawner = new GameObject("Spawner");
		spawner.transform.parent = herd.transform;
		spawner.AddComponent<SpawnHerd>().zombie = zombie;

		GameObject go = new GameObject("HerdSystem");
		WorldTest.AddTable(go, "HerdSystem.csv");
		h.system = go.AddComponent<HerdSystem>();
		h.system.text = new GameObject("Clock", typeof(TextMesh)).GetComponent<TextMesh>();
		h.system.wave = new GameObject("Wave", typeof(TextMesh)).GetComponent<TextMesh>();
		h.system.zombiewave = new GameObject("ZombieWave", typeof(TextMesh)).GetComponent<TextMesh>();
		h.system.waveMarker = new GameObject("Marker");
		h.system.zombies = herd;
		h.system.start = WorldTest.Off("Start");
		h.system.empezar = WorldTest.Off("Empezar");
		h.system.clear = h.clear = WorldTest.Off("Clear");
		h.system.despejado = WorldTest.Off("Despejado");
		h.system.destroyed = h.destroyed = WorldTest.Off("Destroyed");
		h.system.destruido = WorldTest.Off("Destruido");
		h.system.approach = h.approach = WorldTest.Off("Approach");
		h.system.acerca = WorldTest.Off("Acerca");
		h.system.uAttack = WorldTest.Off("UnderAttack");
		h.system.bAtaque = WorldTest.Off("BajoAtaque");
		h.system.saveicon = h.saveicon = WorldTest.Off("Save");
		ObjectiveZoom zoom = new GameObject("Zoom").AddComponent<ObjectiveZoom>();
		zoom.enabled = false;
		h.system.zoom = zoom;
		return h;
	}

	// A built structure (BuildHealth of the given item, Build.csv), its menu and the prefabs it spawns.
	public static BuildHealth Structure(string name, Vector3 at, int item, GameObject move)
	{
		World();
		GameObject go = Box(name, at, new Vector3(2, 2, 1), false, null);
		WorldTest.AddTable(go, "Build.csv");
		BuildHealth b = go.AddComponent<BuildHealth>();
		b.item = item;
		b.options = WorldTest.Off("Options");
		b.options.transform.parent = go.transform;
		b.move = move;
		b.destroyed = WorldTest.Prefab("Rubble");
		b.error = WorldTest.Prefab("Error");
		b.upgrade = WorldTest.Prefab(name + "Up");
		b.upgradeSound = WorldTest.Prefab("UpgradeSound");
		b.needr = WorldTest.Prefab("NeedWood");
		b.needh = WorldTest.Prefab("NeedLevel");
		b.warning = new GameObject("Warning");
		return b;
	}

	public static GameObject Ghost(GameObject build, int item)
	{
		GameObject ghost = WorldTest.Prefab("Ghost", typeof(Rigidbody));
		ghost.AddComponent<BoxCollider>().isTrigger = true;
		Place place = ghost.AddComponent<Place>();
		place.build = build;
		place.item = item;
		return ghost;
	}

}

public class CampTests : WorldTest
{
	// Hold L2, the stick picks the wall, X spawns its ghost "Item1"; X where a CantPlace object
	// touches it does nothing, X elsewhere sets the wall down and pays its cost.
	[Fact]
	public void BuildMenuPicksAWallAndItsGhostIsSetDownAwayFromCantPlace()
	{
		GameObject[] items = new GameObject[18];
		CampKit.Controlled c = CampKit.Survivor(Vector3.zero, items, () =>
		{
			GameObject ghost = Prefab("WallGhost", typeof(Rigidbody));
			BoxCollider col = ghost.AddComponent<BoxCollider>();
			col.isTrigger = true;
			Place place = ghost.AddComponent<Place>();
			place.build = Prefab("Wall");
			place.item = 2;
			items[2] = ghost;
			CampKit.Box("Rocks", new Vector3(0, 0, 2), Vector3.one, false, "CantPlace");
		});
		HerdSystem.time = 100;
		TutorialQuest.objective = 16;
		Home.resource = 20;
		PlayerResources.player1resource = 2;

		Input.SetKey(KeyCode.LeftShift, true);
		PlayerLoop.RunFrames(3);
		Assert.True(c.buildBox.activeSelf);
		Assert.Equal("CORN", c.build.label.text);
		CampKit.Key(KeyCode.D, 2);
		CampKit.Key(KeyCode.D, 2);
		Assert.Equal("WALL", c.build.label.text);
		CampKit.Key(KeyCode.Space, 1);
		Input.SetKey(KeyCode.LeftShift, false);
		PlayerLoop.RunFrames(2);
		Assert.True(Place.placing);
		Assert.Equal(1, Count("Item1"));
		Assert.False(c.buildBox.activeSelf);

		CampKit.Key(KeyCode.Space, 1);
		Assert.Equal(1, Count("Item1"));
		Assert.Equal(0, Count("Wall(Clone)"));

		c.player.transform.position = new Vector3(6, 0, 0);
		PlayerLoop.RunFrames(2);
		CampKit.Key(KeyCode.Space, 1);
		Assert.False(Place.placing);
		Assert.Equal(0, Count("Item1"));
		Assert.Equal(1, Count("Wall(Clone)"));
		Assert.Equal(new Vector3(6, 0, 2), GameObject.Find("Wall(Clone)").transform.position);
		Assert.Equal(0, PlayerResources.player1resource);
		Assert.Equal(17, Home.resource);
	}

	// A player touching the home hands over carried wood and food one unit a tick, its particles
	// flowing meanwhile; the boards show the stock.
	[Fact]
	public void TouchingHomeMovesCarriedWoodAndFoodIntoItsStock()
	{
		BuildHealth home = null;
		TextMesh wood = null, food = null;
		GameObject p = JoinCamp(() =>
		{
			home = CampKit.Home(Vector3.zero);
			wood = CampKit.Text<ResourceCount>("WoodBoard");
			food = CampKit.Text<FoodCount>("FoodBoard");
			GameObject.Find("PlayerManager").GetComponent<PlayerManager>().characters[1].AddComponent<ParticleSystem>();
			new GameObject("Pull").AddComponent<FillHome>().player = 1;
		});
		p.transform.position = new Vector3(10, 0, 0);
		ParticleSystem.EmissionModule flow = p.GetComponent<ParticleSystem>().emission;
		PlayerResources.player1resource = 3;
		PlayerResources.player1rawfood = 2;
		PlayerLoop.RunFrames(2);
		Assert.True(home.lit.activeSelf);
		p.transform.position = new Vector3(2, 0, 0);
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, Home.resource);
		Assert.Equal(1, Home.food);
		PlayerLoop.RunFrame();
		Assert.True(flow.enabled);
		PlayerLoop.RunFrames(12);
		Assert.False(flow.enabled);
		Assert.Equal(0, PlayerResources.player1resource);
		Assert.Equal(0, PlayerResources.player1rawfood);
		Assert.Equal("3", wood.text);
		Assert.Equal("2", food.text);
		Assert.False(home.lit.activeSelf);
	}

	// Home's stock is capped at 9999 wood and 999 food, and never goes below 0.
	[Fact]
	public void HomeStockIsCapped()
	{
		PlayerLoop.Build(() => CampKit.Home(Vector3.zero));
		Home.resource = 12000;
		Home.food = 1500;
		PlayerLoop.RunFrame();
		Assert.Equal(9999, Home.resource);
		Assert.Equal(999, Home.food);
		Home.resource = -4;
		Home.food = -1;
		PlayerLoop.RunFrame();
		Assert.Equal(0, Home.resource);
		Assert.Equal(0, Home.food);
	}

	// The build menu's boards add the stock a player carries to Home's: player 4 sees their own.
	[Fact]
	public void BoardsCountTheMenusOwnPlayersStock()
	{
		TextMesh wood = null, food = null;
		PlayerLoop.Build(() =>
		{
			BuildSystem bs = new GameObject("Menu4").AddComponent<BuildSystem>();
			bs.enabled = false;
			bs.player = 4;
			wood = CampKit.Text<ResourceCount>("WoodBoard");
			food = CampKit.Text<FoodCount>("FoodBoard");
			wood.GetComponent<ResourceCount>().bs = bs;
			food.GetComponent<FoodCount>().bs = bs;
		});
		Home.resource = 10;
		Home.food = 4;
		PlayerResources.player1resource = 100;
		PlayerResources.player4resource = 5;
		PlayerResources.player4rawfood = 3;
		PlayerLoop.RunFrame();
		Assert.Equal("15", wood.text);
		Assert.Equal("7", food.text);
	}

	// A hit on a tree drops a log; the player touching it carries one more wood (metal: ten).
	[Fact]
	public void HittingATreeDropsALogThePlayerPicksUp()
	{
		GameObject p = JoinCamp(() =>
		{
			GameObject log = CampKit.Loot("Log", typeof(WorldResources), false);
			log.GetComponent<WorldResources>().wood = true;
			GameObject tree = CampKit.Box("Tree", new Vector3(0, 0, 0), new Vector3(1, 4, 1), false, "Tree");
			tree.AddComponent<Rigidbody>();
			tree.transform.parent = new GameObject("Pine").transform;
			tree.AddComponent<TreeLog>().tree = log;
			GameObject metal = CampKit.Loot("Scrap", typeof(WorldResources), false);
			metal.GetComponent<WorldResources>().metal = true;
			UnityEngine.Object.Instantiate(metal, new Vector3(0, 0, 20), Quaternion.identity);
		});
		// in front of the tree, facing it; a swing (R2, the mouse) reaches it
		p.transform.position = new Vector3(0, 0, -1.3f);
		PlayerLoop.RunFrames(2);
		Assert.Equal(0, Count("Log(Clone)"));
		CampKit.Swing();
		Assert.Null(GameObject.Find("Tree"));
		Assert.Equal(1, Count("Log(Clone)"));
		p.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(3);
		Assert.Equal(0, Count("Log(Clone)"));
		Assert.Equal(1, PlayerResources.player1resource);
		p.transform.position = GameObject.Find("Scrap(Clone)").transform.position;
		PlayerLoop.RunFrames(2);
		Assert.Equal(11, PlayerResources.player1resource);
	}

	// Smashing a box drops its loot; touching food, a bone and a bullet adds to the player's stock.
	[Fact]
	public void SmashedBoxDropsFoodAndTouchingLootAddsToStock()
	{
		CardboardBox box = null;
		GameObject p = JoinCamp(() =>
		{
			box = CampKit.Crate(Vector3.zero, CampKit.Loot("Can", typeof(Food), true));
			UnityEngine.Object.Instantiate(CampKit.Loot("Bone", typeof(Bone), true), new Vector3(0, 0, 20), Quaternion.identity);
			UnityEngine.Object.Instantiate(CampKit.Loot("Shell", typeof(BulletPickup), true), new Vector3(0, 0, 20), Quaternion.identity);
		});
		p.transform.position = new Vector3(0, 0, -1.3f);
		PlayerLoop.RunFrame();
		CampKit.Swing();
		Assert.Equal(3, Count("Can(Clone)"));
		Assert.True(box.brokenbox.activeSelf);
		Assert.False(box.parts.activeSelf);
		// the loot pops up (no ground here to land on): the player goes to each piece
		foreach (Food can in UnityEngine.Object.FindObjectsOfType<Food>())
		{
			if (can == null) continue;
			p.transform.position = can.transform.position;
			PlayerLoop.RunFrames(2);
		}
		Assert.Equal(0, Count("Can(Clone)"));
		Assert.Equal(3, PlayerResources.player1rawfood);
		foreach (string loot in new string[] { "Bone(Clone)", "Shell(Clone)" })
		{
			if (GameObject.Find(loot) == null) continue;
			p.transform.position = GameObject.Find(loot).transform.position;
			PlayerLoop.RunFrames(2);
		}
		Assert.Equal(1, PlayerResources.bones);
		// the carried bullet goes into the survivor's gun
		Assert.True(RunUntil(() => PlayerResources.player1loadedbullet == 1, 30));
		Assert.Equal(0, PlayerResources.player1maxbullet);
	}

	// A box gives more for a harder hit and less at a higher home level for a light one.
	[Fact]
	public void BoxLootDependsOnHitAndHomeLevel()
	{
		Home.level = 2;
		PlayerLoop.Build(() =>
		{
			CampKit.Crate(Vector3.zero, CampKit.Loot("Can", typeof(Food), true));
			CampKit.Crate(new Vector3(0, 0, 30), CampKit.Loot("Nut", typeof(Food), true));
		});
		PlayerLoop.RunFrame();
		PlayerLoop.Build(() =>
		{
			CampKit.Box("Bat", new Vector3(0.8f, 0, 0), Vector3.one, false, "Attack_Max");
			CampKit.Box("Fist", new Vector3(0.8f, 0, 30), Vector3.one, false, "Attack_Low");
		});
		PlayerLoop.RunFrames(2);
		Assert.Equal(4, Count("Can(Clone)"));
		Assert.Equal(2, Count("Nut(Clone)"));
	}

	// A timed pickup left lying blinks after its time and then goes.
	[Fact]
	public void TimedPickupBlinksAndExpires()
	{
		GameObject can = null;
		PlayerLoop.Build(() =>
		{
			can = UnityEngine.Object.Instantiate(CampKit.Loot("Can", typeof(Pickup), true), Vector3.zero, Quaternion.identity);
			can.GetComponent<Pickup>().timeOut = 1f;
		});
		Renderer r = can.GetComponent<Renderer>();
		bool blinked = false;
		Assert.True(RunUntil(() => { blinked |= !r.enabled; return can == null; }, 400));
		Assert.True(blinked);
		Assert.True(Time.time > 1f + 20 * 0.2f);
	}

	// The wave clock counts down; under 15 s the herd comes; killing it all raises the level,
	// restores the clock and shows the save icon on the way to the autosave.
	[Fact]
	public void HerdWaveComesAndKillingItRaisesTheLevel()
	{
		CampKit.Herd h = null;
		TextMesh count = null;
		Game.newGame = true;
		TutorialQuest.objective = 27;
		TutorialQuest.finished = true;
		Game.saveA = true;
		MapChooser.player1Dead = false;
		PlayerLoop.Build(() =>
		{
			h = CampKit.HerdSystem();
			count = CampKit.Text<ZomCount>("ZomCount");
			CampKit.Box("Spikes", Vector3.zero, new Vector3(60, 10, 60), false, "Attack_Max");
		});
		PlayerLoop.RunFrames(50);
		Assert.Equal("179", h.system.text.text);
		Assert.Equal("2", count.text);
		Assert.Equal(0, Count("Herd(Clone)"));
		HerdSystem.time = 15.1f;
		Assert.True(RunUntil(() => h.approach.activeSelf, 20));
		Assert.Equal(1, Count("Herd(Clone)"));
		Assert.True(RunUntil(() => h.clear.activeSelf, 200));
		Assert.Equal(2, HerdSystem.level);
		Assert.Equal(180f, HerdSystem.time);
		Assert.Equal("4", count.text);
		Assert.True(RunUntil(() => h.saveicon.activeSelf, 400));
	}

	// A bitten home shows its danger sign and shorter bar; destroyed, it fails the wave: after the banner the herd starts over and everyone is sent home.
	[Fact]
	public void DestroyedHomeFailsTheWave()
	{
		CampKit.Herd h = null;
		BuildHealth home = null;
		GameObject danger = null, bar = null;
		Game.newGame = true;
		TutorialQuest.objective = 27;
		MapManager.targetMap = 3;
		MapChooser.player1Dead = false;
		PlayerLoop.Build(() =>
		{
			h = CampKit.HerdSystem();
			home = CampKit.Home(new Vector3(50, 0, 0));
			danger = new GameObject("Danger");
			danger.SetActive(false);
			new GameObject("HouseUI").AddComponent<HouseDanger>().danger = danger;
			bar = new GameObject("HouseBar");
			new GameObject("HouseHealth").AddComponent<HouseHealth>().health = bar;
			GameObject bite = CampKit.Box("Bite", new Vector3(52, 0, 0), Vector3.one, true, "Bite");
			bite.AddComponent<Rigidbody>();
		});
		HerdSystem.level = 3;
		HerdSystem.time = 5;
		Assert.True(RunUntil(() => danger.activeSelf, 20));
		Assert.Equal(0.07f * 2 / 3, bar.transform.localScale.x, 4);
		Assert.True(RunUntil(() => h.destroyed.activeSelf, 400));
		Assert.Null(GameObject.Find("Home"));
		Assert.Equal(1, Count("Rubble(Clone)"));
		Assert.True(RunUntil(() => !h.destroyed.activeSelf, 200));
		Assert.Equal(1, HerdSystem.level);
		Assert.Equal(180f, HerdSystem.time);
		Assert.Equal(0, MapManager.targetMap);
		Assert.True(MapChooser.player1Dead && MapChooser.player4Dead);
	}

	// Touching a wall shows its menu; Circle upgrades it and pays; Square refunds another wall
	// and hands its player a ghost to move it.
	[Fact]
	public void WallMenuUpgradesAndRefundsIntoAMove()
	{
		BuildHealth a = null;
		CampKit.Controlled c = CampKit.Survivor(Vector3.zero, new GameObject[18], () =>
		{
			a = CampKit.Structure("Wall", new Vector3(0, 0, 0.9f), 5, null);
			CampKit.Structure("Wall", new Vector3(10, 0, 0.9f), 5, CampKit.Ghost(Prefab("Wall"), 2));
		});
		HerdSystem.time = 100;
		TutorialQuest.objective = 22;
		Home.resource = 20;
		PlayerLoop.RunFrames(3);
		Assert.True(a.options.activeSelf);
		CampKit.Key(KeyCode.E, 1);
		Assert.Equal(1, Count("WallUp(Clone)"));
		Assert.Equal(1, Count("Item5"));
		Assert.Equal(10, Home.resource);
		Assert.Equal(1, TutorialQuest.upgraded);

		c.player.transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunFrames(3);
		CampKit.Key(KeyCode.Q, 1);
		Assert.Equal(0, Count("Item5"));
		Assert.Equal(15, Home.resource);
		Assert.Equal(1, Count("Item1"));
		Assert.True(Place.placing);
	}

	// An upgrade needs the wall's home level, then the stock; else a warning and the error sound.
	[Fact]
	public void UpgradeIsGatedByHomeLevelThenStock()
	{
		CampKit.Survivor(Vector3.zero, new GameObject[18], () => CampKit.Structure("Reinforced", new Vector3(0, 0, 0.9f), 7, null));
		HerdSystem.time = 100;
		TutorialQuest.objective = 22;
		Home.resource = 100;
		PlayerLoop.RunFrames(3);
		CampKit.Key(KeyCode.E, 1);
		Assert.Equal(1, Count("NeedLevel(Clone)"));
		Assert.Equal(1, Count("Error(Clone)"));
		Home.level = 2;
		Home.resource = 19;
		CampKit.Key(KeyCode.E, 1);
		Assert.Equal(1, Count("NeedWood(Clone)"));
		Assert.Equal(0, Count("ReinforcedUp(Clone)"));
		Assert.Equal(0, TutorialQuest.upgraded);
		Home.resource = 20;
		CampKit.Key(KeyCode.E, 1);
		Assert.Equal(1, Count("ReinforcedUp(Clone)"));
		Assert.Equal(0, Home.resource);
		Assert.Equal(1, TutorialQuest.upgraded);
	}

	// A tower whose upgrade can't be paid keeps its guard, who leaves a body when the tower falls.
	[Fact]
	public void ATowerWhoseUpgradeFailsKeepsItsGuard()
	{
		CharacterSelect.sheriff = true;
		BuildHealth tower = null;
		CampKit.Survivor(Vector3.zero, new GameObject[18], () =>
		{
			tower = CampKit.Structure("Tower", new Vector3(0, 0, 0.9f), 13, null);
			tower.tower = true;
			GameObject guard = Prefab("Guard", typeof(SphereCollider), typeof(SurvivorAnim), typeof(TowerNPC));
			guard.GetComponent<TowerNPC>().character = 1;
			guard.GetComponent<TowerNPC>().cooldown = 1;
			guard.GetComponent<TowerNPC>().anim = guard.GetComponent<SurvivorAnim>();
			guard.GetComponent<TowerNPC>().body = Prefab("Body");
			tower.survivors = new GameObject[] { null, guard };
		});
		HerdSystem.time = 100;
		TutorialQuest.objective = 22;
		PlayerLoop.RunFrames(3);
		Assert.Equal(1, Count("Guard(Clone)"));
		CampKit.Key(KeyCode.E, 1);
		Assert.Equal(1, Count("Error(Clone)"));
		UnityEngine.Object.Destroy(tower.gameObject);
		PlayerLoop.RunFrames(2);
		Assert.Equal(0, Count("Guard(Clone)"));
		Assert.Equal(1, Count("Body(Clone)"));
	}

	// Upgrading the tent raises Home's level; the new home stands with six health.
	[Fact]
	public void HomeUpgradeRaisesTheLevel()
	{
		BuildHealth tent = null;
		CampKit.Survivor(new Vector3(0, 0, -2.5f), new GameObject[18], () =>
		{
			tent = CampKit.Home(Vector3.zero);
			tent.item = 20;
			tent.upgrade = CampKit.Home(Vector3.zero).gameObject;
			tent.upgrade.transform.parent = Prefabs();
		});
		HerdSystem.time = 100;
		TutorialQuest.objective = 22;
		Home.resource = 500;
		PlayerLoop.RunFrames(3);
		CampKit.Key(KeyCode.E, 1);
		PlayerLoop.RunFrames(2);
		Assert.Equal(2, Home.level);
		Assert.Equal(6f, Home.healthMax);
		Assert.Equal(6f, Home.health);
		Assert.True(Home.resource < 500);
	}

	// A wall hurt during a wave stands at full health again once the next countdown runs.
	[Fact]
	public void WallHealthIsFullAgainBetweenWaves()
	{
		BuildHealth wall = null;
		PlayerLoop.Build(() =>
		{
			wall = CampKit.Structure("Wall", Vector3.zero, 5, null);
			GameObject bite = CampKit.Box("Bite", new Vector3(0.5f, 0, 0), Vector3.one, true, "Bite");
			bite.AddComponent<Rigidbody>();
		});
		TutorialQuest.objective = 30;
		HerdSystem.time = 5;
		PlayerLoop.RunFrames(3);
		Assert.Equal(4f, wall.health);
		UnityEngine.Object.Destroy(GameObject.Find("Bite"));
		HerdSystem.time = 180;
		PlayerLoop.RunFrames(3);
		Assert.Equal(5f, wall.health);
	}

	// Past objective 23 a hurt player at the fire eats with Square, carried food first, then the
	// home's, and heals three a meal; at full health its menu closes and Square does nothing; away from it an arrow points there while health is low.
	[Fact]
	public void HurtPlayerEatsAtTheCampfireAndHeals()
	{
		Campfire fire = null;
		CampKit.Controlled c = CampKit.Survivor(new Vector3(10, 0, 0), new GameObject[18], () =>
		{
			GameObject go = CampKit.Box("Campfire", Vector3.zero, new Vector3(2, 2, 2), true, "Fire");
			fire = go.AddComponent<Campfire>();
			fire.options = new GameObject("Eat");
			fire.error = Prefab("Error");
			fire.fire = new GameObject("Flames");
			fire.lit = new GameObject("Glow", typeof(Light));
			fire.arrow = new GameObject("Arrow");
			fire.soup = new GameObject("Soup").transform;
		});
		c.survivor.deathScript.health = 6;
		TutorialQuest.objective = 23;
		Home.food = 5;
		PlayerResources.player1rawfood = 1;
		c.player.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(3);
		Assert.False(fire.options.activeSelf);
		TutorialQuest.objective = 24;
		c.player.transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunFrames(3);
		Assert.True(fire.arrow.activeSelf);
		c.player.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(3);
		Assert.True(fire.options.activeSelf);
		CampKit.Key(KeyCode.Q, 1);
		Assert.Equal(9f, PlayerResources.player1health);
		Assert.Equal(0, PlayerResources.player1rawfood);
		Assert.Equal(5, Home.food);
		CampKit.Key(KeyCode.Q, 1);
		Assert.Equal(12f, PlayerResources.player1health);
		Assert.Equal(4, Home.food);
		Assert.False(fire.options.activeSelf);
		CampKit.Key(KeyCode.Q, 1);
		Assert.Equal(0, Count("Error(Clone)"));
		Assert.Equal(4, Home.food);
	}

	// A tower with an unlocked survivor gets its gunner, who fires at a zombie in range; a mine's
	// blast grows and goes; a door a zombie hits shuts hard on its spring.
	[Fact]
	public void DefencesActOnZombies()
	{
		Explosion blast = null;
		HingeJoint hinge = null;
		CharacterSelect.sheriff = true;
		PlayerLoop.Build(() =>
		{
			GameObject npc = Prefab("Sheriff", typeof(Rigidbody));
			npc.AddComponent<SphereCollider>().isTrigger = true;
			TowerNPC gunner = npc.AddComponent<TowerNPC>();
			gunner.cooldown = 0.5f;
			gunner.detectDistance = 8;
			gunner.anim = npc.AddComponent<SurvivorAnim>();
			gunner.anim.enabled = false;
			gunner.bullet = Prefab("Bullet");
			gunner.sound = Prefab("Shot");
			gunner.flash = Prefab("Flash");
			gunner.gun = new GameObject("Gun");
			gunner.gun.transform.parent = npc.transform;
			BuildHealth tower = CampKit.Structure("Tower", Vector3.zero, 13, null);
			tower.tower = true;
			tower.survivors = new GameObject[12];
			tower.survivors[1] = npc;

			GameObject door = CampKit.Box("Door", new Vector3(40, 0, 0), new Vector3(2, 2, 0.2f), false, null);
			hinge = door.AddComponent<HingeJoint>();
			door.AddComponent<CloseDoor>();

			GameObject mine = new GameObject("Blast", typeof(SphereCollider));
			mine.transform.position = new Vector3(-40, 0, 0);
			blast = mine.AddComponent<Explosion>();
			blast.sound = Prefab("Boom");
		});
		PlayerLoop.RunFrames(6);
		Assert.True(BuildHealth.sheriff);
		GameObject sheriff = GameObject.Find("Sheriff(Clone)");
		Assert.Equal(5.5f, sheriff.transform.position.y);
		Assert.Equal(0, Count("Bullet(Clone)"));
		Assert.True(blast.GetComponent<SphereCollider>().radius >= 5f);
		Assert.Equal(1, Count("Boom(Clone)"));
		PlayerLoop.RunFrames(20);
		Assert.Null(GameObject.Find("Blast"));

		PlayerLoop.Build(() =>
		{
			GameObject z = CampKit.Box("Walker", new Vector3(5, 0, 0), new Vector3(1, 4, 1), false, "Zombie");
			z.AddComponent<Rigidbody>();
			GameObject z2 = CampKit.Box("Walker", new Vector3(40, 0, 0.5f), new Vector3(1, 4, 1), false, "Zombie");
			z2.AddComponent<Rigidbody>();
		});
		PlayerLoop.RunFrames(30);
		Assert.True(Count("Bullet(Clone)") >= 1);
		Assert.True(hinge.useSpring);
		Assert.Equal(250f, hinge.spring.spring);
	}

	// A new game's tutorial in the host's camp: the opening walks the survivor up to the guide (his
	// TutorialQuest and its words in his dialog), player 1 joins with Return and does what each objective
	// asks, to its end, which marks the tutorial finished (and so lets the game save).
	// Player 1 at the spot holds the build button, moves the menu by the key, checks the item shown, and X
	// spawns its ghost; the caller's next X sets it down.
	static void BuildFromMenu(CampKit.Controlled c, Vector3 at, KeyCode move, int moves, string label)
	{
		c.player.transform.position = at;
		Input.SetKey(KeyCode.LeftShift, true);
		PlayerLoop.RunFrames(3);
		for (int k = 0; k < moves; k++) CampKit.Key(move, 2);
		Assert.Equal(label, c.build.label.text);
		CampKit.Key(KeyCode.Space, 1);
		Input.SetKey(KeyCode.LeftShift, false);
		PlayerLoop.RunFrames(2);
	}

	[Fact]
	public void TutorialWalksFromFollowMeToFinished()
	{
		TutorialQuest quest = null;
		GameObject[] items = new GameObject[18], zombies = new GameObject[6];
		CampKit.Controlled c = new CampKit.Controlled();
		Cutscene.started = false;
		Game.newGame = true;
		LoadCamp(CampKit.Menu(c, items, () =>
		{
			GameObject guide = GameObject.Find("/Cutscene/MountainMan");
			guide.AddComponent<BoxCollider>(); // his body, for the feral to touch
			quest = guide.AddComponent<TutorialQuest>();
			quest.text = Child(guide.GetComponent<TutorialNPC>().dialog, "Says", typeof(TextMesh)).GetComponent<TextMesh>();
			quest.body = Prefab("Body");
			quest.blood = Prefab("Blood");
			quest.saved = Prefab("Saved");
			quest.bulletBox = Off("BulletBox");
			quest.buttonoverlay = Off("Overlay");
			quest.buildhud = Off("BuildHud");
			quest.attackhud = Off("AttackHud");
			quest.shoothud = Off("ShootHud");
			quest.placehud = Off("PlaceHud");
			for (int i = 0; i < 6; i++)
			{
				zombies[i] = new Fighters().Zombie(new Vector3(-30, 0, 5 * i)).gameObject;
				zombies[i].SetActive(false);
			}
			quest.zombie = zombies;
			// the wall as built: a structure (BuildHealth) the player can upgrade
			BuildHealth wall = CampKit.Structure("Wood_Fence_Build", Vector3.zero, 5, null);
			wall.gameObject.AddComponent<Rigidbody>();
			wall.transform.parent = Prefabs();
			items[2] = CampKit.Ghost(wall.gameObject, 2);
			GameObject spike = Prefab("Spikes");
			spike.AddComponent<TutorialObjectives>().spike = true;
			items[5] = CampKit.Ghost(spike, 5);
			CampKit.Home(new Vector3(0, 0, -20));
			for (int i = 0; i < 3; i++)
			{
				GameObject gap = CampKit.Box("Gap", new Vector3(20 + 10 * i, 0, -3), Vector3.one, true, null);
				gap.transform.parent = new GameObject("Opening").transform;
				gap.AddComponent<TutorialObjectives>().fence = true;
			}
			GameObject metal = CampKit.Loot("Scrap", typeof(WorldResources), false);
			metal.GetComponent<WorldResources>().metal = true;
			for (int i = 0; i < 11; i++) UnityEngine.Object.Instantiate(metal, new Vector3(-40, 0, 10 * i), Quaternion.identity);
			GameObject food = CampKit.Loot("Scraps", typeof(Food), true);
			food.AddComponent<TutorialObjectives>().trap = true;
			// the bin, a trigger the survivor's blade breaks
			CampKit.Crate(new Vector3(-20, 0, 0), food).boxcol.isTrigger = true;
		}));
		TextMesh says = quest.text;
		Input.SetAxis("P1_Horizontal", 1);
		Assert.True(RunUntil(() => TutorialQuest.started, 60));
		Input.SetAxis("P1_Horizontal", 0);
		Assert.Equal("Quick, Follow Me!", says.text);
		Assert.True(says.gameObject.activeInHierarchy);
		Assert.True(RunUntil(() => TutorialQuest.objective == 5, 600));
		Assert.True(Cutscene.started);
		PlayerLoop.RunFrame();
		Assert.Equal("Join Me when\nyou're ready", says.text);

		CampKit.Key(KeyCode.Return, 1);
		c.Joined(Player(1), Player(1).transform.position);
		GameObject p = c.player;
		Assert.Equal(9, TutorialQuest.objective);
		Assert.Equal("Welcome to\nmy camp", says.text);
		Assert.True(zombies[0].activeSelf);
		Assert.True(RunUntil(() => TutorialQuest.objective == 12, 1200));
		PlayerLoop.RunFrame();
		Assert.Equal("KILL THE BASTARDS!", says.text);
		// the player goes to each walker and swings (R2, the mouse) till it falls
		Input.SetMouseButton(0, true);
		foreach (GameObject z in zombies)
			Assert.True(RunUntil(() => { if (z) p.transform.position = z.transform.position; return z == null; }, 300));
		Input.SetMouseButton(0, false);
		Assert.True(RunUntil(() => TutorialQuest.objective == 13, 3));
		PlayerLoop.RunFrame();
		Assert.Equal("Lets Collect some wood\nto repair the walls", says.text);

		// five scraps of metal, ten wood each; the player goes to each
		for (int i = 0; i < 5; i++)
		{
			p.transform.position = GameObject.Find("Scrap(Clone)").transform.position;
			PlayerLoop.RunFrames(2);
		}
		Assert.True(RunUntil(() => TutorialQuest.objective == 15, 3));
		PlayerLoop.RunFrame();
		Assert.Equal("Ok Now Store the\nwood at the house\nfor safekeeping", says.text);
		p.transform.position = new Vector3(0, 0, -17.5f);
		Assert.True(RunUntil(() => TutorialQuest.objective == 16, 300));
		Assert.True(RunUntil(() => TutorialQuest.objective == 17, 300));
		PlayerLoop.RunFrame();
		Assert.Equal("Hold the Build button\nand navigate to wall", says.text);

		// three walls from the build menu, set down in the three openings
		for (int i = 0; i < 3; i++)
		{
			BuildFromMenu(c, new Vector3(20 + 10 * i, 0, -5), KeyCode.D, i == 0 ? 2 : 0, "WALL");
			if (i == 0) Assert.Equal("Place at the opening", says.text);
			CampKit.Key(KeyCode.Space, 1);
		}
		Assert.Equal(20, TutorialQuest.objective);
		PlayerLoop.RunFrame();
		Assert.Equal("Build 4\nspikes anywhere\naround the camp", says.text);
		for (int i = 0; i < 4; i++)
		{
			BuildFromMenu(c, new Vector3(20 + 5 * i, 0, 10), KeyCode.D, i == 0 ? 3 : 0, "SPIKES");
			CampKit.Key(KeyCode.Space, 1);
		}
		Assert.Equal(21, TutorialQuest.objective);
		Assert.Equal(15, Home.resource);
		Assert.Equal("Collect 35 pieces\nof wood\nfrom the trees", says.text);
		// six more scraps: for the walls' upgrades too
		for (int i = 0; i < 6; i++)
		{
			p.transform.position = GameObject.Find("Scrap(Clone)").transform.position;
			PlayerLoop.RunFrames(2);
		}
		Assert.Equal(22, TutorialQuest.objective);
		PlayerLoop.RunFrame();
		Assert.Equal("Upgrade some walls", says.text);

		// three more walls, then Circle (E) at each of the six upgrades it
		for (int i = 0; i < 3; i++)
		{
			BuildFromMenu(c, new Vector3(20 + 10 * i, 0, 20), KeyCode.A, i == 0 ? 3 : 0, "WALL");
			CampKit.Key(KeyCode.Space, 1);
		}
		Assert.Equal(6, Count("Item5"));
		foreach (BuildHealth built in UnityEngine.Object.FindObjectsOfType<BuildHealth>())
		{
			if (built.home) continue;
			p.transform.position = built.transform.position + new Vector3(0, 0, -0.9f);
			PlayerLoop.RunFrames(3);
			CampKit.Key(KeyCode.E, 1);
		}
		Assert.Equal(6, Count("Wood_Fence_BuildUp(Clone)"));
		Assert.True(RunUntil(() => TutorialQuest.objective == 24, 300));
		// no script raises player1health (the fire only feeds), and the herd's clock and the truck's gas are
		// the herd's and the street car's: set as they would be
		PlayerResources.player1health = 12;
		Assert.True(RunUntil(() => TutorialQuest.objective == 26, 3));
		Assert.True(quest.bulletBox.activeSelf);
		// a bullet from the box, carried: the survivor's gun loads it
		PlayerResources.player1maxbullet = 1;
		Assert.True(RunUntil(() => TutorialQuest.shoot, 30));
		PlayerLoop.RunFrame();
		Assert.Equal("Try shooting those\nbottles without moving", says.text);
		for (int i = 0; i < 4; i++)
		{
			GameObject bottle = new GameObject("Bottle");
			bottle.AddComponent<TutorialObjectives>().bottles = true;
			UnityEngine.Object.Destroy(bottle);
		}
		Assert.True(RunUntil(() => TutorialQuest.objective == 27, 3));

		// the herd's second level moves him on only with the player near him
		Vector3 near = quest.transform.position + new Vector3(0, 0, -3);
		p.transform.position = near + new Vector3(0, 0, -60);
		HerdSystem.level = 2;
		PlayerLoop.RunFrames(3);
		Assert.Equal(27, TutorialQuest.objective);
		p.transform.position = near;
		Assert.True(RunUntil(() => TutorialQuest.objective == 28, 3));
		Assert.True(RunUntil(() => { p.transform.position = quest.transform.position + new Vector3(0, 0, -3); return TutorialQuest.objective == 33; }, 1500));
		PlayerLoop.RunFrame();
		Assert.Equal("You can find some\nfood in these bins", says.text);

		// a swing (R2, the mouse) at the bin empties it
		p.transform.position = new Vector3(-19.2f, 0, 0);
		PlayerLoop.RunFrame();
		Assert.Equal(33, TutorialQuest.objective);
		Input.SetMouseButton(0, true);
		Assert.True(RunUntil(() => TutorialQuest.objective == 35, 30));
		Input.SetMouseButton(0, false);
		PlayerLoop.RunFrame();
		Assert.Equal("Collect some gas\nfor your truck", says.text);
		TutorialQuest.gas = true;
		Assert.True(RunUntil(() => TutorialQuest.objective == 36, 3));
		Assert.False(TutorialQuest.finished);
		PlayerLoop.Build(() => CampKit.Box("Feral", quest.transform.position, Vector3.one, false, "Zombie").AddComponent<Rigidbody>());
		Assert.True(RunUntil(() => TutorialQuest.finished, 10));
		Assert.Equal(38, TutorialQuest.objective);
		Assert.Equal(1, Count("Body(Clone)"));
	}

	// The build menu lets an item out only with its stock and tutorial progress, else the error plays;
	// corn costs food, and its ghost pays from the food carried before the home's.
	[Fact]
	public void BuildMenuGatesByStockAndProgressAndCornCostsFood()
	{
		GameObject[] items = new GameObject[18];
		CampKit.Controlled c = CampKit.Survivor(Vector3.zero, items, () =>
		{
			items[0] = CampKit.Ghost(Prefab("Corn"), 0);
			items[5] = CampKit.Ghost(Prefab("Spikes"), 5);
		});
		HerdSystem.time = 100;
		TutorialQuest.objective = 20;
		Home.resource = 100;
		Home.food = 4;
		PlayerResources.player1rawfood = 2;
		Input.SetKey(KeyCode.LeftShift, true);
		PlayerLoop.RunFrames(3);
		CampKit.Key(KeyCode.Space, 1);
		Assert.Equal(1, Count("ErrorSound(Clone)"));
		Assert.False(Place.placing);
		TutorialQuest.objective = 21;
		CampKit.Key(KeyCode.Space, 1);
		Assert.True(Place.placing);
		Input.SetKey(KeyCode.LeftShift, false);
		PlayerLoop.RunFrames(2);
		CampKit.Key(KeyCode.Space, 1);
		Assert.Equal(1, Count("Corn(Clone)"));
		Assert.Equal(0, PlayerResources.player1rawfood);
		Assert.Equal(1, Home.food);

		Home.resource = 4;
		Input.SetKey(KeyCode.LeftShift, true);
		PlayerLoop.RunFrames(3);
		c.build.selected = 5;
		CampKit.Key(KeyCode.Space, 1);
		Assert.Equal(2, Count("ErrorSound(Clone)"));
		Assert.False(Place.placing);
	}

	// The herd grows with the players (start amount x players x level); the clock runs slower at a
	// higher home level (fewer speed arrows show); a bitten home shows "under attack" away from home for ten seconds.
	[Fact]
	public void HerdSizeClockAndUnderAttackBanner()
	{
		CampKit.Herd h = null;
		Game.newGame = true;
		TutorialQuest.objective = 27;
		MapChooser.player1Dead = false;
		PlayerManager.playersactive = 2;
		MapManager.currentMap = 4;
		Home.started = true;
		Home.level = 2;
		SpeedMarkers speed = null;
		PlayerLoop.Build(() =>
		{
			h = CampKit.HerdSystem();
			CampKit.Home(new Vector3(50, 0, 0));
			speed = new GameObject("Speed").AddComponent<SpeedMarkers>();
			speed.arrow = new GameObject("Arrow1");
			speed.arrow2 = new GameObject("Arrow2");
			speed.arrow3 = new GameObject("Arrow3");
		});
		PlayerLoop.RunFrames(100);
		Assert.Equal(4, HerdSystem.zomAmount);
		Assert.False(speed.arrow.activeSelf);
		Assert.True(speed.arrow2.activeSelf && speed.arrow3.activeSelf);
		Assert.Equal(180f - 100 * 0.02f * 0.75f, HerdSystem.time, 3);
		PlayerLoop.Build(() =>
		{
			GameObject bite = CampKit.Box("Bite", new Vector3(52, 0, 0), Vector3.one, true, "Bite");
			bite.AddComponent<Rigidbody>();
		});
		PlayerLoop.RunFrames(2);
		UnityEngine.Object.Destroy(GameObject.Find("Bite"));
		Assert.True(h.system.uAttack.activeSelf);
		Assert.Equal(5f, Home.health);
		PlayerLoop.RunFrames(400);
		Assert.True(h.system.uAttack.activeSelf);
		PlayerLoop.RunFrames(120);
		Assert.False(h.system.uAttack.activeSelf);
	}

	// While the herd attacks (clock at 15 s or less) L2 opens no build menu: the HUD says why.
	[Fact]
	public void NoBuildingWhileTheHerdAttacks()
	{
		UnderAttack notice = null;
		CampKit.Controlled c = CampKit.Survivor(Vector3.zero, new GameObject[18], null);
		PlayerLoop.Build(() =>
		{
			notice = new GameObject("Notice").AddComponent<UnderAttack>();
			notice.attack = new GameObject("Attack");
			notice.box = new GameObject("Box");
			notice.player = c.survivor.hudScript;
		});
		HerdSystem.time = 10;
		Input.SetKey(KeyCode.LeftShift, true);
		PlayerLoop.RunFrames(3);
		Assert.False(c.buildBox.activeSelf);
		Assert.True(notice.box.activeSelf);
		Assert.True(notice.attack.activeSelf);
		HerdSystem.time = 100;
		PlayerLoop.RunFrames(2);
		Assert.True(c.buildBox.activeSelf);
		Assert.False(notice.box.activeSelf);
	}

	// A trap's menu on touch: Circle lifts it into a ghost to move; zombies wear a trap down to its
	// wreck; one set down on a CantPlace spot goes.
	[Fact]
	public void TrapMovesOnCircleAndBreaksUnderZombies()
	{
		Trap near = null, worn = null;
		CampKit.Survivor(Vector3.zero, new GameObject[18], () =>
		{
			GameObject ghost = CampKit.Ghost(Prefab("TrapBuild"), 6);
			GameObject wreck = Prefab("Wreck");
			Vector3[] at = { new Vector3(0, 0, 0.9f), new Vector3(20, 0, 0), new Vector3(40, 0, 0) };
			Trap[] traps = new Trap[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject t = CampKit.Box("Trap", at[i], Vector3.one, false, null);
				t.AddComponent<Rigidbody>();
				traps[i] = t.AddComponent<Trap>();
				traps[i].options = new GameObject("Options");
				traps[i].options.transform.parent = t.transform;
				traps[i].move = ghost;
				traps[i].destroyed = wreck;
			}
			near = traps[0];
			worn = traps[1];
			worn.health = 0.5f;
			CampKit.Box("Rocks", at[2], Vector3.one, false, "CantPlace");
		});
		PlayerLoop.RunFrames(3);
		Assert.True(near.options.activeSelf);
		Assert.Equal(2, Count("Trap"));
		CampKit.Key(KeyCode.E, 1);
		Assert.True(near == null);
		Assert.Equal(1, Count("Item1"));
		Assert.True(Place.placing);

		PlayerLoop.Build(() => CampKit.Box("Walker", new Vector3(20.5f, 0, 0), Vector3.one, false, "Zombie"));
		PlayerLoop.RunFrames(2);
		Assert.True(worn == null);
		Assert.Equal(1, Count("Wreck(Clone)"));
	}

	// A new game turns each tree placeholder into a tree; a felled tree leaves its stump, which goes
	// when something that can't be built over lands on it.
	[Fact]
	public void PlaceholdersGrowTreesAndStumpsClearUnderCantPlace()
	{
		Game.newGame = true;
		PlayerLoop.Build(() =>
		{
			GameObject tree = Prefab("Pine");
			RandomTree spot = new GameObject("Spot").AddComponent<RandomTree>();
			spot.transform.parent = new GameObject("Forest").transform;
			spot.tree = new GameObject[] { tree, tree };
			spot.mushroom = Prefab("Mushroom");
			GameObject stump = Prefab("Stump", typeof(Rigidbody), typeof(BoxCollider));
			stump.AddComponent<DeleteStump>();
			GameObject felled = new GameObject("Felled");
			felled.transform.position = new Vector3(10, 0, 0);
			felled.AddComponent<LeaveStump>().stump = stump;
		});
		PlayerLoop.RunFrames(2);
		Assert.Null(GameObject.Find("Spot"));
		Assert.Equal("Forest", GameObject.Find("Tree").transform.parent.name);
		Assert.Equal(1, Count("Stump(Clone)"));
		PlayerLoop.Build(() => CampKit.Box("Wall", new Vector3(10, 0, 0), Vector3.one, false, "CantPlace"));
		PlayerLoop.RunFrames(2);
		Assert.Equal(0, Count("Stump(Clone)"));
	}
}
