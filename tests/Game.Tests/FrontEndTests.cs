/*
 * Drives the front-end scenes frame by frame with a virtual InControl pad and the keyboard's axes
 * and buttons, then checks scene indices, shown objects and static settings. Begin must come first
 * in each test, because it creates the pad that Pad presses and loads the starting scene. The
 * asserts use build index 0 for the splash, 1 for the title, 16 for the intro and 2 for the camp.
 * Where a test needs a starting value, static state such as Game.language or SaveOptions is set
 * before Begin.
 */
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The front end through the host's scenes: splash, title menu, options, intro, scene transition, music.
public class FrontEndTests : WorldTest
{
	InputDevice pad;

	// As the host starts: one pad, InControl's manager first, the scenes registered, then the scene loaded.
	void Begin(int scene)
	{
		pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		// DontDestroyOnLoad keeps the manager object alive through the LoadScene calls the tests
		// make later.
		PlayerLoop.Build(() => Object.DontDestroyOnLoad(new GameObject("InControl", typeof(InControlManager))));
		Scenes.Register();
		SceneManager.LoadScene(scene);
		PlayerLoop.RunFrame();
	}

	/// <summary>
	/// Holds the control at full value for the given frames, then releases it and runs one more
	/// frame so the release is seen before the next step.
	/// </summary>
	void Pad(InputControlType control, int frames)
	{
		pad.SetControl(control, 1);
		PlayerLoop.RunFrames(frames);
		pad.SetControl(control, 0);
		PlayerLoop.RunFrame();
	}

	/// <summary>
	/// A one-frame pulse, released and followed by a frame, so each call is a single step in the
	/// menus below.
	/// </summary>
	static void Axis(string axis, float value)
	{
		Input.SetAxis(axis, value);
		PlayerLoop.RunFrame();
		Input.SetAxis(axis, 0);
		PlayerLoop.RunFrame();
	}

	static int Scene() { return SceneManager.GetActiveScene().buildIndex; }
	/// <summary>
	/// A path that does not resolve counts as not shown, so negative asserts can name objects that
	/// may be absent.
	/// </summary>
	static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
	static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

	// ---- boot splash ----
	[Fact]
	public void SplashGoesToTheTitleWhenStartIsPressed()
	{
		Begin(Scenes.Splash);
		// After 110 frames the splash is still active, so its timer has not fired yet. Start then
		// reaches the title well before the 7.4 seconds the timer alone needs in the next test.
		PlayerLoop.RunFrames(110);
		Assert.Equal(0, Scene());
		Press("P1_Start", 1);
		Assert.True(RunUntil(() => Scene() == 1, 120));
		Assert.True(Time.time < 5f);
	}

	[Fact]
	public void SplashGoesToTheTitleByItsTimer()
	{
		Begin(Scenes.Splash);
		PlayerLoop.RunFrames(60);
		// The flame image is still disabled part way in. Without a press, the title arrives only
		// after more than 7.4 seconds of game time.
		Assert.False(GameObject.Find("Canvas/Flame").GetComponent<Image>().enabled);
		Assert.True(RunUntil(() => Scene() == 1, 600));
		Assert.True(Time.time > 7.4f);
	}

	[Fact]
	public void SplashIgnoresPressesUntilTheLogoIsInThenTakesThePad()
	{
		Begin(Scenes.Splash);
		// Keyboard Start and pad Action1, pressed at once, are both ignored. After 100 more frames
		// the same pad button is taken.
		Press("P1_Start", 1);
		Pad(InputControlType.Action1, 1);
		PlayerLoop.RunFrames(100);
		Assert.Equal(0, Scene());
		Pad(InputControlType.Action1, 1);
		Assert.True(RunUntil(() => Scene() == 1, 120));
		Assert.True(Time.time < 5f);
	}

