using System;
using System.IO;
using UnityEngine;
using Xunit;

// The objects the survivors' scripts use, built with the game's own components: a player's body, a survivor
// with its meeting zone and dialog text, prefabs (kept under an inactive holder) and CSV tables from data/.
static class SurvivorScene
{
	// Player 1, joined (alive) and standing there.
	public static GameObject Player(Vector3 at)
	{
		MapChooser.player1Dead = false;
		GameObject p = new GameObject("Player1", typeof(Rigidbody), typeof(BoxCollider));
		p.tag = "Player";
		p.transform.position = at;
		return p;
	}

	public static GameObject Prefab(string name, params Type[] types)
	{
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		GameObject go = new GameObject(name, types);
		go.transform.parent = holder.transform;
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// Something the player picks up by walking into it.
	public static GameObject Pickup(string name, Vector3 at, params Type[] types)
	{
		GameObject go = new GameObject(name, typeof(SphereCollider), typeof(Pickup));
		go.GetComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<Pickup>().timed = false;
		foreach (Type t in types) go.AddComponent(t);
		go.transform.position = at;
		return go;
	}

	// A survivor: the zone where it meets players and zombies, its body, animation, gun and dialog.
	public static NPCController2 Npc(string name, int character, Vector3 at)
	{
		GameObject go = new GameObject(name, typeof(Rigidbody), typeof(SphereCollider), typeof(SurvivorAnim), typeof(NPCController2));
		go.transform.position = at;
		go.GetComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<SphereCollider>().radius = 3;
		NPCController2 npc = go.GetComponent<NPCController2>();
		npc.character = character;
		npc.npcSpeed = 10;
		npc.minDist = 2;
		npc.cooldown = 0.5f;
		npc.anim = go.GetComponent<SurvivorAnim>();
		npc.anim.npc = true;
		npc.gun = Child(go, "Gun");
		npc.bullet = Prefab("Bullet");
		npc.sound = Prefab("Shot");
		npc.flash = Prefab("Flash");
		npc.dialog = Child(go, "Dialog", typeof(TextMesh));
		npc.dialog.SetActive(false);
		return npc;
	}

	public static TextMesh Text(NPCController2 npc) { return npc.dialog.GetComponent<TextMesh>(); }

	public static void Table(GameObject go, string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Program.sln"))) dir = Path.GetDirectoryName(dir);
		go.AddComponent<CSVTable>().file = new TextAsset(File.ReadAllText(Path.Combine(dir, "data", file)));
	}

	// The player walks there at a walking pace.
	public static void Walk(GameObject player, Vector3 to)
	{
		for (int i = 0; i < 3000 && Vector3.Distance(player.transform.position, to) > 0.01f; i++)
		{
			player.transform.position = Vector3.MoveTowards(player.transform.position, to, 0.1f);
			PlayerLoop.RunFrame();
		}
	}

	public static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (go.name == name) n++;
		return n;
	}
}

public class SurvivorTests : WorldTest
{
	GameObject player;

	// The player comes back to the survivor and the players take the road home (the map target becomes
	// the camp): the survivor walks to the camp and leaves the map.
	void Escort(NPCController2 npc)
	{
		SurvivorScene.Walk(player, npc.transform.position + new Vector3(-2.5f, 0, 0));
		PlayerLoop.RunFrames(5);
		MapManager.targetMap = 0;
		Assert.True(RunUntil(() => npc == null, 600));
	}

	[Fact]
	public void J28_RescuedSurvivorFollowsThePlayerHomeAndUnlocksItsCharacter()
	{
		CharacterSelect.sheriff = true;
		MapManager.currentMap = MapManager.targetMap = 5;
		NPCController2 farmer = null, sheriff = null;
		GameObject spot = null, body = null;
		PlayerLoop.Build(() =>
		{
			player = SurvivorScene.Player(new Vector3(20, 1, 0));
			farmer = SurvivorScene.Npc("Farmer", 2, Vector3.zero);
			spot = new GameObject("Spot");
			spot.transform.position = new Vector3(30, 1, 0);
			farmer.gameObject.AddComponent<NoQuest>().text = SurvivorScene.Text(farmer);
			farmer.GetComponent<NoQuest>().spot = new GameObject[] { spot };
			sheriff = SurvivorScene.Npc("Sheriff", 1, new Vector3(-30, 1, 0));
			sheriff.gameObject.AddComponent<NoQuest>().notrandom = true;
			sheriff.GetComponent<NoQuest>().text = SurvivorScene.Text(sheriff);
		});
		PlayerLoop.RunFrame();
		Assert.True(sheriff == null);
		Assert.True(spot == null);
		Assert.Equal(new Vector3(30, 1, 0), farmer.transform.position);
		Assert.False(farmer.dialog.activeSelf);

		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.True(farmer.dialog.activeSelf);
		Assert.Equal("Please Take me\nTo Your Camp!", SurvivorScene.Text(farmer).text);
		SurvivorScene.Walk(player, new Vector3(12, 1, 0));
		PlayerLoop.RunFrames(20);
		Assert.True(Vector3.Distance(player.transform.position, farmer.transform.position) <= 2.1f);
		Assert.False(CharacterSelect.farmer);

		MapManager.targetMap = 0;
		Assert.True(RunUntil(() => farmer == null, 600));
		Assert.True(CharacterSelect.farmer);

		// A bitten survivor turns after the resurrection time of Zombify.csv (4 s).
		PlayerLoop.Build(() =>
		{
			body = new GameObject("Bitten", typeof(ZombifyNPC));
			SurvivorScene.Table(body, "Zombify.csv");
			body.GetComponent<ZombifyNPC>().zombie = SurvivorScene.Prefab("Zombie");
		});
		PlayerLoop.RunFrames(195);
		Assert.True(body != null);
		PlayerLoop.RunFrames(10);
		Assert.True(body == null);
		Assert.Equal(1, SurvivorScene.Count("Zombie(Clone)"));
	}
}
