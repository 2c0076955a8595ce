/*
 * Builds survivor scenes out of the game's own components and drives them as a player would. Each
 * test joins player 1 in the camp and sets the map. It builds its objects as a loaded scene
 * through SurvivorScene.Join, then moves the player with Walk (WASD) and Key. It checks the
 * survivor's dialog text, the quest statics and the CharacterSelect unlock flags. The test class's
 * player field must be set by Join before Escort or the walking helpers use it. Survivors are
 * found by a radius-3 trigger zone, so walking the player to within 3 units is what starts each
 * meeting.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The objects the survivors' scripts use, built with the game's own components: a player's body, a survivor
// with its meeting zone and dialog text, prefabs (kept under an inactive holder) and CSV tables from data/.
static class SurvivorScene
{
	// Player 1, joined in the camp (by Return) and put there; then the map is set and the test's objects come as a loaded scene.
	public static GameObject Join(Vector3 at, int map, Action scene)
	{
		GameObject p = WorldTest.JoinCamp(null);
		p.transform.position = at;
		// Current and target map are set to the same number before the scene is built. The tests
		// later change targetMap alone (to 0, the camp) to send everyone home.
		MapManager.currentMap = MapManager.targetMap = map;
		PlayerLoop.Build(scene);
		return p;
	}

	// Something the player picks up by walking into it.
	public static GameObject Pickup(string name, Vector3 at, params Type[] types)
	{
		// A trigger sphere lets the player walk through the pickup. Extra types are added after
		// Pickup, for example SheriffObjectives for a donut.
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
		// The Rigidbody lets the trigger sphere report contacts with players and zombies. Unity
		// only sends trigger events when one of the two colliders has a Rigidbody.
		GameObject go = new GameObject(name, typeof(Rigidbody), typeof(SphereCollider), typeof(SurvivorAnim), typeof(NPCController2));
		go.transform.position = at;
		go.GetComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<SphereCollider>().radius = 3;
		NPCController2 npc = go.GetComponent<NPCController2>();
		npc.character = character;
		// minDist 2 is how close the survivor follows. The rescue test checks the farmer ends
		// within 2.1 of the player.
		npc.npcSpeed = 10;
		npc.minDist = 2;
		npc.cooldown = 0.5f;
		npc.anim = go.GetComponent<SurvivorAnim>();
		npc.anim.npc = true;
		npc.gun = WorldTest.Child(go, "Gun");
		npc.bullet = WorldTest.Prefab("Bullet");
		npc.sound = WorldTest.Prefab("Shot");
		npc.flash = WorldTest.Prefab("Flash");
		// The dialog child carries the TextMesh that Text reads and the quests write into. It
		// starts hidden until a player comes near.
		npc.dialog = WorldTest.Child(go, "Dialog", typeof(TextMesh));
		npc.dialog.SetActive(false);
		return npc;
	}

	// A survivor with no task, who only asks to be taken to the camp.
	public static NPCController2 NoQuestNpc(string name, int character, Vector3 at)
	{
		NPCController2 npc = Npc(name, character, at);
		NoQuest q = npc.gameObject.AddComponent<NoQuest>();
		q.notrandom = true;
		// The no-quest script writes its line into the same TextMesh that Text returns.
		q.text = Text(npc);
		return npc;
	}

	// A simple follower (jock, housewife) that calls for help and says "let's go".
	public static NPCController Follower(string name, int map, Vector3 at, Type collect)
	{
		GameObject go = new GameObject(name, typeof(Rigidbody), typeof(SphereCollider), typeof(NPCController), collect);
		go.transform.position = at;
		go.GetComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<SphereCollider>().radius = 3;
		NPCController npc = go.GetComponent<NPCController>();
		npc.npcSpeed = 20;
		npc.minDist = 2;
		npc.map = map;
		npc.help = WorldTest.Prefab("Help");
		npc.letsgo = WorldTest.Prefab("LetsGo");
		// The collector type is only known at run time, so its public field "saved" is set by
		// reflection. A collector without a public field of that name would make GetField return
		// null.
		go.GetComponent(collect).GetType().GetField("saved").SetValue(go.GetComponent(collect), WorldTest.Prefab("Saved"));
		return npc;
	}

	// A roadside car with fuel to siphon.
	public static void StreetCar(Vector3 at)
	{
		GameObject car = new GameObject("StreetCar", typeof(Rigidbody), typeof(BoxCollider), typeof(StreetCar));
		car.transform.position = at;
		// A 3×1×3 trigger box around the car. Standing beside it and pressing Square (Key Q)
		// siphons fuel into Car.gas.
		car.GetComponent<BoxCollider>().isTrigger = true;
		car.GetComponent<BoxCollider>().size = new Vector3(3, 1, 3);
		StreetCar sc = car.GetComponent<StreetCar>();
		sc.mat = new Material[] { new Material() };
		sc.rend = new Renderer[0];
		sc.needle = WorldTest.Child(car, "Needle");
		sc.options = WorldTest.Child(car, "Options");
		sc.options.SetActive(false);
	}

	// A melee swing that hits what it touches.
	public static GameObject Swing(Vector3 at)
	{
		GameObject go = new GameObject("Swing", typeof(BoxCollider), typeof(Rigidbody));
		// The hit is carried by the tag. Kinematic keeps the body where it is placed, and the
		// object lasts 0.1 s, so each Swing is a single short hit.
		go.tag = "Attack_Medium";
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.transform.position = at;
		UnityEngine.Object.Destroy(go, 0.1f);
		return go;
	}

	// The player dies away from the camp: his body rises as a zombie (a bare one here).
	public static void Die(GameObject player)
	{
		Death death = player.GetComponent<Death>();
		// The corpse prefab has its Players script disabled and is already marked as a zombie with
		// 1 health. Setting the player's health to 0 and running one frame lets Death do the rest.
		death.zombieModel = WorldTest.Prefab("Corpse", typeof(Players), typeof(Death));
		death.zombieModel.GetComponent<Players>().enabled = false;
		death.zombieModel.GetComponent<Death>().zombie = true;
		death.zombieModel.GetComponent<Death>().health = 1;
		death.health = 0;
		PlayerLoop.RunFrame();
	}

	// A key pressed for two frames (Q is Square).
	public static void Key(KeyCode key)
	{
		// The key is held for two frames and released for two, so both the press and the release
		// are seen before the next step.
		Input.SetKey(key, true);
		PlayerLoop.RunFrames(2);
		Input.SetKey(key, false);
		PlayerLoop.RunFrames(2);
	}

	public static TextMesh Text(NPCController2 npc) { return npc.dialog.GetComponent<TextMesh>(); }

	// Something else moved there at a walking pace.
	public static void Move(GameObject go, Vector3 to)
	{
		// The object moves 0.1 units per frame and stops within 0.01 of the goal, for at most 3000
		// frames (300 units). For example, (30,1,30) to (29,1,11) is about 19.03 units, which
		// takes roughly 191 frames.
		for (int i = 0; i < 3000 && Vector3.Distance(go.transform.position, to) > 0.01f; i++)
		{
			go.transform.position = Vector3.MoveTowards(go.transform.position, to, 0.1f);
			PlayerLoop.RunFrame();
		}
	}

	// The player walks there with the keys (WASD).
	public static void Walk(GameObject player, Vector3 to)
	{
		// Capped at 600 frames. Height is ignored: the walk stops once x and z are each within
		// 0.25 of the goal.
		for (int i = 0; i < 600; i++)
		{
			Vector3 d = to - player.transform.position;
			if (Mathf.Abs(d.x) < 0.25f && Mathf.Abs(d.z) < 0.25f) break;
			// A key is held only while its axis is off by more than 0.15. Between 0.15 and 0.25
			// that axis rests while the other one finishes.
			Input.SetKey(KeyCode.D, d.x > 0.15f);
			Input.SetKey(KeyCode.A, d.x < -0.15f);
			Input.SetKey(KeyCode.W, d.z > 0.15f);
			Input.SetKey(KeyCode.S, d.z < -0.15f);
			PlayerLoop.RunFrame();
		}
		// All four keys are released and one frame runs, so the player stands still before the
		// next step.
		foreach (KeyCode k in new KeyCode[] { KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D }) Input.SetKey(k, false);
		PlayerLoop.RunFrame();
	}

}

public class SurvivorTests : WorldTest
{
	/// <summary>
	/// Set by each test from SurvivorScene.Join; Escort walks this player.
	/// </summary>
	GameObject player;

	// The player comes back to the survivor and the players take the road home (the map target becomes
	// the camp): the survivor walks to the camp and leaves the map.
	void Escort(NPCController2 npc)
	{
		// Standing 2.5 to the left puts the player inside the survivor's radius-3 zone, and five
		// frames let it take him as its player. The wait then ends when the survivor object has
		// been destroyed on leaving the map.
		SurvivorScene.Walk(player, npc.transform.position + new Vector3(-2.5f, 0, 0));
		PlayerLoop.RunFrames(5);
		MapManager.targetMap = 0;
		Assert.True(RunUntil(() => npc == null, 600));
	}

	[Fact]
	public void RescuedSurvivorFollowsThePlayerHomeAndUnlocksItsCharacter()
	{
		// The sheriff is already unlocked, so its survivor is removed on the first frame (checked
		// below).
		CharacterSelect.sheriff = true;
		NPCController2 farmer = null, sheriff = null;
		GameObject spot = null, body = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 5, () =>
		{
			farmer = SurvivorScene.Npc("Farmer", 2, Vector3.zero);
			spot = new GameObject("Spot");
			spot.transform.position = new Vector3(30, 1, 0);
			farmer.gameObject.AddComponent<NoQuest>().text = SurvivorScene.Text(farmer);
			// With one spot listed, the farmer is moved onto it at (30,1,0) and the spot object
			// itself is removed.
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

		// At x 27 the player is 3 units from the farmer at x 30, the edge of its zone.
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.True(farmer.dialog.activeSelf);
		Assert.Equal("Please Take me\nTo Your Camp!", SurvivorScene.Text(farmer).text);
		SurvivorScene.Walk(player, new Vector3(12, 1, 0));
		PlayerLoop.RunFrames(20);
		Assert.True(Vector3.Distance(player.transform.position, farmer.transform.position) <= 2.1f);
		// Following the player does not unlock the farmer; only reaching the camp does.
		Assert.False(CharacterSelect.farmer);

		MapManager.targetMap = 0;
		Assert.True(RunUntil(() => farmer == null, 600));
		Assert.True(CharacterSelect.farmer);

		// A bitten survivor turns after the resurrection time of Zombify.csv (4 s).
		PlayerLoop.Build(() =>
		{
			body = new GameObject("Bitten", typeof(ZombifyNPC));
			AddTable(body, "Zombify.csv");
			body.GetComponent<ZombifyNPC>().zombie = Prefab("Zombie");
		});
		// At the loop's frame step the 4 s falls between frame 195 and frame 205. The bitten body
		// is still there at 195 and has been replaced by one zombie at 205.
		PlayerLoop.RunFrames(195);
		Assert.True(body != null);
		PlayerLoop.RunFrames(10);
		Assert.True(body == null);
		Assert.Equal(1, Count("Zombie(Clone)"));
	}

	[Fact]
	public void FarmerQuestClearsTheDeadFixesTheFenceHarvestsAndGoesHome()
	{
		NPCController2 npc = null;
		GameObject fence = null;
		// Eighteen corn plants with four cobs each give 72 cobs.
		GameObject[] cobs = new GameObject[18 * 4];
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 7, () =>
		{
			npc = SurvivorScene.Npc("Farmer", 2, new Vector3(30, 1, 0));
			FarmerQuest quest = npc.gameObject.AddComponent<FarmerQuest>();
			quest.text = SurvivorScene.Text(npc);
			quest.hole = Prefab("Hole");
			// Twelve zombie objectives in the hole prefab give the "12/12" count.
			for (int i = 0; i < 12; i++) Child(quest.hole, "Zombie", typeof(FarmerObjectives)).GetComponent<FarmerObjectives>().zombie = true;
			quest.randomspots = new Transform[] { new GameObject("Spot").transform };
			GameObject line = new GameObject("FenceLine", typeof(BoxCollider), typeof(FarmerObjectives));
			line.transform.position = new Vector3(30, 1, 10);
			line.GetComponent<BoxCollider>().isTrigger = true;
			line.GetComponent<FarmerObjectives>().fence = true;
			fence = Prefab("Wood_Fence_Build", typeof(BoxCollider), typeof(Rigidbody));
			for (int i = 0; i < 18; i++)
			{
				GameObject plant = new GameObject("Corn", typeof(Corn), typeof(FarmerObjectives));
				plant.GetComponent<FarmerObjectives>().harvest = true;
				Corn corn = plant.GetComponent<Corn>();
				corn.corn1 = cobs[i * 4] = Child(plant, "Cob");
				corn.corn2 = cobs[i * 4 + 1] = Child(plant, "Cob");
				corn.corn3 = cobs[i * 4 + 2] = Child(plant, "Cob");
				corn.corn4 = cobs[i * 4 + 3] = Child(plant, "Cob");
			}
		});
		TextMesh text = SurvivorScene.Text(npc);
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.Equal("Clear the dead!\n12/12", text.text);
		Transform hole = GameObject.Find("Hole(Clone)").transform;
		Assert.Equal(12, hole.childCount);
		GameObject[] zombies = new GameObject[12];
		for (int i = 0; i < 12; i++) zombies[i] = hole.GetChild(i).gameObject;
		// Destroying 5 of the 12 zombies brings the count to "7/12"; the text follows the children
		// that remain.
		for (int i = 0; i < 5; i++) UnityEngine.Object.Destroy(zombies[i]);
		PlayerLoop.RunFrames(2);
		Assert.Equal("Clear the dead!\n7/12", text.text);
		for (int i = 5; i < 12; i++) UnityEngine.Object.Destroy(zombies[i]);
		PlayerLoop.RunFrames(2);
		Assert.Equal("Fix My Fence!", text.text);

		// A fence instance placed at the fence line's position, (30,1,10), overlaps its trigger
		// and completes that step.
		UnityEngine.Object.Instantiate(fence, new Vector3(30, 1, 10), Quaternion.identity);
		PlayerLoop.RunFrames(3);
		Assert.Equal("Harvest my crops!", text.text);
		// With one cob left the harvest step stays open; destroying that last cob finishes the
		// quest.
		for (int i = 0; i < cobs.Length - 1; i++) UnityEngine.Object.Destroy(cobs[i]);
		PlayerLoop.RunFrames(3);
		Assert.Equal("Harvest my crops!", text.text);
		UnityEngine.Object.Destroy(cobs[cobs.Length - 1]);
		PlayerLoop.RunFrames(4);
		Assert.Equal("Take me\nTo Your Camp!", text.text);
		Assert.True(npc.complete);
		Escort(npc);
		Assert.True(CharacterSelect.farmer);
	}

	[Fact]
	public void SheriffQuestFindsThePartnerADonutBuildsATowerAndGoesHome()
	{
		NPCController2 npc = null;
		GameObject tower = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 9, () =>
		{
			npc = SurvivorScene.Npc("Sheriff", 1, new Vector3(30, 1, 0));
			SheriffQuest quest = npc.gameObject.AddComponent<SheriffQuest>();
			quest.text = SurvivorScene.Text(npc);
			// The partner prefab carries the badge pickup. It is spawned at the only random spot,
			// (30,1,20), where the player then walks to take the badge.
			quest.partner = Prefab("Partner");
			GameObject badge = Child(quest.partner, "Badge", typeof(SphereCollider), typeof(Pickup), typeof(SheriffObjectives));
			badge.GetComponent<SphereCollider>().isTrigger = true;
			badge.GetComponent<Pickup>().timed = false;
			badge.GetComponent<SheriffObjectives>().badge = true;
			GameObject spot = new GameObject("Spot");
			spot.transform.position = new Vector3(30, 1, 20);
			quest.randomspots = new Transform[] { spot.transform };
			GameObject donut = SurvivorScene.Pickup("Donut", new Vector3(10, 1, 20));
			SheriffObjectives d = donut.AddComponent<SheriffObjectives>();
			d.donut = true;
			d.arrow = Child(donut, "Arrow");
			tower = Prefab("Tower", typeof(SheriffObjectives));
			tower.GetComponent<SheriffObjectives>().tower = true;
		});
		TextMesh text = SurvivorScene.Text(npc);
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.Equal("Help Find\nmy partner!", text.text);
		Assert.Equal(new Vector3(30, 1, 20), GameObject.Find("Partner(Clone)").transform.position);
		SurvivorScene.Walk(player, new Vector3(30, 1, 20));
		PlayerLoop.RunFrames(2);
		Assert.Equal("Find a donut!", text.text);
		SurvivorScene.Walk(player, new Vector3(10, 1, 20));
		PlayerLoop.RunFrames(2);
		Assert.Equal("Build a tower!", text.text);
		// Any tower instance completes the last step; its position is not tied to the sheriff.
		UnityEngine.Object.Instantiate(tower, new Vector3(15, 1, 15), Quaternion.identity);
		PlayerLoop.RunFrames(2);
		Assert.Equal("Take me\nTo Your Camp!", text.text);
		Escort(npc);
		Assert.True(CharacterSelect.sheriff);
	}

	[Fact]
	public void CounselorQuestGathersWoodAMushroomSavesTheKidsAndGoesHome()
	{
		NPCController2 npc = null;
		GameObject wood = null, buskids = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 11, () =>
		{
			npc = SurvivorScene.Npc("Counselor", 3, new Vector3(30, 1, 0));
			CounselorQuest quest = npc.gameObject.AddComponent<CounselorQuest>();
			quest.text = SurvivorScene.Text(npc);
			quest.kidsobj = Prefab("Kids");
			for (int i = 0; i < 3; i++) Child(quest.kidsobj, "Kid", typeof(CounselorObjectives)).GetComponent<CounselorObjectives>().kid = true;
			buskids = quest.buskids = new GameObject("BusKids");
			quest.kidspos = new GameObject("KidsPos").transform;
			quest.kidspos.position = new Vector3(60, 1, 0);
			// Wood is a world resource that the player gathers by walking into it, and it is
			// destroyed on pickup.
			wood = new GameObject("Wood", typeof(Rigidbody), typeof(BoxCollider), typeof(WorldResources));
			wood.transform.position = new Vector3(30, 1, 10);
			wood.GetComponent<WorldResources>().wood = true;
			wood.GetComponent<WorldResources>().timed = false;
			GameObject mushroom = SurvivorScene.Pickup("Mushroom", new Vector3(10, 1, 10));
			CounselorObjectives m = mushroom.AddComponent<CounselorObjectives>();
			m.mushroom = true;
			m.arrow = Child(mushroom, "Arrow");
		});
		TextMesh text = SurvivorScene.Text(npc);
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.Equal("Gather wood!", text.text);
		SurvivorScene.Walk(player, wood.transform.position);
		PlayerLoop.RunFrames(2);
		Assert.True(wood == null);
		Assert.Equal("Gather Mushroom!", text.text);
		SurvivorScene.Walk(player, new Vector3(10, 1, 10));
		PlayerLoop.RunFrames(2);
		Assert.Equal("Save The Kids!", text.text);
		// Spawning the kids at kidspos removes the bus kids object.
		Assert.True(buskids == null);
		GameObject kids = GameObject.Find("Kids(Clone)");
		Assert.Equal(new Vector3(60, 1, 0), kids.transform.position);

		// The kids are led into the camp, where they are taken in.
		kids.transform.position = new Vector3(0, 1, 5);
		// The kids count as saved because they are destroyed at a camp position, (0,1,5). In the
		// lost-kids test, a kid destroyed at (60,1,0) fails the call instead.
		UnityEngine.Object.Destroy(kids);
		PlayerLoop.RunFrames(2);
		Assert.Equal("Take me\nTo Your Camp!", text.text);
		Assert.True(CounselorQuest.allsaved);
		Escort(npc);
		Assert.True(CharacterSelect.counselor);
	}

	[Fact]
	public void DrunkQuestGathersGasFindsPizzaSmashesBottlesAndGoesHome()
	{
		TutorialQuest.objective = 31;
		NPCController2 npc = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 13, () =>
		{
			npc = SurvivorScene.Npc("Drunk", 4, new Vector3(30, 1, 0));
			DrunkQuest quest = npc.gameObject.AddComponent<DrunkQuest>();
			quest.text = SurvivorScene.Text(npc);
			quest.fire = Prefab("Fire");
			quest.firepos = new GameObject("FirePos").transform;
			quest.bottlesobjs = Prefab("Bottles");
			// Forty bottle objectives are placed at bottlepos once the pizza step is done.
			for (int i = 0; i < 40; i++)
			{
				GameObject b = Child(quest.bottlesobjs, "Bottle", typeof(BoxCollider), typeof(Renderer), typeof(BottleShatter), typeof(DrunkObjectives));
				b.GetComponent<BoxCollider>().isTrigger = true;
				b.GetComponent<DrunkObjectives>().bottles = true;
				BottleShatter shatter = b.GetComponent<BottleShatter>();
				shatter.bottle = b;
				shatter.bottlerend = b.GetComponent<Renderer>();
				shatter.glass = Child(b, "Glass");
				shatter.glass.SetActive(false);
			}
			quest.bottlepos = new GameObject("BottlePos").transform;
			quest.bottlepos.position = new Vector3(0, 1, 40);

			SurvivorScene.StreetCar(new Vector3(30, 1, 10));

			GameObject pizza = new GameObject("PizzaBox", typeof(Rigidbody), typeof(BoxCollider), typeof(PizzaBox), typeof(DrunkObjectives));
			pizza.transform.position = new Vector3(10, 1, 10);
			pizza.GetComponent<DrunkObjectives>().pizza = true;
			pizza.GetComponent<DrunkObjectives>().arrow = Child(pizza, "Arrow");
		});
		TextMesh text = SurvivorScene.Text(npc);
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.Equal("Gather some Gas!", text.text);
		// At (30,1,8) the player is beside the car's trigger box, which spans z 8.5 to 11.5, so
		// Square siphons fuel. Siphoning also starts one fire.
		SurvivorScene.Walk(player, new Vector3(30, 1, 8));
		SurvivorScene.Key(KeyCode.Q);
		Assert.True(Car.gas > 0);
		Assert.Equal(1, Count("Fire(Clone)"));
		Assert.Equal("Find Pizza!", text.text);

		SurvivorScene.Walk(player, new Vector3(10, 1, 8));
		// The swing at z 9.5 meets the pizza box's default unit box, which spans z 9.5 to 10.5,
		// and breaking it finishes the pizza step.
		SurvivorScene.Swing(new Vector3(10, 1, 9.5f));
		PlayerLoop.RunFrames(3);
		Assert.Equal("Smash bottles!", text.text);
		Assert.Equal(40, Count("Bottle"));

		// One swing where the bottles stand starts them breaking. Three frames later the text is
		// unchanged, and after 50 more frames all 40 are gone and the quest is done.
		SurvivorScene.Swing(new Vector3(0, 1, 40));
		PlayerLoop.RunFrames(3);
		Assert.Equal("Smash bottles!", text.text);
		PlayerLoop.RunFrames(50);
		Assert.Equal(0, Count("Bottle"));
		Assert.Equal("Take me\nTo Your Camp!", text.text);
		Escort(npc);
		Assert.True(CharacterSelect.drunk);
	}

	[Fact]
	public void JockNurseAndGravediggerAreRescuedOnce()
	{
		// The housewife is already unlocked, so her follower is removed within 60 frames, leaving
		// the jock's single call for help.
		CharacterSelect.housewife = true;
		NPCController jock = null, housewife = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 12, () =>
		{
			jock = SurvivorScene.Follower("Jock", 12, new Vector3(30, 1, 0), typeof(CollectJock));
			housewife = SurvivorScene.Follower("Housewife", 12, new Vector3(-30, 1, 0), typeof(CollectHousewife));
		});
		PlayerLoop.RunFrames(60);
		Assert.True(housewife == null);
		Assert.Equal(1, Count("Help(Clone)"));
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.Equal(1, Count("LetsGo(Clone)"));
		SurvivorScene.Walk(player, new Vector3(20, 1, 0));
		Assert.True(jock.transform.position.x < 29);
		// Only the current map is set to the camp here, and that alone saves the nearby jock and
		// spawns the Saved prefab once.
		MapManager.currentMap = 0;
		PlayerLoop.RunFrames(2);
		Assert.True(jock == null);
		Assert.True(CharacterSelect.jock);
		Assert.Equal(1, Count("Saved(Clone)"));

		// The nurse, placed once in the hospital: the first rescue saves her, the rescue in the camp unlocks her.
		// The joined player goes along (the game keeps /Players).
		NPCController2 nurse = null, copy = null;
		// Keeps the joined player across the scene loads below.
		UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("/Players"));
		SceneManager.RegisterScene(5, () =>
		{
			nurse = SurvivorScene.NoQuestNpc("Nurse", 7, new Vector3(30, 1, 0));
			copy = SurvivorScene.NoQuestNpc("Nurse", 7, new Vector3(-30, 1, 0));
		});
		SceneManager.RegisterScene(2, () => { nurse = SurvivorScene.NoQuestNpc("Nurse", 7, new Vector3(30, 1, 0)); });
		MapManager.currentMap = MapManager.targetMap = 88;
		SceneManager.LoadScene(5);
		PlayerLoop.RunFrames(2);
		player.transform.position = new Vector3(20, 1, 0);
		// Only one nurse is placed per scene; the second copy is removed on load.
		Assert.True(copy == null);
		Escort(nurse);
		// The first escort marks the nurse as saved without unlocking her. The escort from the
		// camp scene (index 2) unlocks her.
		Assert.True(NPCController2.savednurse);
		Assert.False(CharacterSelect.nurse);
		SceneManager.LoadScene(2);
		PlayerLoop.RunFrames(2);
		player.transform.position = new Vector3(20, 1, 0);
		Escort(nurse);
		Assert.True(CharacterSelect.nurse);

		// The gravedigger's coffin is placed once; breaking it lets him out.
		GameObject second = null;
		SceneManager.RegisterScene(4, () =>
		{
			GameObject digger = SurvivorScene.NoQuestNpc("Gravedigger", 9, Vector3.zero).gameObject;
			// The digger waits under the inactive prefab holder. Of the two graves, only one is
			// kept on load.
			digger.transform.parent = Prefabs();
			for (int i = 0; i < 2; i++)
			{
				GameObject grave = new GameObject("Grave");
				grave.transform.position = new Vector3(10 + 20 * i, 1, 0);
				GameObject coffin = Child(grave, "Coffin", typeof(BoxCollider), typeof(Coffin));
				coffin.GetComponent<Coffin>().obj = digger;
				second = grave;
			}
		});
		SceneManager.LoadScene(4);
		PlayerLoop.RunFrames(2);
		Assert.True(second == null);
		SurvivorScene.Swing(new Vector3(10, 1, 0));
		PlayerLoop.RunFrames(3);
		Assert.True(GameObject.Find("Coffin") == null);
		NPCController2 gravedigger = UnityEngine.Object.FindObjectOfType<NPCController2>();
		Assert.Equal(9, gravedigger.character);
		// The digger comes out at (0, 0.25, -3) from the first grave at (10,1,0), parented to that
		// grave.
		Assert.Equal(new Vector3(10, 1.25f, -3), gravedigger.transform.position);
		Assert.Equal("Grave", gravedigger.transform.parent.name);
		Assert.True(NPCController2.diggerplaced);
	}

	[Fact]
	public void FriendlyNpcAndTowerNpcShootZombiesInRange()
	{
		NPCController2 npc = null;
		TowerNPC guard = null;
		GameObject zombie = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 5, () =>
		{
			npc = SurvivorScene.NoQuestNpc("Sheriff", 1, new Vector3(30, 1, 0));
			GameObject tower = new GameObject("Tower");
			GameObject g = new GameObject("TowerNPC", typeof(SphereCollider), typeof(SurvivorAnim), typeof(TowerNPC));
			g.transform.position = new Vector3(60, 1, 0);
			g.GetComponent<SphereCollider>().isTrigger = true;
			guard = g.GetComponent<TowerNPC>();
			guard.tower = tower;
			guard.cooldown = 0.5f;
			guard.detectDistance = 8;
			guard.anim = g.GetComponent<SurvivorAnim>();
			guard.gun = Child(g, "Gun");
			guard.bullet = Prefab("TowerBullet");
			guard.sound = Prefab("Shot");
			guard.flash = Prefab("Flash");
			zombie = new GameObject("Zombie", typeof(Rigidbody), typeof(BoxCollider));
			zombie.tag = "Zombie";
			zombie.transform.position = new Vector3(30, 1, 30);
		});
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		// The sheriff takes the player and follows him north, ending past z 7, before any zombie
		// is near.
		SurvivorScene.Walk(player, new Vector3(27, 1, 10));
		Assert.True(npc.transform.position.z > 7);
		Assert.Equal(0, Count("Bullet(Clone)"));

		// The zombie is brought near the sheriff. Within 60 frames and at a 0.5 s cooldown it
		// fires at least two bullets, while the tower guard, about 30 units away, fires none.
		SurvivorScene.Move(zombie, new Vector3(29, 1, 11));
		PlayerLoop.RunFrames(60);
		Assert.Same(zombie, npc.targetZombie);
		Assert.True(Count("Bullet(Clone)") >= 2);
		Assert.Equal(0, Count("TowerBullet(Clone)"));

		// At (55,1,0) the zombie is 5 units from the guard at (60,1,0), inside its detectDistance
		// of 8.
		SurvivorScene.Move(zombie, new Vector3(55, 1, 0));
		PlayerLoop.RunFrames(60);
		Assert.Same(zombie, guard.target);
		Assert.True(Count("TowerBullet(Clone)") >= 2);
	}

	[Fact]
	public void ShopKeeperAndTutorialGuideWalkTheirNodesAndStopForThePlayer()
	{
		ShopKeeperController keeper = null;
		GameObject[] nodes = new GameObject[3];
		// The player starts at (42,1,10), about 2 units from node 1 at (40,1,10), so the keeper
		// meets him on its way round the nodes.
		player = SurvivorScene.Join(new Vector3(42, 1, 10), 0, () =>
		{
			GameObject k = new GameObject("ShopKeeper", typeof(SphereCollider), typeof(Animation), typeof(ShopkeeperAnim), typeof(ShopKeeperController));
			k.transform.position = new Vector3(30, 1, 0);
			k.GetComponent<SphereCollider>().isTrigger = true;
			k.GetComponent<SphereCollider>().radius = 3;
			keeper = k.GetComponent<ShopKeeperController>();
			keeper.speed = 5;
			for (int i = 0; i < 3; i++) nodes[i] = new GameObject("Node");
			nodes[0].transform.position = new Vector3(40, 1, 0);
			nodes[1].transform.position = new Vector3(40, 1, 10);
			nodes[2].transform.position = new Vector3(30, 1, 10);
			keeper.Nodes = nodes;
			keeper.bone = Prefab("Bone");
			keeper.boneSpots = new GameObject[] { new GameObject("BoneSpot") };
			keeper.anim = k.GetComponent<ShopkeeperAnim>();
			keeper.dialog = Child(k, "Dialog");
			keeper.items = Child(k, "Items");
			keeper.dialog.SetActive(false);
			keeper.items.SetActive(false);
		});
		Animation walk = keeper.GetComponent<Animation>();
		Assert.True(RunUntil(() => Vector3.Distance(keeper.transform.position, nodes[0].transform.position) < 1.5f, 300));
		Assert.Equal("walk", walk.playing);
		Assert.False(keeper.items.activeSelf);
		// On the way to the first node the keeper drops one bone at its only bone spot.
		Assert.Equal(1, Count("Bone(Clone)"));
		// Near the player the keeper stops in place. It shows its items and dialog, zooms the
		// camera and switches to idle until the player walks away.
		Assert.True(RunUntil(() => keeper.items.activeSelf, 300));
		Vector3 stop = keeper.transform.position;
		PlayerLoop.RunFrames(20);
		Assert.Equal(stop, keeper.transform.position);
		Assert.True(keeper.dialog.activeSelf);
		Assert.True(CameraPan.zoom);
		Assert.Equal("idle", walk.playing);
		SurvivorScene.Walk(player, new Vector3(42, 1, 30));
		PlayerLoop.RunFrames(5);
		Assert.False(keeper.items.activeSelf);
		Assert.Equal("walk", walk.playing);

		// The camp's guide.
		TutorialNPC guide = GameObject.Find("/Cutscene/MountainMan").GetComponent<TutorialNPC>();
		Assert.Equal(0, TutorialQuest.objective);
		SurvivorScene.Walk(player, guide.transform.position + new Vector3(-4, 0, 0));
		Assert.True(guide.dialog.activeSelf);
		// Walking up to the camp guide starts its dialog. It then walks its route while objective
		// 0 runs up to 5, ending within 2 units of node 7.
		Assert.True(RunUntil(() => TutorialQuest.objective == 5, 300));
		Assert.True(Vector3.Distance(guide.transform.position, guide.Nodes[7].transform.position) <= 2);
	}

	[Fact]
	public void FollowersShareThePlayerLoseHimWhenHeRunsOffOrDiesAndLeaveOnceUnlocked()
	{
		NPCController2 drunk = null, hermit = null, calm = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 5, () =>
		{
			drunk = SurvivorScene.NoQuestNpc("Drunk", 4, new Vector3(30, 1, 0));
			hermit = SurvivorScene.NoQuestNpc("MountainMan", 10, new Vector3(30, 1, 8));
			calm = SurvivorScene.NoQuestNpc("GrimKey", 11, new Vector3(30, 1, -8));
			calm.dontshoot = true;
		});
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		SurvivorScene.Walk(player, new Vector3(27, 1, 8));
		// The drunk takes the player; the hermit nearby is not given him while the drunk has him.
		Assert.Same(player, drunk.targetPlayer);
		Assert.True(NPCController2.active);
		Assert.Null(hermit.targetPlayer);

		// Putting the player 30 units away drops the drunk's target and clears the shared active
		// flag.
		player.transform.position = new Vector3(27, 1, 30);
		PlayerLoop.RunFrames(2);
		Assert.Null(drunk.targetPlayer);
		Assert.False(NPCController2.active);
		// Once the drunk is unlocked, its survivor is removed.
		CharacterSelect.drunk = true;
		PlayerLoop.RunFrames(2);
		Assert.True(drunk == null);

		SurvivorScene.Walk(player, new Vector3(27, 1, -8));
		Assert.Same(player, calm.targetPlayer);
		SurvivorScene.Die(player);
		Assert.True(MapChooser.player1Dead);
		MapManager.targetMap = 0;
		// The player who has died is no longer followed. The survivor doesn't reach home and grim
		// key stays locked.
		PlayerLoop.RunFrames(100);
		Assert.True(calm.targetPlayer == null);
		Assert.False(calm.home);
		Assert.False(CharacterSelect.grimkey);
	}

	[Fact]
	public void KidsLostOutsideTheCampFailTheCallAndTheGirlScoutNeedsAllThree()
	{
		// The statics put the counselor's quest straight at the kids step, so meeting her shows
		// "Save The Kids!".
		CounselorQuest.objective = 3;
		CounselorQuest.started = true;
		CounselorQuest.failed = true;
		NPCController2 counselor = null, scout = null;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 11, () =>
		{
			counselor = SurvivorScene.Npc("Counselor", 3, new Vector3(30, 1, 0));
			CounselorQuest quest = counselor.gameObject.AddComponent<CounselorQuest>();
			quest.text = SurvivorScene.Text(counselor);
			quest.kidsobj = Prefab("Kid", typeof(CounselorObjectives));
			quest.kidsobj.GetComponent<CounselorObjectives>().kid = true;
			quest.kidspos = new GameObject("KidsPos").transform;
			quest.kidspos.position = new Vector3(60, 1, 0);
			scout = SurvivorScene.NoQuestNpc("GirlScout", 8, new Vector3(27, 1, 20));
			scout.dontshoot = true;
		});
		SurvivorScene.Walk(player, new Vector3(27, 1, 0));
		Assert.Equal("Save The Kids!", SurvivorScene.Text(counselor).text);
		GameObject kid = GameObject.Find("Kid(Clone)");
		Assert.Equal(new Vector3(60, 1, 0), kid.transform.position);
		// Two copies of the kid are made at camp positions, and the original is destroyed out at
		// (60,1,0). That failed kid sets the counselor's text to "...".
		GameObject[] led = { UnityEngine.Object.Instantiate(kid, new Vector3(0, 1, 5), Quaternion.identity), UnityEngine.Object.Instantiate(kid, new Vector3(5, 1, 0), Quaternion.identity) };
		UnityEngine.Object.Destroy(kid);
		PlayerLoop.RunFrames(2);
		Assert.Equal("...", SurvivorScene.Text(counselor).text);

		foreach (GameObject k in led) UnityEngine.Object.Destroy(k);
		PlayerLoop.RunFrames(3);
		Assert.Equal("Take me\nTo Your Camp!", SurvivorScene.Text(counselor).text);
		// The two kids destroyed in the camp count as 2, short of all three, so escorting the girl
		// scout does not unlock her.
		Assert.Equal(2, CounselorQuest.kids);
		Assert.False(CounselorQuest.allsaved);
		Escort(scout);
		Assert.False(CharacterSelect.girlscout);
	}

	// On a map past build index nine a survivor still to be found stays; the nurse (as the digger) does not come there.
	[Fact]
	public void OnALateMapASurvivorStillToBeFoundStaysAndTheNurseLeaves()
	{
		NPCController2 sheriff = null, nurse = null;
		SceneManager.RegisterScene(10, () =>
		{
			sheriff = SurvivorScene.NoQuestNpc("Sheriff", 1, new Vector3(10, 1, 0));
			nurse = SurvivorScene.NoQuestNpc("Nurse", 7, new Vector3(-10, 1, 0));
		});
		SceneManager.LoadScene(10);
		PlayerLoop.RunFrames(3);
		// The sheriff survivor is kept on scene 10, while the nurse is removed on load.
		Assert.True(sheriff != null);
		Assert.True(nurse == null);
	}

	[Fact]
	public void ATowerNpcWhoseTowerFallsLeavesItsPostAndABody()
	{
		// The counselor's tower flag stays set while the tower stands. Destroying the tower clears
		// it, removes the guard and leaves one body.
		BuildHealth.counselor = true;
		TowerNPC guard = null;
		GameObject tower = null;
		PlayerLoop.Build(() =>
		{
			tower = new GameObject("Tower");
			GameObject g = new GameObject("TowerNPC", typeof(SphereCollider), typeof(SurvivorAnim), typeof(TowerNPC));
			guard = g.GetComponent<TowerNPC>();
			guard.tower = tower;
			guard.character = 3;
			guard.cooldown = 1;
			guard.anim = g.GetComponent<SurvivorAnim>();
			guard.body = Prefab("Body");
		});
		PlayerLoop.RunFrames(10);
		Assert.True(BuildHealth.counselor);
		UnityEngine.Object.Destroy(tower);
		PlayerLoop.RunFrames(2);
		Assert.False(BuildHealth.counselor);
		Assert.True(guard == null);
		Assert.Equal(1, Count("Body(Clone)"));
	}

	[Fact]
	public void AKidWalksWithItsPlayersMoves()
	{
		Cutscene.started = true;
		Kid kid = null;
		PlayerLoop.Build(() =>
		{
			// The InControl manager object is created alongside the keyboard-bound PlayerActions
			// given to the Players script.
			new GameObject("InControl", typeof(InControl.InControlManager));
			GameObject k = new GameObject("Kid", typeof(Rigidbody), typeof(Players), typeof(Kid));
			// Players is disabled, so only the Kid script moves the body, reading player 1's
			// actions.
			k.GetComponent<Players>().enabled = false;
			k.GetComponent<Players>().Actions = PlayerActions.CreateWithKeyboardBindings();
			kid = k.GetComponent<Kid>();
			kid.PlayerFunctions = k.GetComponent<Players>();
			kid.player = 1;
			kid.speed = 300;
			kid.rotateSpeed = 10;
		});
		PlayerLoop.RunFrames(10);
		// The kid stays at the origin while no key is held. Holding D moves it along +x only, with
		// z staying within 0.01.
		Assert.Equal(Vector3.zero, kid.transform.position);
		Input.SetKey(KeyCode.D, true);
		PlayerLoop.RunFrames(30);
		Assert.True(kid.transform.position.x > 1);
		Assert.True(Mathf.Abs(kid.transform.position.z) < 0.01f);
	}

	[Fact]
	public void ThingsFoundBeforeTheirQuestHasStartedDoNotCount()
	{
		// The fuel and the donut are taken before either quest has started. Car.gas rises and the
		// donut is picked up, but DrunkQuest.gas stays false and SheriffQuest.donuts stays at 0.
		TutorialQuest.objective = 31;
		player = SurvivorScene.Join(new Vector3(20, 1, 0), 0, () =>
		{
			SurvivorScene.StreetCar(new Vector3(30, 1, 0));
			GameObject donut = SurvivorScene.Pickup("Donut", new Vector3(20, 1, 10), typeof(SheriffObjectives));
			donut.GetComponent<SheriffObjectives>().donut = true;
			donut.GetComponent<SheriffObjectives>().arrow = Child(donut, "Arrow");
		});
		SurvivorScene.Walk(player, new Vector3(28, 1, 0));
		SurvivorScene.Key(KeyCode.Q);
		Assert.True(Car.gas > 0);
		Assert.False(DrunkQuest.gas);
		SurvivorScene.Walk(player, new Vector3(20, 1, 10));
		Assert.True(GameObject.Find("Donut") == null);
		Assert.Equal(0, SheriffQuest.donuts);
	}
}
