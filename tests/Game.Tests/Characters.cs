using System;
using System.IO;
using System.Reflection;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

// What the engine keeps as assets and scene objects, built in code for the tests: the character prefabs
// with their real components, and the camp objects that PlayerManager, the players and the camera look up.
public static class Characters
{
	// characters[n] of PlayerManager: 1 survivor, 2 sheriff, 3 farmer, 4 counselor, 5 drunk, 6 housewife,
	// 7 jock, 8 nurse, 9 girlscout, 10 gravedigger, 11 mountainman, 12 grimkey. The last four have no
	// controller of their own in the scripts; they are built on the survivor's.
	static readonly Type[][] kinds = {
		null,
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(Sheriff), typeof(SheriffAnim) },
		new[] { typeof(Farmer), typeof(FarmerAnim) },
		new[] { typeof(Camp), typeof(CampAnim) },
		new[] { typeof(Drunk), typeof(DrunkAnim) },
		new[] { typeof(Housewife), typeof(HousewifeAnim) },
		new[] { typeof(Jock), typeof(JockAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(GirlScout), typeof(GirlScoutAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
	};
	static readonly string[] names = { "", "Survivor", "Sheriff", "Farmer", "Counselor", "Drunk", "Housewife", "Jock",
		"Nurse", "GirlScout", "Gravedigger", "MountainMan", "Grimkey" };

	public static string Data(string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "data", file))) dir = Path.GetDirectoryName(dir);
		return File.ReadAllText(Path.Combine(dir, "data", file));
	}

	// A CSVTable with data/<file>; call before the object is awoken.
	public static CSVTable Table(GameObject go, string file)
	{
		CSVTable t = go.AddComponent<CSVTable>();
		t.file = new TextAsset(Data(file));
		return t;
	}

	// An inactive holder: what is kept under it never runs, its clones do.
	public static Transform Prefabs()
	{
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return holder.transform;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static void Set(Component c, string field, object value)
	{
		FieldInfo f = c.GetType().GetField(field);
		if (f != null && value != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(c, value);
	}

	// Character n as a prefab under holder: body with Rigidbody, collider, Players, its controller, Death and
	// the Survivor table; the animation controller on "Model" (Death's character) with the skinned "Rig/Skin";
	// the dead body prefab; the survivor's Melee on "Weapon" with its "Blade", "Trail" and cooldown bar (the
	// jock's Tackle there, which gives his speed); the sheriff's and counselor's "Aim"; the PlayerHUD with its
	// health bar; the PlayerMM with its minimap icon. The other weapons (Gun, Scythe, Bow, Bag) are left to the
	// combat tests.
	public static GameObject Character(int n, Transform holder)
	{
		GameObject body = new GameObject(names[n]);
		body.transform.SetParent(holder);
		body.tag = "Player";
		body.layer = 8;
		Rigidbody rb = body.AddComponent<Rigidbody>();
		rb.constraints = RigidbodyConstraints.FreezeRotation;
		rb.drag = 5;
		body.AddComponent<BoxCollider>();
		Table(body, "Survivor.csv");
		Players players = body.AddComponent<Players>();
		Death death = body.AddComponent<Death>();
		death.health = 12;
		Component controller = body.AddComponent(kinds[n][0]);
		Set(controller, "PlayerFunctions", players);
		Set(controller, "deathScript", death);
		Set(controller, "speed", 1000f);
		Set(controller, "rotateSpeed", 10f);

		GameObject model = Child(body, "Model", typeof(Animator), typeof(Animation), typeof(AudioSource));
		Component anim = model.AddComponent(kinds[n][1]);
		death.character = model;
		death.deadModel = new GameObject(names[n] + "Body");
		death.deadModel.transform.SetParent(holder);
		Set(controller, "animScript", anim);
		GameObject mesh = Child(Child(model, "Rig"), "Skin", typeof(MeshRenderer));
		mesh.GetComponent<MeshRenderer>().materials = new Material[2];
		CharacterSkins skin = mesh.AddComponent<CharacterSkins>();
		skin.One = new Material(); skin.One.name = "Skin0";
		skin.Two = new Material(); skin.Two.name = "Skin1";
		skin.Three = new Material(); skin.Three.name = "Skin2";
		skin.Four = new Material(); skin.Four.name = "Skin3";
		skin.OneBG = skin.TwoBG = skin.ThreeBG = skin.FourBG = new Material("Background");

		if (controller is Survivor)
		{
			GameObject weapon = Child(body, "Weapon");
			Table(weapon, "Survivor.csv");
			GameObject blade = Child(weapon, "Blade", typeof(BoxCollider));
			blade.GetComponent<BoxCollider>().isTrigger = true;
			GameObject trail = Child(weapon, "Trail");
			trail.SetActive(false);
			death.weapon = weapon;
			Melee melee = weapon.AddComponent<Melee>();
			melee.weapon = blade;
			melee.trail = trail;
			melee.hud = Child(weapon, "Cooldown").AddComponent<MeleeHUD>();
			melee.hud.coolBar = Child(melee.hud.gameObject, "Bar", typeof(MeshRenderer));
			Set(controller, "weaponScript", melee);
			Set(anim, "melee", melee);
		}

		if (controller is Jock)
		{
			GameObject weapon = Child(body, "Weapon");
			GameObject tackle = Child(weapon, "Tackle", typeof(BoxCollider));
			tackle.SetActive(false);
			Tackle t = weapon.AddComponent<Tackle>();
			t.tackle = tackle;
			t.hud = Child(weapon, "Cooldown").AddComponent<TackleHUD>();
			t.hud.coolBar = Child(t.hud.gameObject, "Bar", typeof(MeshRenderer));
			Set(controller, "weaponScript", t);
		}
		Set(controller, "aim", Child(body, "Aim", typeof(MeshRenderer)).GetComponent<Renderer>());

		GameObject hud = Child(body, "HUD");
		GameObject health = Child(hud, "Health");
		PlayerHUD playerHud = hud.AddComponent<PlayerHUD>();
		playerHud.DeathScript = death;
		playerHud.health = health;
		playerHud.firstbase = Child(hud, "Base");
		Set(controller, "hudScript", playerHud);

		GameObject icon = new GameObject(names[n] + "Icon", typeof(SpriteRenderer), typeof(MiniMapPlayer));
		icon.transform.SetParent(holder);
		body.AddComponent<PlayerMM>().minimap = icon;
		return body;
	}

	// The camp's objects that the players' scripts look up: /Cameras with CameraPan, SmoothFollow2D and the
	// shaking "Main Camera"; /Cameras/HUD CAM/SceneTransition and the HUD with PlayerNSettings (a
	// CharacterSelect each), PlayerNHud/Stats and /Join; /Map/CameraTarget; /Players; the InControl manager
	// and the PlayerManager with every character. Built as one loaded scene.
	public static PlayerManager Camp()
	{
		PlayerManager pm = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("InControl", typeof(InControlManager));
			new GameObject("Players");
			GameObject map = new GameObject("Map");
			GameObject target = Child(map, "CameraTarget");

			GameObject cameras = new GameObject("Cameras");
			cameras.transform.position = new Vector3(0, 10, -30);
			SmoothFollow2D follow = cameras.AddComponent<SmoothFollow2D>();
			follow.target = target.transform;
			follow.distance = -30;
			follow.height = -10;
			follow.cam = true;
			CameraPan pan = cameras.AddComponent<CameraPan>();
			pan.follow = follow;
			pan.camtarget = target.transform;
			pan.zoomtarget = Child(map, "ZoomTarget").transform;
			pan.zoomDistance = -20;
			pan.zoomHeight = -5;
			pan.toggle = Child(cameras, "Toggle").transform;
			pan.topdown = new GameObject[0];
			Child(cameras, "Main Camera", typeof(Camera), typeof(CameraShake)).tag = "MainCamera";
			GameObject hudCam = Child(cameras, "HUD CAM");
			Child(hudCam, "SceneTransition");
			GameObject hud = Child(hudCam, "HUD");

			Transform prefabs = Prefabs();
			pm = new GameObject("PlayerManager").AddComponent<PlayerManager>();
			pm.characters = new GameObject[13];
			for (int n = 1; n <= 12; n++) pm.characters[n] = Character(n, prefabs);
			pm.hand = new GameObject("Hand");
			pm.hand.SetActive(false);

			for (int p = 1; p <= 4; p++)
			{
				GameObject settings = Child(hud, "Player" + p + "Settings");
				Table(settings, "CharacterSelect.csv");
				CharacterSelect cs = settings.AddComponent<CharacterSelect>();
				cs.player = p;
				SpriteRenderer chosen = Child(settings, "Chosen").AddComponent<SpriteRenderer>();
				cs.chosenSprite = chosen;
				cs.p1Chosen = cs.p2Chosen = cs.p3Chosen = cs.p4Chosen = chosen;
				cs.characterStat = Child(settings, "Stat").AddComponent<SpriteRenderer>();
				cs.sprite = Sprites(); cs.sprite1 = Sprites(); cs.sprite2 = Sprites(); cs.sprite3 = Sprites();
				cs.stats = Sprites();
				GameObject playerHud = Child(hud, "Player" + p + "Hud");
				Child(playerHud, "Stats");
				Child(playerHud, "Join");
			}
		});
		return pm;
	}

	// The home tent: a home BuildHealth with its trigger, menu objects and the Build table, at the camp's
	// spawn. Build inside the camp's scene.
	public static BuildHealth Home()
	{
		GameObject home = new GameObject("Tent", typeof(BoxCollider));
		home.transform.position = new Vector3(-1.5f, 1, -3.5f);
		home.transform.localScale = new Vector3(4, 4, 4);
		home.GetComponent<BoxCollider>().isTrigger = true;
		Table(home, "Build.csv");
		BuildHealth bh = home.AddComponent<BuildHealth>();
		bh.home = true;
		bh.item = 19;
		bh.options = Child(home, "Options");
		bh.options.SetActive(false);
		bh.resources = Child(home, "Resources");
		bh.lit = Child(home, "Lit");
		return bh;
	}

	static Sprite[] Sprites()
	{
		Sprite[] s = new Sprite[12];
		for (int i = 0; i < s.Length; i++) s[i] = new Sprite();
		return s;
	}

	// Loads scene 2 as the camp, with what extra adds to it, and runs its first frame. Scene 2 is left empty
	// for whatever loads it later (scene builders outlive a test).
	public static PlayerManager LoadCamp(Action extra)
	{
		PlayerManager pm = null;
		SceneManager.RegisterScene(2, () => { pm = Camp(); if (extra != null) extra(); });
		SceneManager.LoadScene(2);
		PlayerLoop.RunFrame();
		SceneManager.RegisterScene(2, () => { });
		return pm;
	}

	public static GameObject Player(int n) { return GameObject.Find("/Players/Player" + n); }
}
