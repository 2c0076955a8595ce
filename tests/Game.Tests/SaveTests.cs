using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : WorldTest
{
	// Placeholder art for every unset GameObject, Material, component and component-array field of a script.
	static void Fill(MonoBehaviour b)
	{
		// Only public instance fields are looked at; private and static fields are left untouched.
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			// A field that already holds a value keeps it. Value-type fields are boxed and never
			// null, so they pass this check and then match none of the branches below.
			if (f.GetValue(b) != null) continue;
			if (t == typeof(GameObject)) f.SetValue(b, new GameObject(f.Name));
			else if (t == typeof(GameObject[])) f.SetValue(b, new GameObject[0]);
			else if (t == typeof(Material)) f.SetValue(b, new Material(f.Name));
			else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(b, Part(f.Name, t));
			else if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()))
			{
				// Component arrays get twelve elements, each on its own object named after the
				// field plus its index. For example, a field "rend" gets rend0 to rend11.
				Array a = Array.CreateInstance(t.GetElementType(), 12);
				for (int i = 0; i < a.Length; i++) a.SetValue(Part(f.Name + i, t.GetElementType()), i);
				f.SetValue(b, a);
			}
		}
	}

	static Component Part(string name, Type t)
	{
		GameObject go = new GameObject(name);
		// A TextMesh is given a MeshRenderer on the same object before it is added.
		if (t == typeof(TextMesh)) go.AddComponent<MeshRenderer>();
		return go.AddComponent(t == typeof(Renderer) ? typeof(MeshRenderer) : t);
	}

	// A new game in the host's camp on one slot, its tutorial done, SaveVariables in place.
	static void NewCamp()
	{
		Scenes.Register();
		Game.language = 1;
		Cutscene.started = true;
		Game.newGame = true;
		Game.saveA = true;
		// Build index 2 is the camp scene; the continue test later waits for the same index.
		SceneManager.LoadScene(2);
		PlayerLoop.RunFrames(3);
		// The tutorial flag is forced only after three frames of the loaded scene have run.
		TutorialQuest.finished = true;
	}

	// The pause menu as Players hands player 1's pad on: Start pauses, the stick moves down, X chooses.
	static void Pause(int item)
	{
		PauseScreen.paused = true;
		PauseScreen.player = 1;
		PlayerLoop.RunFrame();
		// Each push holds the stick down for one frame and then releases it for one. Pause(4)
		// therefore makes four separate moves before X is pressed, and QuitToSlots uses that to
		// reach Quit.
		for (int i = 0; i < item; i++)
		{
			Players.p1LeftStickY = -1;
			PlayerLoop.RunFrame();
			Players.p1LeftStickY = 0;
			PlayerLoop.RunFrame();
		}
		Players.p1X = true;
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// Each slot uses two files here, such as DBMB_Slot_A.sav and DBMB_SaveA.sav, and the tests
	/// check both.
	/// </summary>
	static string Saved(string file) { return Application.persistentDataPath + "/Saved Games/" + file; }

	/// <summary>
	/// Slot 1 on the title screen shows save slot A.
	/// </summary>
	static SaveSlot SlotA() { return GameObject.Find("TitleMenu/Slots/Slot1/Save").GetComponent<SaveSlot>(); }

	static TitleMenu Menu() { return UnityEngine.Object.FindObjectOfType<TitleMenu>(); }

	// Goes back to the title the player's way (pause, Quit, Triangle) and opens the slot list.
	static void QuitToSlots()
	{
		Pause(4);
		Players.p1Triangle = true;
		// Triangle confirms the quit, then the code waits for the title scene, build index 1.
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 10));
		// Start on the title screen opens the slot list.
		Press("P1_Start", 1);
	}

	[Fact]
	public void ContinuingASlotLandsInTheCampWithTheSavedState()
	{
		NewCamp();
		GameObject fence = new GameObject("Fence");
		fence.AddComponent<SaveBuild>();
		fence.transform.position = new Vector3(3, 0, 4);
		Home.resource = 25;
		// Camp resource 25 plus player 1's 5 comes back as 30 and 0 after the load, so the
		// player's carried resource ends up in the camp total.
		PlayerResources.player1resource = 5;
		Home.food = 7;
		PlayerResources.bones = 4;
		HerdSystem.level = 3;
		CharacterSelect.sheriff = true;
		CharacterSelect.nurse = false;
		SaveOptions.music = 2;
		PlayerLoop.RunFrame();
		SaveLoadMenu.save = true;
		PlayerLoop.RunFrames(2);

		QuitToSlots();
		// Quitting has reset these statics, so the values checked after Continue can only come
		// from the file.
		Assert.Equal(0, Home.resource);
		Assert.False(CharacterSelect.sheriff);
		// A second Start on the slot list continues slot A.
		Press("P1_Start", 1);

		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 10));
		PlayerLoop.RunFrames(2);
		Assert.Equal(30, Home.resource);
		Assert.Equal(0, PlayerResources.player1resource);
		Assert.Equal(7, Home.food);
		Assert.Equal(4, PlayerResources.bones);
		Assert.Equal(3, HerdSystem.level);
		Assert.True(CharacterSelect.sheriff);
		Assert.False(CharacterSelect.nurse);
		Assert.Equal(2f, SaveOptions.music);
		Assert.True(TutorialQuest.finished);
		Assert.Equal(new Vector3(3, 0, 4), GameObject.Find("WorldConstant/Hide/BUILD/Fence").transform.position);
	}

	[Fact]
	public void TitleShowsEachSlotsSummaryAndAnEmptySlotAsEmpty()
	{
		NewCamp();
		Home.resource = 12;
		Home.food = 6;
		PlayerResources.bones = 9;
		HerdSystem.level = 4;
		// 3725 seconds is shown as "1:02:05": 1 h, 2 min (120 s) and 5 s.
		Game.time = 3725;
		CharacterSelect.sheriff = true;
		CharacterSelect.farmer = false;
		Shards.crypt = true;
		Gas.res2 = true;
		SaveLoadMenu.save = true;
		PlayerLoop.RunFrames(2);
		// a slot file that can't be read shows as empty and the others still show
		File.WriteAllText(Saved("DBMB_Slot_C.sav"), "not a save");

		QuitToSlots();
		PlayerLoop.RunFrame();
		SaveSlot a = SlotA();
		Assert.Equal("4", a.herd.text);
		Assert.Equal("12", a.resource.text);
		Assert.Equal("6", a.food.text);
		Assert.Equal("9", a.bones.text);
		Assert.Equal("1:02:05", a.time.text);
		// Survivor icons are white when unlocked (sheriff at index 1) and black when locked
		// (farmer at index 2).
		Assert.Equal(new Color(1, 1, 1), a.survivors[1].color);
		Assert.Equal(new Color(0, 0, 0), a.survivors[2].color);
		Assert.True(a.crypt.activeSelf);
		Assert.False(a.cave.activeSelf);
		Assert.True(a.gas2.activeSelf);
		// Slot B has no file, so its empty marker shows instead of its save panel. Slot C's
		// unreadable file also shows as empty.
		Assert.True(Menu().empty2.activeSelf);
		Assert.False(Menu().save2.activeSelf);
		Assert.True(Menu().empty3.activeSelf);
	}

	[Fact]
	public void SquareAsksCircleBacksOutAndTriangleDeletesBothFilesOfASlot()
	{
		NewCamp();
		SaveLoadMenu.save = true;
		PlayerLoop.RunFrames(2);
		QuitToSlots();

		// Square opens a confirmation object named "PC" under slot 1, and Circle closes it. The
		// Triangle that follows then deletes nothing.
		Press("P1_Square", 1);
		Press("P1_Circle", 1);
		Assert.Null(Menu().slot1.transform.Find("PC"));
		Press("P1_Triangle", 1);
		Assert.True(File.Exists(Saved("DBMB_Slot_A.sav")));
		Assert.True(Menu().save1.activeSelf);

		// The second Square opens the confirmation again, and Triangle now removes both files of
		// slot A.
		Press("P1_Square", 1);
		Assert.NotNull(Menu().slot1.transform.Find("PC"));
		Press("P1_Triangle", 1);
		Assert.False(File.Exists(Saved("DBMB_Slot_A.sav")));
		Assert.False(File.Exists(Saved("DBMB_SaveA.sav")));
		Assert.Null(Menu().slot1.transform.Find("PC"));
		Assert.True(Menu().empty1.activeSelf);
	}

	[Fact]
	public void TakingAShardAndLeavingTheCampAutosaveButNotOnPS4()
	{
		NewCamp();
		// While the PS4 flag is set, taking the shard writes nothing. The frame after it is
		// cleared writes both files and sets SceneTransition.cave.
		Platform.PS4 = true;
		Shards.cave = true;
		PlayerLoop.RunFrames(2);
		Assert.False(File.Exists(Saved("DBMB_Slot_A.sav")));
		Platform.PS4 = false;
		PlayerLoop.RunFrame();
		Assert.True(File.Exists(Saved("DBMB_Slot_A.sav")));
		Assert.True(File.Exists(Saved("DBMB_SaveA.sav")));
		Assert.True(SceneTransition.cave);
		// a second shard in the same visit saves again
		File.Delete(Saved("DBMB_Slot_A.sav"));
		Shards.crypt = true;
		PlayerLoop.RunFrame();
		Assert.True(File.Exists(Saved("DBMB_Slot_A.sav")));

		File.Delete(Saved("DBMB_Slot_A.sav"));
		File.Delete(Saved("DBMB_SaveA.sav"));
		SceneManager.LoadScene(2);
		PlayerLoop.RunFrames(2);
		// Setting a target scene on the HUD's SceneTransition leaves the camp for build index 3,
		// and both files are written again on the way out.
		GameObject.Find("/Cameras/HUD CAM/SceneTransition").GetComponent<SceneTransition>().targetScene = 3;
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 10));
		Assert.True(File.Exists(Saved("DBMB_Slot_A.sav")));
		Assert.True(File.Exists(Saved("DBMB_SaveA.sav")));
	}

	[Fact]
	public void AHerdWaveWonOrLostAutosavesOnlyAfterTheTutorial()
	{
		NewCamp();
		PlayerLoop.Build(() =>
		{
			HerdSystem herd = new GameObject("HerdSystem").AddComponent<HerdSystem>();
			// Fill supplies every reference the HerdSystem script needs; slu is then set back to
			// null, whatever Fill put there.
			Fill(herd);
			herd.slu = null;
		});
		TutorialQuest.finished = false;
		// With zomAmount at 0, the wave is won within 600 frames and the level rises to 2. No save
		// happens because the tutorial is not finished.
		HerdSystem.zomAmount = 0;
		PlayerLoop.RunFrames(600);
		Assert.Equal(2, HerdSystem.level);
		Assert.False(File.Exists(Saved("DBMB_Slot_A.sav")));

		TutorialQuest.finished = true;
		// Once the tutorial is finished, a lost wave, set by the fail flag, writes both slot
		// files.
		HerdSystem.fail = true;
		Assert.True(RunUntil(() => File.Exists(Saved("DBMB_Slot_A.sav")), 600));
		Assert.True(File.Exists(Saved("DBMB_SaveA.sav")));
	}
}
