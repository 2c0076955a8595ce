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
		PlayerLoop.Build(() => Object.DontDestroyOnLoad(new GameObject("InControl", typeof(InControlManager))));
		Scenes.Register();
		SceneManager.LoadScene(scene);
		PlayerLoop.RunFrame();
	}

	void Pad(InputControlType control, int frames)
	{
		pad.SetControl(control, 1);
		PlayerLoop.RunFrames(frames);
		pad.SetControl(control, 0);
		PlayerLoop.RunFrame();
	}

	static void Axis(string axis, float value)
	{
		Input.SetAxis(axis, value);
		PlayerLoop.RunFrame();
		Input.SetAxis(axis, 0);
		PlayerLoop.RunFrame();
	}

	static int Scene() { return SceneManager.GetActiveScene().buildIndex; }
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

	// ---- J01 boot splash ----
	[Fact]
	public void SplashGoesToTheTitleWhenStartIsPressed()
	{
		Begin(Scenes.Splash);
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
		Assert.False(GameObject.Find("Canvas/Flame").GetComponent<Image>().enabled);
		Assert.True(RunUntil(() => Scene() == 1, 600));
		Assert.True(Time.time > 7.4f);
	}

	[Fact]
	public void SplashIgnoresPressesUntilTheLogoIsInThenTakesThePad()
	{
		Begin(Scenes.Splash);
		Press("P1_Start", 1);
		Pad(InputControlType.Action1, 1);
		PlayerLoop.RunFrames(100);
		Assert.Equal(0, Scene());
		Pad(InputControlType.Action1, 1);
		Assert.True(RunUntil(() => Scene() == 1, 120));
		Assert.True(Time.time < 5f);
	}
}