	// ---- pick language ----
	[Fact]
	public void TitlePicksSpanishAndTheMenuSpeaksIt()
	{
		Begin(Scenes.Title);
		PlayerLoop.RunFrame();
		Assert.True(Shown("TitleMenu/English") && Shown("TitleMenu/Espanol"));
		// Down one row selects Espanol. Confirming it sets language 2, and p1Control 0 records
		// that the keyboard chose, against 1 for the pad in the next test.
		Axis("P1_Vertical", -1);
		Press("P1_Start", 1);
		Assert.Equal(2, Game.language);
		Assert.Equal(0, Players.p1Control);
		Assert.True(Shown("TitleMenu/Empezar") && Shown("TitleMenu/Opciones") && Shown("TitleMenu/TitleSpanish"));
		Assert.False(Shown("TitleMenu/Start") || Shown("TitleMenu/English"));
		Axis("P1_Vertical", -1);
		Press("P1_Start", 1);
		PlayerLoop.RunFrame();
		Assert.Equal("OPCIONES", Text("TitleMenu/OptionBox/OptionsTitle"));
		Assert.Equal("Sangre:", Text("TitleMenu/OptionBox/BloodLabel"));
	}

	[Fact]
	public void TitlePicksEnglishWithThePadAndCircleGoesBackToTheLanguages()
	{
		Begin(Scenes.Title);
		// Down then up returns to English before Action1 confirms.
		Pad(InputControlType.DPadDown, 1);
		Pad(InputControlType.DPadUp, 1);
		Pad(InputControlType.Action1, 1);
		Assert.Equal(1, Game.language);
		Assert.Equal(1, Players.p1Control);
		Assert.True(Shown("TitleMenu/Start") && Shown("TitleMenu/Title"));
		// Circle (Action2) backs out of the main menu to the language pair.
		Pad(InputControlType.Action2, 1);
		Assert.True(Shown("TitleMenu/English"));
		Assert.False(Shown("TitleMenu/Start"));
	}

	// ---- new game in an empty slot ----
	[Fact]
	public void NewGameInAnEmptySlotPlaysTheIntroThenStartsTheCamp()
	{
		Begin(Scenes.Title);
		// The first Start picks the default language and the second picks the first menu entry,
		// showing the slots with slot 1 empty. The third starts a new game in slot A and loads the
		// intro, index 16.
		Press("P1_Start", 1);
		Press("P1_Start", 1);
		Assert.True(Shown("TitleMenu/Slots/Slot1/Empty"));
		Press("P1_Start", 1);
		Assert.True(Game.newGame && Game.saveA);
		Assert.Equal(16, Scene());
		// Start is held rather than pulsed so the intro's hold-to-skip fires. It is released once
		// the camp is active.
		Input.SetButton("P1_Start", true);
		Assert.True(RunUntil(() => Scene() == 2, 300));
		Input.SetButton("P1_Start", false);
		PlayerLoop.RunFrames(2);
		Assert.NotNull(SaveVariables.instance);
		// In the camp after a new game there is a save object under WorldConstant and the
		// fresh-start set. Home has started but the cutscene flag has not, and the HUD is hidden
		// while the cutscene player is shown.
		Assert.True(Shown("WorldConstant/Save(Clone)"));
		Assert.True(Shown("FreshStart"));
		Assert.True(Home.started);
		Assert.False(Cutscene.started);
		Assert.False(Shown("Cameras/HUD CAM/HUD"));
		Assert.True(Shown("Cutscene/Player1"));
	}

