// The scenes the host knows, built as the scripts look them up: objects named by the paths the scripts
// Find, the real components with the fields the Inspector would set, art as blank placeholders (a
// sprite or a clip that only has a name), CSV tables read from data/. Not full levels.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Program loads Splash first through this constant; Register pairs these four indices with
	/// their builders.
	/// </summary>
	public const int Splash = 0, Title = 1, Camp = 2, Intro = 16;

	public static void Register()
	{
		// Players runs after the other scripts, so an open menu reads a button before the player's weapon takes it.
		PlayerLoop.SetExecutionOrder(typeof(Players), 100);
		// Each index is paired with the method that fills a loaded scene with its objects; Splash,
		// Title, Intro and Camp each get one.
		UnityEngine.SceneManagement.SceneManager.RegisterScene(Splash, BuildSplash);
		UnityEngine.SceneManagement.SceneManager.RegisterScene(Title, BuildTitle);
		UnityEngine.SceneManagement.SceneManager.RegisterScene(Intro, BuildIntro);
		UnityEngine.SceneManagement.SceneManager.RegisterScene(Camp, BuildCamp);
	}

	// ---- scene 0: the splash logos ----
	public static void BuildSplash()
	{
		// Obj with a null parent leaves the object at the scene root; every splash object but
		// Mouse hangs under this canvas.
		Transform canvas = Obj("Canvas", null).transform;
		Image flame = Obj("Flame", canvas, typeof(Image)).GetComponent<Image>();
		flame.sprite = new Sprite("flame");
		// Soldera and Parsons each get an Image, an AudioSource and their own script, and both
		// clips are named "logo sound" and last one second; Soldera is handed the flame image
		// built just above, so the flame has to exist first.
		GameObject soldera = Obj("Soldera", canvas, typeof(Image), typeof(AudioSource));
		soldera.GetComponent<Image>().sprite = new Sprite("Soldera logo");
		soldera.GetComponent<AudioSource>().clip = new AudioClip("logo sound", 1f);
		soldera.AddComponent<Soldera>().flame = flame;
		GameObject parsons = Obj("Parsons", canvas, typeof(Image), typeof(AudioSource));
		parsons.GetComponent<Image>().sprite = new Sprite("Parsons logo");
		parsons.GetComponent<AudioSource>().clip = new AudioClip("logo sound", 1f);
		parsons.AddComponent<Parsons>();
		// The Image is added with the object, before Fade, so GetComponent already finds it when
		// Fade's image is set.
		GameObject fade = Obj("Fade", canvas, typeof(Image));
		fade.AddComponent<Fade>().image = fade.GetComponent<Image>();
		Obj("Mouse", null, typeof(ShowMouse));
	}

	// ---- scene 1: the title menu (language, slots, options, credits) and the music ----
	public static void BuildTitle()
	{
		// The music source loops, so Program's Poll prints "stopped" for it once it is no longer
		// playing; theme and bg are 120-second placeholder clips.
		GameObject music = Obj("Music", null, typeof(AudioSource));
		music.GetComponent<AudioSource>().loop = true;
		Audio audio = music.AddComponent<Audio>();
		audio.theme = new AudioClip("theme", 120f);
		audio.bg = new AudioClip("bg", 120f);
		// Unlike the menu tones built by Tone, this SoundVolume keeps its sfx flag at the default.
		music.AddComponent<SoundVolume>();

		GameObject menuObj = Obj("TitleMenu", null);
		TitleMenu menu = menuObj.AddComponent<TitleMenu>();
		Transform t = menuObj.transform;
		// Prefabs goes through Off, so the two tones and the two confirmation labels under it are
		// held as inactive templates.
		Transform prefabs = Off(Obj("Prefabs", t)).transform;
		menu.white = new Material("white");
		menu.dark = new Material("dark");
		menu.selected = new Material("selected");
		menu.notselected = new Material("notselected");
		menu.toneA = Tone("ToneA", prefabs);
		menu.toneB = Tone("ToneB", prefabs);
		menu.quitsure = Label("QuitSure", prefabs, "ARE YOU SURE?").gameObject;
		menu.areyousure = Label("AreYouSure", prefabs, "DELETE? ARE YOU SURE?").gameObject;

		// Label puts a MeshRenderer beside each TextMesh, so the Renderer fetched right after each
		// word is that MeshRenderer.
		menu.english = Off(Label("English", t, "ENGLISH").gameObject);
		menu.englishrend = menu.english.GetComponent<Renderer>();
		menu.espanol = Off(Label("Espanol", t, "ESPAÑOL").gameObject);
		menu.espanolrend = menu.espanol.GetComponent<Renderer>();
		menu.start = Off(Label("Start", t, "START").gameObject);
		menu.startrend = menu.start.GetComponent<Renderer>();
		menu.empezar = Off(Label("Empezar", t, "EMPEZAR").gameObject);
		menu.empezarrend = menu.empezar.GetComponent<Renderer>();
		menu.options = Off(Label("Options", t, "OPTIONS").gameObject);
		menu.optionsrend = menu.options.GetComponent<Renderer>();
		menu.opciones = Off(Label("Opciones", t, "OPCIONES").gameObject);
		menu.opcionesrend = menu.opciones.GetComponent<Renderer>();
		menu.title = Off(Picture("Title", t, "title logo (English)"));
		menu.titlespanish = Off(Picture("TitleSpanish", t, "title logo (Spanish)"));
		menu.version = Off(Obj("Version", t));
		menu.credits = Off(Obj("Credits", t));
		menu.hud = Off(Obj("Hud", t));
		// hudbuttons holds a single placeholder object under the inactive Hud.
		menu.hudbuttons = new GameObject[] { Obj("Buttons", menu.hud.transform) };

		Transform slots = Obj("Slots", t).transform;
		// Slot returns the inactive slot root and fills the empty label, the save object and the
		// box renderer through its out parameters; n makes exactly one of SaveA, SaveB and SaveC
		// true.
		menu.slot1 = Slot(menu, slots, 1, out menu.empty1, out menu.save1, out menu.box1);
		menu.slot2 = Slot(menu, slots, 2, out menu.empty2, out menu.save2, out menu.box2);
		menu.slot3 = Slot(menu, slots, 3, out menu.empty3, out menu.save3, out menu.box3);

		menu.optionbox = Off(Obj("OptionBox", t));
		Transform box = menu.optionbox.transform;
		// The box gets, in order, the title entry, a label and an entry for each flag, the credits
		// entry, then quit; the pause box built later has no credits or quit and adds language.
		Option(box, "OptionsTitle").option = true;
		OptionEntries(box, Option, "music", "sfx", "shake", "blur", "blood");
		Option(box, "Credits").credit = true;
		Options quit = Option(box, "Quit");
		quit.quit = true;
		menu.quitoption = quit.gameObject;

		menu.creditbox = Off(Obj("CreditBox", t));
		menu.scroll = Label("Scroll", menu.creditbox.transform, "CREDITS").gameObject;
		menu.minY = 0;
		menu.maxY = 10;
		menu.scrollSpeed = 1;

		// The loading block repeats the curtain's bar and two labels, but here the English label
		// starts inactive too, while Curtain leaves its Eng active.
		menu.load = Off(Obj("Load", t));
		menu.bar = Obj("Bar", menu.load.transform);
		menu.eng = Off(Label("Eng", menu.load.transform, "LOADING").gameObject);
		menu.spa = Off(Label("Spa", menu.load.transform, "CARGANDO").gameObject);
	}

	// ---- scene 16: the intro cinematic ----
	public static void BuildIntro()
	{
		// The camera is tagged MainCamera under Cameras, and Curtain hangs the loading curtain
		// beside it under the same parent.
		Transform cameras = Obj("Cameras", null).transform;
		GameObject cam = Obj("Main Camera", cameras, typeof(Camera));
		cam.tag = "MainCamera";
		Curtain(cameras, cam);

		// Only town, ball and stationary start active; every other picture is created inactive
		// through Off.
		Cinematic cinematic = Obj("Cinematic", null).AddComponent<Cinematic>();
		Transform set = Obj("Set", null).transform;
		cinematic.cam = cam;
		cinematic.target = Obj("Target", null);
		cinematic.town = Picture("Town", set, "town");
		cinematic.monolith = Off(Picture("Monolith", set, "monolith"));
		cinematic.space = Off(Picture("Space", set, "space"));
		cinematic.earth = Off(Picture("Earth", set, "earth"));
		cinematic.city = Off(Picture("City", set, "city"));
		cinematic.land = Off(Picture("Land", set, "land"));
		cinematic.highway = Off(Picture("Highway", set, "highway"));
		cinematic.landcity = Off(Picture("LandCity", set, "land city"));
		cinematic.people = Off(Picture("People", set, "people"));
		cinematic.deadPeople = Off(Picture("DeadPeople", set, "dead people"));
		cinematic.apocalypse = Off(Picture("Apocalypse", set, "apocalypse"));
		cinematic.hospital = Off(Picture("Hospital", set, "hospital"));
		cinematic.church = Off(Picture("Church", set, "church"));
		cinematic.cave = Off(Picture("Cave", set, "cave"));
		cinematic.ball = Picture("Ball", set, "ball");
		cinematic.car = Off(Picture("Car", set, "car"));
		cinematic.stationary = Picture("Stationary", set, "stationary car");
	}

	// ---- scene 2: the camp, what a new game and a continued slot need to land in a playing camp ----
	public static void BuildCamp()
	{
		// The camera rig follows the camp's target, the one player or the zoom target; the HUD hangs under it.
		Transform map = Obj("Map", null).transform;
		// CameraTarget sits under Map, and both the follower's target and the pan's camtarget
		// point at this one transform.
		Transform target = Obj("CameraTarget", map).transform;
		GameObject rig = Obj("Cameras", null);
		Transform cameras = rig.transform;
		// The rig's start position is set apart from the follower's distance of -30 and height of
		// -10 set below.
		cameras.position = new Vector3(0, 10, -30);
		SmoothFollow2D follow = rig.AddComponent<SmoothFollow2D>();
		follow.target = target;
		follow.distance = -30;
		follow.height = -10;
		// cam is one of the flags SmoothFollow2D reads in Start and Update.
		follow.cam = true;
		CameraPan pan = rig.AddComponent<CameraPan>();
		pan.follow = follow;
		pan.camtarget = target;
		pan.zoomtarget = Obj("ZoomTarget", map).transform;
		pan.zoomDistance = -20;
		pan.zoomHeight = -5;
		pan.toggle = Obj("Toggle", cameras).transform;
		// topdown is an empty array rather than null, so a loop over it runs no iterations.
		pan.topdown = new GameObject[0];
		// CameraShake moves this camera's localPosition under the rig; Curtain's SceneTransition
		// is given this same camera.
		GameObject cam = Obj("Main Camera", cameras, typeof(Camera), typeof(CameraShake));
		cam.tag = "MainCamera";
		Transform hudCam = Obj("HUD CAM", cameras).transform;
		// st is kept because its slu field can only be set further down, after Game's SYSTEM
		// exists.
		SceneTransition st = Curtain(hudCam, cam);
		Transform hud = Obj("HUD", hudCam).transform;
		ResourceHud counts = hud.gameObject.AddComponent<ResourceHud>();
		// For each of the four players there is a character select box, then a Player<i>Hud with
		// three Stats labels; for i = 2 and "Food" the label is stored in ResourceHud's p2Food,
		// and a name that ResourceHud lacks makes GetField return null and SetValue throw.
		for (int i = 1; i <= 4; i++)
		{
			Settings(hud, i);
			Transform p = Obj("Player" + i + "Hud", hud).transform;
			Transform stats = Obj("Stats", p).transform;
			foreach (string n in new string[] { "Food", "Resource", "Bullets" })
				typeof(ResourceHud).GetField("p" + i + n).SetValue(counts, Label(n, stats, ""));
			// Every Join label gets its own CSVTable read from Labels.csv and a Labels component
			// with join set.
			GameObject join = Label("Join", p, "").gameObject;
			Table(join, "Labels.csv");
			join.AddComponent<Labels>().join = true;
		}
		// The pause screen is built under HUD CAM, beside HUD and the curtain.
		Pause(hudCam);

		// The holders the saved objects are put under (SaveBuild, SaveFarm, SaveGas, SaveTrash, SaveTrees).
		Transform hide = Obj("Hide", Obj("WorldConstant", null).transform).transform;
		// Five holders are made under WorldConstant/Hide, one for each of the five names.
		foreach (string n in new string[] { "BUILD", "Farm", "Gas", "Trash", "Trees" }) Obj(n, hide);
		Transform prefabs = Off(Obj("Prefabs", null)).transform;
		GameObject gameObj = Obj("Game", null);
		Game game = gameObj.AddComponent<Game>();
		// Save is built under the inactive Prefabs, so Game holds an inactive template rather than
		// a live object.
		game.save = Obj("Save", prefabs, typeof(SaveVariables));
		// The prefab's values for a new game: only the survivor is unlocked, as the character table says.
		SaveVariables sv = game.save.GetComponent<SaveVariables>();
		sv.CharacterSelectsheriff = sv.CharacterSelectfarmer = sv.CharacterSelectcounselor = sv.CharacterSelectdrunk = false;
		sv.CharacterSelecthousewife = sv.CharacterSelectjock = sv.CharacterSelectnurse = sv.CharacterSelectgirlscout = false;
		sv.CharacterSelectgravedigger = sv.CharacterSelectmountainman = sv.CharacterSelectgrimkey = false;
		// FreshStart is an inactive root object and the only entry of freshStart.
		game.freshStart = new GameObject[] { Off(Obj("FreshStart", null)) };
		// SYSTEM is a child of Game, which is what the "Game/SYSTEM" lookup below relies on, so
		// that lookup has to come after this line.
		Obj("SYSTEM", gameObj.transform, typeof(SaveLoadUtility), typeof(SaveLoadMenu));
		// The kept Game's SYSTEM on a return to the camp (found first), not this copy that Game.Start destroys.
		st.slu = GameObject.Find("Game/SYSTEM").GetComponent<SaveLoadUtility>();

		// Place looks up "/Players/Player<n>" under this empty root.
		Obj("Players", null);
		GameObject pm = Obj("PlayerManager", null);
		PlayerManager manager = pm.AddComponent<PlayerManager>();
		manager.hand = Obj("Hand", null);
		// All fills entries 1 to 12 and leaves entry 0 null, each character built under the
		// inactive prefabs holder.
		manager.characters = Characters.All(prefabs);

		GameObject homeObj = Obj("Home", null);
		// Home.csv is read into a table on Home's own object; it is also the file FindData looks
		// for to locate data/.
		Table(homeObj, "Home.csv");
		Home home = homeObj.AddComponent<Home>();
		home.bubble = Obj("Bubble", homeObj.transform);
		home.bubbleGhost = Off(Obj("BubbleGhost", homeObj.transform));
		home.planks = Obj("Planks", homeObj.transform);
		home.ghostplanks = Off(Obj("GhostPlanks", homeObj.transform));

		// The opening of a new game: the survivor (the pad's stick or P1_Horizontal) walks up to the guide,
		// who walks his path; then players can join.
		GameObject cutObj = Obj("Cutscene", null);
		// The tutorial's survivor is a second character 1, made inactive, moved under Cutscene and
		// put at (-2.5, 1, -3.5); the guide stands 7.5 units along x at (5, 1, -3.5).
		Cutscene cut = cutObj.AddComponent<Cutscene>();
		cut.tutorial = true;
		cut.hud = hud.gameObject;
		cut.cutscenesurvivor = Off(Characters.Character(1, prefabs));
		cut.cutscenesurvivor.transform.SetParent(cutObj.transform);
		cut.cutscenesurvivor.transform.position = new Vector3(-2.5f, 1, -3.5f);
		cut.cutscenesurvivor.GetComponent<Players>().pm = manager;
		cut.bounds = Obj("Bounds", cutObj.transform);
		cut.bigbounds = Off(Obj("BigBounds", cutObj.transform));
		cut.mountainman = Guide(cutObj.transform, new Vector3(5, 1, -3.5f));
		cut.herd = Obj("Herd", cutObj.transform);
		cut.gas = Obj("Gas", cutObj.transform);
		cut.arrow = Off(Obj("Arrow", cutObj.transform));
	}

	// The tutorial's guide: he notices a player in his sphere, and walks his eight nodes around where he stands.
	static GameObject Guide(Transform parent, Vector3 at)
	{
		// The trigger SphereCollider doubles as the NPC's col, and SurvivorAnim comes from the
		// types list so GetComponent finds it.
		GameObject guide = Obj("MountainMan", parent, typeof(SphereCollider), typeof(SurvivorAnim));
		guide.transform.position = at;
		guide.GetComponent<SphereCollider>().isTrigger = true;
		TutorialNPC npc = guide.AddComponent<TutorialNPC>();
		npc.speed = 5;
		npc.col = guide.GetComponent<SphereCollider>();
		npc.anim = guide.GetComponent<SurvivorAnim>();
		npc.dialog = Off(Obj("Dialog", guide.transform));
		npc.Nodes = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			npc.Nodes[i] = Obj("Node" + i, parent);
			// Node i is 4 units out, (0, 0, 4) turned 45 × i degrees about y: for the guide at (5,
			// 1, -3.5), node 0 sits at (5, 1, 0.5) and node 2 at (9, 1, -3.5); the nodes are
			// children of parent, not of the guide, so they stay put while he walks.
			npc.Nodes[i].transform.position = at + Quaternion.Euler(0, 45 * i, 0) * new Vector3(0, 0, 4);
		}
		return guide;
	}

	// Player n's character select box (opened at the home's tent).
	static void Settings(Transform hud, int n)
	{
		GameObject settings = Obj("Player" + n + "Settings", hud);
		Table(settings, "CharacterSelect.csv");
		CharacterSelect cs = settings.AddComponent<CharacterSelect>();
		cs.player = n;
		SpriteRenderer chosen = Obj("Chosen", settings.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		cs.chosenSprite = chosen;
		// One SpriteRenderer serves chosenSprite and all four p<n>Chosen fields, so whichever of
		// them CharacterSelect writes shows on it.
		cs.p1Chosen = cs.p2Chosen = cs.p3Chosen = cs.p4Chosen = chosen;
		cs.characterStat = Obj("Stat", settings.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		// Each of the five arrays is a separate set of 12 placeholder sprites.
		cs.sprite = Sprites(); cs.sprite1 = Sprites(); cs.sprite2 = Sprites(); cs.sprite3 = Sprites();
		cs.stats = Sprites();
	}

	static Sprite[] Sprites()
	{
		Sprite[] s = new Sprite[12];
		// The sprites are named "character 0" up to "character 11".
		for (int i = 0; i < s.Length; i++) s[i] = new Sprite("character " + i);
		return s;
	}

	// The pause screen: while paused its menu shows the items, the slot's figures and unlocks; the controls
	// and the options box open from it.
	static void Pause(Transform parent)
	{
		GameObject root = Obj("Pause", parent);
		PauseScreen ps = root.AddComponent<PauseScreen>();
		// The templates, the Menu, the controls box and the options box all start inactive; only
		// the Pause root is live.
		Transform prefabs = Off(Obj("Prefabs", root.transform)).transform;
		ps.toneA = Tone("ToneA", prefabs);
		ps.toneB = Tone("ToneB", prefabs);
		ps.quitbox = Label("QuitBox", prefabs, "ARE YOU SURE?").gameObject;
		ps.pause = Off(Obj("Menu", root.transform));
		Transform menu = ps.pause.transform;
		// These labels start with empty text, and Poll skips empty values, so nothing about them
		// is printed until text is written.
		ps.resume = Label("Resume", menu, "");
		ps.controls = Label("Controls", menu, "");
		ps.save = Label("Save", menu, "");
		ps.options = Label("Options", menu, "");
		ps.quit = Label("Quit", menu, "");
		ps.herd = Label("Herd", menu, "");
		ps.resource = Label("Resource", menu, "");
		ps.food = Label("Food", menu, "");
		ps.bones = Label("Bones", menu, "");
		ps.time = Label("Time", menu, "");
		ps.percent = Label("Percent", menu, "");
		ps.survivors = new SpriteRenderer[12];
		for (int i = 0; i < 12; i++) ps.survivors[i] = Obj("Survivor" + i, menu, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		ps.cave = Obj("Cave", menu);
		ps.crypt = Obj("Crypt", menu);
		ps.hospital = Obj("Hospital", menu);
		ps.gas1 = Obj("Gas1", menu);
		ps.gas2 = Obj("Gas2", menu);
		ps.gas3 = Obj("Gas3", menu);
		ps.gas4 = Obj("Gas4", menu);
		ps.shards = Obj("Shards", menu);
		ps.ng = Obj("NG", menu);
		ps.white = new Material("white");
		ps.red = new Material("red");
		ps.grey = new Material("grey");
		ps.dark = new Material("dark");
		ps.contbox = Off(Picture("ControlsBox", root.transform, "controls"));
		ps.optionsbox = Off(Obj("OptionsBox", root.transform));
		Transform box = ps.optionsbox.transform;
		PauseOption(box, "OptionsTitle").option = true;
		OptionEntries(box, PauseOption, "music", "sfx", "shake", "blur", "blood", "language");
	}

	static PauseOptions PauseOption(Transform parent, string name)
	{
		// The same as Option, but with PauseOptions and its own lit and notlit materials.
		PauseOptions o = Label(name, parent, "").gameObject.AddComponent<PauseOptions>();
		o.lit = new Material("lit");
		o.notlit = new Material("notlit");
		return o;
	}

	// ---- parts ----
	// The loading curtain and its SceneTransition; the curtain starts down and lifts once the scene is in.
	static SceneTransition Curtain(Transform parent, GameObject cam)
	{
		GameObject obj = Obj("SceneTransition", parent);
		SceneTransition st = obj.AddComponent<SceneTransition>();
		st.cam = cam;
		// Load and Overlay each carry a Transition and are put at the curtain object's origin.
		st.load = Obj("Load", obj.transform, typeof(Transition)).GetComponent<Transition>();
		st.overlay = Obj("Overlay", obj.transform, typeof(Transition)).GetComponent<Transition>();
		st.load.transform.localPosition = Vector3.zero;
		st.overlay.transform.localPosition = Vector3.zero;
		st.bar = Obj("Bar", st.load.transform);
		st.eng = Label("Eng", st.load.transform, "LOADING").gameObject;
		// The English label starts visible and the Spanish one and the save icon start inactive.
		st.spa = Off(Label("Spa", st.load.transform, "CARGANDO").gameObject);
		st.saveicon = Off(Picture("SaveIcon", obj.transform, "save icon"));
		return st;
	}

	static GameObject Slot(TitleMenu menu, Transform parent, int n, out GameObject empty, out GameObject save, out Renderer box)
	{
		// The slot root starts inactive, and the empty label and save object under it start
		// inactive too.
		GameObject slot = Off(Obj("Slot" + n, parent));
		box = Obj("Box", slot.transform, typeof(MeshRenderer)).GetComponent<Renderer>();
		empty = Off(Label("Empty", slot.transform, "EMPTY").gameObject);
		save = Off(Obj("Save", slot.transform));
		SaveSlot s = save.AddComponent<SaveSlot>();
		s.menu = menu;
		s.SaveA = n == 1;
		s.SaveB = n == 2;
		s.SaveC = n == 3;
		s.herd = Label("Herd", save.transform, "");
		s.resource = Label("Resource", save.transform, "");
		s.food = Label("Food", save.transform, "");
		s.bones = Label("Bones", save.transform, "");
		s.time = Label("Time", save.transform, "");
		s.percent = Label("Percent", save.transform, "");
		s.survivors = new SpriteRenderer[12];
		for (int i = 0; i < 12; i++) s.survivors[i] = Obj("Survivor" + i, save.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		s.cave = Obj("Cave", save.transform);
		s.crypt = Obj("Crypt", save.transform);
		s.hospital = Obj("Hospital", save.transform);
		s.gas1 = Obj("Gas1", save.transform);
		s.gas2 = Obj("Gas2", save.transform);
		s.gas3 = Obj("Gas3", save.transform);
		s.gas4 = Obj("Gas4", save.transform);
		s.shards = Obj("Shards", save.transform);
		s.ng = Obj("NG", save.transform);
		return slot;
	}

	static Options Option(Transform parent, string name)
	{
		Options o = Label(name, parent, "").gameObject.AddComponent<Options>();
		o.lit = new Material("lit");
		o.notlit = new Material("notlit");
		return o;
	}

	// For each flag of an option box (Options or PauseOptions), in this order: "<Flag>Label", a title, then
	// "<Flag>"; add makes each, and the field the flag names (music, sfx, ...) is set on both.
	static void OptionEntries<T>(Transform box, Func<Transform, string, T> add, params string[] flags) where T : Component
	{
		foreach (string flag in flags)
		{
			// Only the first letter is raised: "music" gives "MusicLabel" then "Music"; an empty
			// flag string has no flag[0] and throws.
			string name = char.ToUpperInvariant(flag[0]) + flag.Substring(1);
			T label = add(box, name + "Label");
			// The label gets both its flag and title true, the entry after it only its flag; a
			// flag naming no field of T makes GetField return null and the call throw.
			typeof(T).GetField(flag).SetValue(label, true);
			typeof(T).GetField("title").SetValue(label, true);
			typeof(T).GetField(flag).SetValue(add(box, name), true);
		}
	}

	// A menu sound: plays once at the CSV's volume, then follows the sfx level, then goes.
	static GameObject Tone(string name, Transform parent)
	{
		GameObject tone = Obj(name, parent, typeof(AudioSource));
		// The clip takes the tone's own name and lasts 0.2 seconds.
		tone.GetComponent<AudioSource>().clip = new AudioClip(name, 0.2f);
		Table(tone, "Sound.csv");
		tone.AddComponent<PlaySound>();
		tone.AddComponent<SoundVolume>().sfx = true;
		return tone;
	}

	static TextMesh Label(string name, Transform parent, string text)
	{
		// Poll reports a TextMesh only while this MeshRenderer is enabled.
		TextMesh mesh = Obj(name, parent, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Picture(string name, Transform parent, string sprite)
	{
		GameObject go = Obj(name, parent, typeof(Image));
		go.GetComponent<Image>().sprite = new Sprite(sprite);
		return go;
	}

	internal static void Table(GameObject go, string file)
	{
		// The whole file is read at once; the first call resolves DataDir, and a missing file
		// throws from File.ReadAllText.
		go.AddComponent<CSVTable>().file = new TextAsset(File.ReadAllText(Path.Combine(DataDir, file)));
	}

	static GameObject Obj(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		// worldPositionStays false keeps the new object's zero local position, so it lands at its
		// parent's origin until moved.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	// The object, inactive.
	internal static GameObject Off(GameObject go)
	{
		// The same object is returned so the call can wrap a creation inside an assignment.
		go.SetActive(false);
		return go;
	}

	// data/ beside the executable or the current directory, or in a folder above them.
	static string dataDir;
	public static string DataDir
	{
		get
		{
			// The base directory is tried before the current directory, and a found folder is
			// cached; when neither holds data/, dataDir stays null, so each later read searches
			// again and throws again.
			if (dataDir == null) dataDir = FindData(AppContext.BaseDirectory) ?? FindData(Directory.GetCurrentDirectory());
			if (dataDir == null) throw new DirectoryNotFoundException("data/ not found above " + AppContext.BaseDirectory + " or the current directory");
			return dataDir;
		}
	}

	static string FindData(string from)
	{
		// Walks from the start folder up to the root and returns the first data/ holding Home.csv:
		// from /a/b/bin it checks /a/b/bin/data, then /a/b/data, then /a/data.
		for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "data", "Home.csv"))) return Path.Combine(d.FullName, "data");
		return null;
	}
}
