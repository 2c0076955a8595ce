using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FrontEndTests : WorldTest
{
	static Soldera Splash()
	{
		Soldera splash = null;
		PlayerLoop.Build(() =>
		{
			GameObject flame = new GameObject("Flame", typeof(Image));
			GameObject logo = new GameObject("Soldera", typeof(Image), typeof(AudioSource));
			splash = logo.AddComponent<Soldera>();
			splash.flame = flame.GetComponent<Image>();
		});
		return splash;
	}

	[Fact]
	public void SplashGoesToTheTitleWhenStartIsPressed()
	{
		Splash();
		PlayerLoop.RunFrames(110);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Press("P1_Start", 1);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 120));
		Assert.True(Time.time < 5f);
	}

	[Fact]
	public void SplashGoesToTheTitleByItsTimer()
	{
		Splash();
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 600));
		Assert.True(Time.time > 7.5f);
	}
}
