using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTravelTests : WorldTest
{
	static string Root()
	{
		string d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "Program.sln"))) d = Path.GetDirectoryName(d);
		return d;
	}

	static CSVTable Csv(GameObject go, string table)
	{
		CSVTable c = go.AddComponent<CSVTable>();
		c.file = new TextAsset(File.ReadAllText(Path.Combine(Root(), "data", table + ".csv")));
		return c;
	}

	static GameObject Obj(string name, Transform parent, Vector3 pos, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		if (parent) g.transform.parent = parent;
		g.transform.position = pos;
		return g;
	}

	static BoxCollider Trigger(GameObject g, float size)
	{
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = Vector3.one * size;
		return c;
	}

	// A player body as the scripts look it up: /Players/PlayerN, tagged Player, with a rigidbody.
	static GameObject Body(int n, Vector3 pos)
	{
		GameObject players = GameObject.Find("/Players") ?? new GameObject("Players");
		GameObject p = Obj("Player" + n, players.transform, pos, typeof(Rigidbody), typeof(BoxCollider));
		p.tag = "Player";
		return p;
	}

	// The overworld of scene 2: the map with its tiles, the camera that follows the map's target,
	// the objective title and one exit trigger that leads to tile 1.
	class Overworld
	{
		public MapManager manager;
		public Transform camera, tile1;
		public TextMesh title;
		public MapChooser exit;
	}

	static Overworld BuildOverworld()
	{
		Overworld w = new Overworld();
		GameObject map = Obj("Map", null, Vector3.zero, typeof(MapManager));
		Csv(map, "MapManager");
		Transform target = Obj("CameraTarget", map.transform, Vector3.zero).transform;
		Transform tile0 = Obj("0", map.transform, Vector3.zero).transform;
		w.tile1 = Obj("1", map.transform, new Vector3(0, 0, 60)).transform;
		w.manager = map.GetComponent<MapManager>();
		w.manager.camTarget = target;
		w.manager.map = new Transform[] { tile0, w.tile1 };

		GameObject cams = Obj("Cameras", null, Vector3.zero, typeof(SmoothFollow2D), typeof(CameraPan));
		SmoothFollow2D follow = cams.GetComponent<SmoothFollow2D>();
		follow.target = target;
		follow.cam = true;
		CameraPan pan = cams.GetComponent<CameraPan>();
		pan.follow = follow;
		pan.camtarget = target;
		pan.toggle = Obj("Toggle", cams.transform, Vector3.zero).transform;
		pan.topdown = new GameObject[0];
		w.camera = cams.transform;

		GameObject obj = Obj("Objective", null, Vector3.zero, typeof(Objective), typeof(TextMesh));
		Csv(obj, "Objective");
		w.title = obj.GetComponent<TextMesh>();
		obj.GetComponent<Objective>().title = w.title;

		GameObject exit = Obj("Exit", map.transform, new Vector3(0, 0, 20), typeof(MapChooser));
		Trigger(exit, 4);
		w.exit = exit.GetComponent<MapChooser>();
		w.exit.level = 1;
		w.exit.marker1 = new GameObject("m1");
		w.exit.marker2 = new GameObject("m2");
		w.exit.marker3 = new GameObject("m3");
		w.exit.marker4 = new GameObject("m4");
		w.exit.p3 = new GameObject("p3");
		w.exit.p4 = new GameObject("p4");
		return w;
	}

	static void LoadScene(int index, Action build)
	{
		SceneManager.RegisterScene(index, build);
		SceneManager.LoadScene(index);
		PlayerLoop.RunFrame();
	}

	public WorldTravelTests()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	// J22: the living player in the exit trigger sends the camera to tile 1; dead, the party goes
	// home after 3 seconds and revives there.
	[Fact]
	public void PlayerInAnExitTravelsToTheNextTileAndAnAllDeadPartyGoesHome()
	{
		Overworld w = null;
		GameObject p1 = null;
		MapChooser.neededPlayers = 1;
		MapChooser.player1Dead = false;
		LoadScene(2, () => { w = BuildOverworld(); p1 = Body(1, new Vector3(0, 0, 5)); });
		PlayerLoop.RunFrames(5);
		Assert.Equal(0, MapManager.currentMap);
		Assert.Equal("DEV CAMP", w.title.text);

		p1.transform.position = new Vector3(0, 0, 20);
		Assert.True(RunUntil(() => MapManager.currentMap == 1, 10));
		Assert.Equal(1, Objective.task);
		Assert.False(CameraPan.zoom);
		PlayerLoop.RunFrames(200);
		Assert.Equal("EXPLORATION\nDEMO", w.title.text);
		Assert.True(Math.Abs(w.camera.position.z - (60 - w.camera.GetComponent<SmoothFollow2D>().distance)) < 1f);

		// On the tile, the objective's trigger opens once the car that blocks it is destroyed.
		ClearTheWay way = null;
		PlayerLoop.Build(() =>
		{
			way = Obj("Blocked", w.tile1, w.tile1.position, typeof(ClearTheWay)).GetComponent<ClearTheWay>();
			way.pushCar = Obj("PushCar", w.tile1, w.tile1.position);
			way.trigger = Trigger(Obj("Objective", w.tile1, w.tile1.position), 4);
			way.map = w.exit;
		});
		PlayerLoop.RunFrame();
		Assert.False(way.trigger.enabled);
		UnityEngine.Object.Destroy(way.pushCar);
		PlayerLoop.RunFrames(2);
		Assert.True(way.trigger.enabled);
		Assert.True(w.exit.lit);

		Cutscene.started = true;
		MapChooser.player1Dead = true;
		PlayerLoop.RunFrames(100);
		Assert.Equal(1, MapManager.currentMap);
		Assert.True(RunUntil(() => MapManager.currentMap == 0, 60));
		PlayerLoop.RunFrame();
		Assert.False(MapChooser.player1Dead);
		Assert.Equal("DEV CAMP", w.title.text);
	}
}