	// ---- options on the title menu ----
	[Fact]
	public void TitleOptionsChangeTheSettingsAndQuitEndsTheGame()
	{
		Begin(Scenes.Title);
		Press("P1_Start", 1);
		// Each axis pulse moves one row or one step. The run ends with music one step up, sfx one
		// step down, and shake, blur and blood all off.
		Axis("P1_Vertical", -1);
		Press("P1_Start", 1);
		Axis("P1_Horizontal", 1);
		Axis("P1_Vertical", -1);
		Axis("P1_Horizontal", -1);
		Axis("P1_Vertical", -1);
		Axis("P1_Horizontal", 1);
		Axis("P1_Vertical", -1);
		Press("P1_Start", 1);
		Axis("P1_Vertical", -1);
		Axis("P1_Horizontal", -1);
		Assert.Equal(8f, SaveOptions.music);
		Assert.Equal(4f, SaveOptions.sfx);
		Assert.False(SaveOptions.shake || SaveOptions.blur || SaveOptions.blood);
		// The music bar is ten characters with the mark at the level's index, so level 8 puts it
		// in the ninth place.
		Assert.Equal("--------|-", Text("TitleMenu/OptionBox/Music"));
		Assert.Equal("OFF", Text("TitleMenu/OptionBox/Blood"));
		Axis("P1_Vertical", -1);
		Axis("P1_Vertical", -1);
		// Two rows further down, Start shows the keyboard's quit prompt (the PC slot), and only
		// Triangle then quits.
		Press("P1_Start", 1);
		Assert.True(Shown("TitleMenu/Slots/PC"));
		Assert.False(Application.isQuitting);
		Press("P1_Triangle", 1);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void PadOptionsStopAtTheEndsAndCircleBacksOutOfQuitting()
	{
		// Pressing right on music at 9 and left on sfx at 0 leaves both values unchanged.
		SaveOptions.music = 9;
		SaveOptions.sfx = 0;
		Begin(Scenes.Title);
		Pad(InputControlType.Action1, 1);
		Pad(InputControlType.DPadDown, 1);
		Pad(InputControlType.Action1, 1);
		Pad(InputControlType.DPadRight, 1);
		Pad(InputControlType.DPadDown, 1);
		Pad(InputControlType.DPadLeft, 1);
		Assert.Equal(9f, SaveOptions.music);
		Assert.Equal(0f, SaveOptions.sfx);
		// Two ups from the sfx row land on option 6. From the pad the prompt is the PS4 one:
		// Circle cancels it, and Triangle (Action4) quits.
		Pad(InputControlType.DPadUp, 1);
		Pad(InputControlType.DPadUp, 1);
		Assert.Equal(6, TitleMenu.option);
		Pad(InputControlType.Action1, 1);
		Assert.True(Shown("TitleMenu/Slots/PS4"));
		Pad(InputControlType.Action2, 1);
		Assert.False(Shown("TitleMenu/Slots/PS4"));
		Assert.False(Application.isQuitting);
		Pad(InputControlType.Action1, 1);
		Pad(InputControlType.Action4, 1);
		Assert.True(Application.isQuitting);
	}

	// ---- intro cinematic ----
	[Fact]
	public void IntroRunsItsShotsToTheEndThenAsksForTheCamp()
	{
		Begin(Scenes.Intro);
		SceneTransition st = GameObject.Find("/Cameras/SceneTransition").GetComponent<SceneTransition>();
		// The intro first asks for its own index, 16. It switches to 2, the camp, only after its
		// shots end, past 66.9 seconds of game time.
		Assert.Equal(16, st.targetScene);
		Assert.True(Shown("Set/Town"));
		// After 600 frames the set has moved from the town to the monolith and space shots.
		PlayerLoop.RunFrames(600);
		Assert.True(Shown("Set/Monolith") && Shown("Set/Space"));
		Assert.False(Shown("Set/Town"));
		Assert.True(RunUntil(() => st.targetScene == 2, 3000));
		Assert.True(Time.time > 66.9f);
		Assert.True(Shown("Set/Car") && Shown("Set/Apocalypse"));
		Assert.False(Shown("Set/Stationary"));
		Assert.True(RunUntil(() => Scene() == 2, 200));
	}

	[Fact]
	public void IntroSkipsOnlyAfterTwoSecondsOfHolding()
	{
		Begin(Scenes.Intro);
		SceneTransition st = GameObject.Find("/Cameras/SceneTransition").GetComponent<SceneTransition>();
		// Keyboard Start held 90 frames does not skip, and neither does Command held 90 frames.
		// Command held 110 frames sets the target to the camp.
		Press("P1_Start", 90);
		Pad(InputControlType.Command, 90);
		Assert.Equal(16, st.targetScene);
		Pad(InputControlType.Command, 110);
		Assert.Equal(2, st.targetScene);
	}

	// ---- scene transition ----
	[Fact]
	public void TransitionDropsTheCurtainLoadsTheSceneAndLiftsIt()
	{
		// Language 2 selects the Spanish curtain text. The curtain starts off to the left, at x
		// below -2.5.
		Game.language = 2;
		Begin(Scenes.Intro);
		PlayerLoop.RunFrames(60);
		SceneTransition st = GameObject.Find("/Cameras/SceneTransition").GetComponent<SceneTransition>();
		Assert.True(Shown("/Cameras/SceneTransition/Load/Spa"));
		Assert.False(Shown("/Cameras/SceneTransition/Load/Eng"));
		Assert.True(st.load.transform.localPosition.x < -2.5f);
		// Command is held until the skip sets the target, then released. Twenty frames later the
		// intro is still active, while the curtain's target is 0 and it has dropped past -1.
		pad.SetControl(InputControlType.Command, 1);
		Assert.True(RunUntil(() => st.targetScene == 2, 120));
		pad.SetControl(InputControlType.Command, 0);
		PlayerLoop.RunFrames(20);
		Assert.Equal(16, Scene());
		Assert.Equal(0f, st.load.targetPos);
		Assert.True(st.load.transform.localPosition.x > -1f);
		Assert.True(RunUntil(() => Scene() == 2, 200));
		// In the camp, the HUD camera's curtain is down with its bar at full scale 1. Sixty frames
		// lift it past -2 and empty the bar.
		Assert.True(MapChooser.loading);
		PlayerLoop.RunFrames(3);
		Transform curtain = GameObject.Find("/Cameras/HUD CAM/SceneTransition/Load").transform;
		Assert.Equal(1f, GameObject.Find("/Cameras/HUD CAM/SceneTransition/Load/Bar").transform.localScale.x);
		Assert.True(curtain.localPosition.x > -1f);
		PlayerLoop.RunFrames(60);
		Assert.True(curtain.localPosition.x < -2f);
		Assert.Equal(0f, GameObject.Find("/Cameras/HUD CAM/SceneTransition/Load/Bar").transform.localScale.x);
	}

	// ---- audio ----
	[Fact]
	public void MusicLivesAcrossLoadsFollowsTheOptionsFadesInTheCampAndGoesAtTheSplash()
	{
		Begin(Scenes.Title);
		PlayerLoop.RunFrame();
		AudioSource music = GameObject.Find("/Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("theme", music.clip.name);
		// The volumes asserted read as music over ten: 0.7 at the start, and 0.3 after the level
		// is set to 3.
		Assert.Equal(0.7f, music.volume, 3);
		SaveOptions.music = 3;
		PlayerLoop.RunFrame();
		Assert.Equal(0.3f, music.volume, 3);
		// Reloading the title must not add a second Audio, so the same source carries on.
		SceneManager.LoadScene(Scenes.Title);
		PlayerLoop.RunFrames(2);
		Assert.Single(Object.FindObjectsOfType<Audio>());
		Assert.Same(music, Audio.Instance.GetComponent<AudioSource>());
		// In the camp the same source keeps playing but fades below 0.1 within 50 frames. Loading
		// the splash stops it and removes the object.
		SceneManager.LoadScene(Scenes.Camp);
		PlayerLoop.RunFrames(50);
		Assert.True(music.isPlaying);
		Assert.True(music.volume < 0.1f);
		SceneManager.LoadScene(Scenes.Splash);
		PlayerLoop.RunFrames(2);
		Assert.False(music.isPlaying);
		Assert.Null(GameObject.Find("/Music"));
	}

	[Fact]
	public void MenuTonesPlayAtTheSfxLevelAndAreSilencedAtZero()
	{
		Begin(Scenes.Title);
		Press("P1_Start", 1);
		// Start spawns a ToneB clone playing at 0.5, which is gone within 20 frames. With sfx at
		// 0, a cursor move spawns no ToneA.
		AudioSource tone = GameObject.Find("ToneB(Clone)").GetComponent<AudioSource>();
		Assert.True(tone.isPlaying);
		Assert.Equal(0.5f, tone.volume, 3);
		PlayerLoop.RunFrames(20);
		Assert.Null(GameObject.Find("ToneB(Clone)"));
		SaveOptions.sfx = 0;
		Axis("P1_Vertical", -1);
		Assert.Null(GameObject.Find("ToneA(Clone)"));
	}
}
