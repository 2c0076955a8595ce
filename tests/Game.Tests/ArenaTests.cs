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
}
