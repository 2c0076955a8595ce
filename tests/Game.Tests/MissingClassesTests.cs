using UnityEngine;
using Xunit;

// The game's own classes that the first commit lacked: the camera shake, the placing flag, the smooth follow.
public class MissingClassesTests : WorldTest
{
	static Transform Camera()
	{
		GameObject rig = new GameObject("Cameras");
		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(CameraShake));
		cam.transform.SetParent(rig.transform);
		cam.transform.localPosition = new Vector3(0, 10, -10);
		return cam.transform;
	}

	[Fact]
	public void CameraShakesWhileTheDurationLastsThenSettles()
	{
		Transform cam = Camera();
		CameraShake.shakeDuration = 0.3f;
		CameraShake.shakeAmount = 1f;
		PlayerLoop.RunFrame();
		Assert.NotEqual(new Vector3(0, 10, -10), cam.localPosition);
		PlayerLoop.RunFrames(20);
		Assert.Equal(new Vector3(0, 10, -10), cam.localPosition);
		Assert.Equal(0f, CameraShake.shakeDuration);
	}

	[Fact]
	public void CameraStaysStillWhenShakeIsOffOrNoCamShakeIsOn()
	{
		Transform cam = Camera();
		SaveOptions.shake = false;
		CameraShake.shakeDuration = 0.3f;
		CameraShake.shakeAmount = 1f;
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(0, 10, -10), cam.localPosition);

		SaveOptions.shake = true;
		new GameObject("Interior").AddComponent<NoCamShake>();
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(0, 10, -10), cam.localPosition);
	}

	[Fact]
	public void PlacingHoldsWhileAnyBuiltItemIsBeingPlaced()
	{
		GameObject first = new GameObject("Item1", typeof(Place));
		GameObject second = new GameObject("Item2", typeof(Place));
		Assert.True(Place.placing);
		Object.Destroy(first);
		PlayerLoop.RunFrame();
		Assert.True(Place.placing);
		Object.Destroy(second);
		PlayerLoop.RunFrame();
		Assert.False(Place.placing);
	}

	[Fact]
	public void SmoothFollowReachesItsTarget()
	{
		GameObject target = new GameObject("Player1");
		target.transform.position = new Vector3(20, 0, 5);
		SmoothFollow2D follow = new GameObject("CameraTarget").AddComponent<SmoothFollow2D>();
		follow.target = target.transform;
		follow.startfollow = true;
		PlayerLoop.RunFrames(5);
		Assert.True(follow.transform.position.x > 0 && follow.transform.position.x < 20);
		PlayerLoop.RunFrames(200);
		Assert.True(Vector3.Distance(new Vector3(20, 10, -5), follow.transform.position) < 0.01f);
	}
}
