/*
 * Builds a set of ambient objects after a player has joined the camp, then checks them in four
 * stages: after the first frame, after one second more, after the player and the camera target are
 * moved, and after a tagged body reaches the bottle. Each stage reads positions and active flags
 * that the frames before it left, so the assertions depend on the exact frame counts run between
 * them. The random seed is fixed so that values the scripts draw repeat from run to run.
 */
using UnityEngine;
using Xunit;

public class AmbientTests : WorldTest
{
	[Fact]
	public void TheAmbientWorldMovesAndShowsAsItsScriptsSay()
	{
		UnityEngine.Random.InitState(2);
		// Assigned inside the Build callback below and read only after the first RunFrame, so they
		// start as null here.
		Cloud cloud = null; Spin spin = null; AutoPilot pilot = null; PanCam pan = null; Land land = null;
		HighwayGhost highway = null; SlenderVisible slender = null; Flashlight flashlight = null;
		DistanceHide hide = null; BottleShatter shatter = null;
		// player 1 joins the host's camp first; the ambient objects come after, as a loaded scene
		GameObject player = JoinCamp(null);
		player.transform.position = new Vector3(0, 0, -100);
		GameObject camTarget = GameObject.Find("Map/CameraTarget");
		// the camp's camera rig stays still: the test moves its target and sets HighwayGhost.under itself
		GameObject.Find("Cameras").GetComponent<CameraPan>().enabled = false;
		PlayerLoop.Build(() =>
		{
			cloud = new GameObject("Cloud").AddComponent<Cloud>();
			cloud.minX = -100; cloud.maxX = 100; cloud.minZ = 0; cloud.maxZ = 5;
			spin = new GameObject("Wheel").AddComponent<Spin>();
			pilot = new GameObject("Plane").AddComponent<AutoPilot>();
			pilot.speed = 5;
			pan = new GameObject("TitleCam").AddComponent<PanCam>();
			pan.speed = 20;
			land = new GameObject("Helicopter").AddComponent<Land>();
			land.transform.position = new Vector3(0, 45, 0);
			land.fx = Child(land.gameObject, "Dust");
			// The dust starts inactive, so finding it active after a second shows that the landing
			// script turned it on.
			land.fx.SetActive(false);
			highway = new GameObject("Highway").AddComponent<HighwayGhost>();
			highway.lit = Child(highway.gameObject, "Lit");
			highway.ghost = Child(highway.gameObject, "Ghost");
			GameObject s = new GameObject("Slender", typeof(BoxCollider));
			s.GetComponent<BoxCollider>().isTrigger = true;
			s.transform.position = new Vector3(200, 0, 0);
			slender = s.AddComponent<SlenderVisible>();
			slender.bod = Child(s, "Body", typeof(SkinnedMeshRenderer));
			slender.larm = Child(s, "LArm", typeof(SkinnedMeshRenderer));
			slender.rarm = Child(s, "RArm", typeof(SkinnedMeshRenderer));
			slender.lleg = Child(s, "LLeg", typeof(SkinnedMeshRenderer));
			slender.rleg = Child(s, "RLeg", typeof(SkinnedMeshRenderer));
			flashlight = new GameObject("Flashlight").AddComponent<Flashlight>();
			flashlight.lit = Child(flashlight.gameObject, "Light", typeof(Light));
			GameObject trash = new GameObject("Trash");
			trash.transform.position = new Vector3(-200, 0, 0);
			hide = Child(trash, "Hider").AddComponent<DistanceHide>();
			hide.hide = Child(trash, "Can");
			hide.max = 30;
			GameObject bottle = new GameObject("Bottle", typeof(MeshRenderer), typeof(BoxCollider));
			bottle.GetComponent<BoxCollider>().isTrigger = true;
			bottle.transform.position = new Vector3(0, 0, 300);
			shatter = bottle.AddComponent<BottleShatter>();
			shatter.bottle = bottle;
			shatter.bottlerend = bottle.GetComponent<MeshRenderer>();
			shatter.glass = Child(bottle, "Glass");
			// The broken glass starts hidden, so the later check that it is active shows that the
			// hit turned it on.
			shatter.glass.SetActive(false);
			new GameObject("Crate").AddComponent<spawn_sound>().sound = Prefab("Thud");
			Pop pop = new GameObject("Pop").AddComponent<Pop>();
			pop.sound = Prefab("PopSound");
		});
		PlayerLoop.RunFrame();
		Vector3 c = cloud.transform.position;
		// The first cloud position only has to fall inside the bounds set on it: x from -100 to
		// 100, z from 0 to 5.
		Assert.True(c.x >= -100 && c.x <= 100 && c.z >= 0 && c.z <= 5);
		Assert.Equal(new Vector3(315, -50.5f, 30.6f), pan.transform.position);
		// Exactly one clone of each sound prefab after the first frame: the crate and the pop each
		// spawned their sound once.
		Assert.Equal(1, Count("Thud(Clone)"));
		Assert.Equal(1, Count("PopSound(Clone)"));
		Assert.False(slender.bod.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.False(hide.hide.activeSelf);
		// the camp (scene 2) keeps the flashlight off
		Assert.False(flashlight.lit.activeSelf);
		Assert.Equal(1f, flashlight.lit.GetComponent<Light>().intensity);

		// 49 more frames make 50 in all, one second at the stub's 0.02 s step; the plane at speed
		// 5 starts at the origin and so ends 5 units back along z.
		PlayerLoop.RunFrames(49);
		Assert.True(cloud.transform.position.x > c.x);
		Assert.Equal(-5f, pilot.transform.position.z, 2);
		// In C#, -5000 % 360 is -320, so the expected angle works out to 40 degrees.
		Assert.Equal(-5000f % 360f + 360f, spin.transform.eulerAngles.z, 1);
		Assert.Equal(207f, pan.transform.position.x);
		Assert.Equal(41f, land.transform.position.y);
		Assert.True(land.fx.activeSelf);
		Assert.Equal(1f, CameraShake.shakeAmount);
		Assert.True(highway.lit.activeSelf && !highway.ghost.activeSelf);
		// The Pop object no longer exists one second in.
		Assert.Equal(0, Count("Pop"));

		HighwayGhost.under = true;
		player.transform.position = slender.transform.position;
		// The camera target ends 10 units from the trash at x -200, inside the hider's max of 30,
		// while the player stands on Slender's trigger.
		camTarget.transform.position = new Vector3(-190, 0, 0);
		PlayerLoop.RunFrames(2);
		Assert.True(!highway.lit.activeSelf && highway.ghost.activeSelf);
		Assert.True(slender.bod.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.True(hide.hide.activeSelf);

		// The player leaves Slender's trigger; two frames later the right leg's renderer is off.
		player.transform.position = new Vector3(0, 0, -100);
		// The bat gets both a Rigidbody and a collider, which a trigger contact with the bottle
		// needs in Unity, and a low-attack tag.
		GameObject bat = new GameObject("Bat", typeof(Rigidbody), typeof(BoxCollider));
		bat.tag = "Attack_Low";
		bat.transform.position = shatter.transform.position;
		PlayerLoop.RunFrames(2);
		Assert.False(slender.rleg.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.True(shatter.glass.activeSelf && !shatter.bottlerend.enabled);
		// Within 60 more frames the bottle's object is destroyed, and a destroyed Unity object
		// compares equal to null.
		Assert.True(RunUntil(() => shatter == null, 60));
	}
}
