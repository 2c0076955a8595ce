/*
 * Runs the zombie behaviours end to end inside a stepped world. Each test seeds UnityEngine.Random
 * and sets static game state such as Home.level, MapManager.currentMap and Monolith.endgame
 * directly. It builds objects through PlayerLoop.Build or the JoinCamp callback, then advances
 * frames with PlayerLoop.RunFrames or RunUntil. Results are checked through positions, counts of
 * objects with a given name, and public fields. Zombies come ready-made from the shared Fighters
 * kit, and Flat measures distance on the ground plane so that height changes do not skew the
 * movement checks.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : WorldTest
{
	/// <summary>
	/// xUnit makes a new class instance for each fact, so each test gets its own kit.
	/// </summary>
	readonly Fighters kit = new Fighters();

	/// <summary>
	/// Drops both y values before measuring, so (0,5,0) to (3,0,4) gives 5, not about 7.07.
	/// </summary>
	static float Flat(Transform a, Vector3 b)
	{
		return Vector3.Distance(new Vector3(a.position.x, 0, a.position.z), new Vector3(b.x, 0, b.z));
	}

	[Fact]
	public void AZombieRisesWandersHearsSeesChasesAndDropsABoneWhenKilled()
	{
		// The fixed seed makes wandering, the skin pick and drop draws repeat from run to run, so
		// the fixed thresholds below hold.
		UnityEngine.Random.InitState(1);
		HerdSystem.time = 10;
		Home.level = 2;
		ZombieController zombie = null;
		zomRise rise = null;
		GameObject body = null;
		// the zombie comes after the player has joined: it looks for the players as it starts
		GameObject player = JoinCamp(null);
		player.transform.position = new Vector3(60, 1, 0);
		PlayerLoop.Build(() =>
		{
			// The zombie starts at y -1, below rise.yPos 1, so the zomRise component has a height
			// to climb.
			zombie = kit.Zombie(new Vector3(0, -1, 0));
			zombie.fovDist = 8;
			zombie.fovAngle = 180;
			zombie.proximityDist = 2;
			zombie.escapeDist = 30;
			rise = zombie.gameObject.AddComponent<zomRise>();
			rise.yPos = 1;
			rise.coolDown = 0.2f;
			rise.particles = Child(zombie.gameObject, "Dirt");
			zombie.gameObject.AddComponent<RandomZombie>();
			body = Child(zombie.gameObject, "Body", typeof(MeshRenderer), typeof(Animator));
			body.AddComponent<ZombieTexture>();
			body.AddComponent<ZombieAnim>().zom = zombie;
		});
		PlayerLoop.RunFrames(2);
		// The test expects a starting drop rate of 30 with Home.level 2, and the dirt particles
		// shown while the rise is under way.
		Assert.Equal(30, zombie.dropRate);
		Assert.True(rise.particles.activeSelf);

		// Zombie_Rise_Speed a physics step, up to yPos, then the rising is done
		Assert.True(RunUntil(() => rise == null, 200));
		Assert.Equal(1f, zombie.transform.position.y, 3);
		// The destroyed component still lets its managed fields be read, which is how the
		// particles are reached here.
		Assert.False(rise.particles.activeSelf);
		// Everything after the first six characters of the name is taken as the skin index.
		int skin = int.Parse(zombie.name.Substring(6));
		Vector2 offset = body.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		// Worked case: skin 10 gives x 0.111 * (10 % 9) = 0.111 and, since 10 is at least 9 but
		// under 18, y -0.34.
		Assert.Equal(0.111f * (skin % 9), offset.x, 2);
		Assert.Equal(skin < 9 ? 0f : skin < 18 ? -0.34f : -0.677f, offset.y, 2);

		// After rising, 30 frames of wandering must carry the zombie more than 2 units from where
		// it stood.
		Vector3 start = zombie.transform.position;
		PlayerLoop.RunFrames(30);
		Assert.True(Vector3.Distance(start, zombie.transform.position) > 2f);
		Assert.True(zombie.walk);

		// The trigger sphere has radius 20 and is centred 12 units away, so the zombie is inside
		// its reach from the start.
		GameObject noise = new GameObject("Noise", typeof(AudioSource), typeof(SphereCollider));
		noise.GetComponent<SphereCollider>().isTrigger = true;
		noise.GetComponent<SphereCollider>().radius = 20;
		noise.transform.position = zombie.transform.position + new Vector3(12, 0, 0);
		noise.AddComponent<SoundAttract>().coolDown = 20;
		float heard = Flat(zombie.transform, noise.transform.position);
		PlayerLoop.RunFrames(40);
		// Hearing must pull the zombie more than 3 units closer, and it must leave exactly one
		// Spotted marker.
		Assert.True(Flat(zombie.transform, noise.transform.position) < heard - 3f);
		Assert.Equal(1, Count("Spotted(Clone)"));

		// Seven units away is inside fovDist 8.
		player.transform.position = zombie.transform.position + new Vector3(0, 0, 7);
		PlayerLoop.RunFrames(40);
		Assert.True(Flat(zombie.transform, player.transform.position) < 1.5f);

		// A drop rate of 100 removes chance from the bone check below.
		zombie.dropRate = 100;
		GameObject axe = new GameObject("Axe", typeof(BoxCollider));
		axe.tag = "Attack_High";
		axe.transform.position = zombie.transform.position;
		string name = zombie.name;
		PlayerLoop.RunFrames(2);
		Assert.True(zombie == null);
		// The zombie itself is destroyed, yet exactly one object with its old name must remain in
		// the scene.
		Assert.Equal(1, Count(name));
		Assert.Equal(1, Count("Bone(Clone)"));
		Assert.Equal(1, HerdSystem.zomAmount);
	}

	[Fact]
	public void TheOlderZombieFollowsWhatItsSensorSeesAndARingingBell()
	{
		UnityEngine.Random.InitState(1);
		Zombie zombie = null;
		AttractZombie bell = null;
		GameObject player = JoinCamp(() =>
		{
			GameObject z = new GameObject("Zombie", typeof(Rigidbody), typeof(BoxCollider));
			z.tag = "Zombie";
			// The Zombie component is given the Zombie.csv table as it is built.
			AddTable(z, "Zombie.csv");
			zombie = z.AddComponent<Zombie>();
			zombie.wanderTime = 2;
			zombie.spotted = Prefab("Spotted");
			GameObject eyes = Child(z, "Eyes", typeof(SphereCollider));
			eyes.GetComponent<SphereCollider>().isTrigger = true;
			// The eyes trigger has radius 5, which sets the distances used below: 40 units is out
			// of range and 3 units is in.
			eyes.GetComponent<SphereCollider>().radius = 5;
			eyes.AddComponent<seePlayer>();
			GameObject b = new GameObject("Bell", typeof(AudioSource), typeof(SphereCollider));
			b.GetComponent<SphereCollider>().isTrigger = true;
			b.GetComponent<SphereCollider>().radius = 200;
			// The bell sphere starts disabled, so nothing hears it until the button is pressed.
			b.GetComponent<SphereCollider>().enabled = false;
			b.transform.position = new Vector3(60, 0, 0);
			bell = b.AddComponent<AttractZombie>();
			bell.button = "P1_Square";
			bell.cooldown = 3;
		});
		player.transform.position = new Vector3(0, 0, -40);
		PlayerLoop.RunFrames(50);
		Assert.False(zombie.seesPlayer);

		player.transform.position = zombie.transform.position + new Vector3(3, 0, 0);
		PlayerLoop.RunFrames(2);
		Assert.True(zombie.seesPlayer);
		Assert.Equal(1, Count("Spotted(Clone)"));
		// Moving the player 80 units away must clear seesPlayer within two frames.
		player.transform.position = new Vector3(0, 0, -80);
		PlayerLoop.RunFrames(2);
		Assert.False(zombie.seesPlayer);

		// the bell's sphere only listens while it rings
		Press("P1_Square", 1);
		float far = Flat(zombie.transform, bell.transform.position);
		// The press alone sets seesPlayer, before any further frame runs.
		Assert.True(zombie.seesPlayer);
		PlayerLoop.RunFrames(100);
		Assert.True(Flat(zombie.transform, bell.transform.position) < far - 3f);
		// The pull must end on its own within 300 frames and leave the bell sphere disabled again.
		Assert.True(RunUntil(() => !zombie.seesPlayer, 300));
		Assert.False(bell.GetComponent<SphereCollider>().enabled);
	}

	[Fact]
	public void AScreechersScreamPullsZombiesAndAnIncubatorBreedsThem()
	{
		UnityEngine.Random.InitState(1);
		ZombieController zombie = null;
		GameObject screecher = null;
		Incubator incubator = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("FPS", typeof(TextMesh), typeof(MeshRenderer)).AddComponent<FPSCounter>();
			zombie = kit.Zombie(new Vector3(0, 1, 0));
			screecher = new GameObject("Screecher", typeof(Rigidbody), typeof(BoxCollider));
			screecher.tag = "Zombie";
			screecher.transform.position = new Vector3(15, 1, 0);
			Screecher s = screecher.AddComponent<Screecher>();
			s.health = 1;
			s.deadBody = Prefab("DeadScreecher");
			s.blood = Prefab("Blood");
			GameObject voice = Child(screecher, "Voice", typeof(AudioSource), typeof(SphereCollider));
			voice.GetComponent<SphereCollider>().isTrigger = true;
			// Radius 30 around a screecher placed 15 units off reaches the zombie at the origin.
			voice.GetComponent<SphereCollider>().radius = 30;
			ScreecherCall call = voice.AddComponent<ScreecherCall>();
			call.cooldown = 2;
			call.scream = Prefab("Scream");
			call.kidferal = Prefab("KidFeral");

			GameObject i = new GameObject("Incubator", typeof(Rigidbody), typeof(BoxCollider));
			i.transform.position = new Vector3(-40, 1, 0);
			incubator = i.AddComponent<Incubator>();
			// With health 2, the Attack_Max hit below must still kill the incubator in one
			// contact.
			incubator.health = 2;
			incubator.cooldown = 1;
			incubator.zom = Prefab("Baby");
			incubator.body = Prefab("DeadIncubator");
			incubator.blood = Prefab("Blood");
		});
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, Count("Scream(Clone)"));
		Assert.True(screecher.GetComponentInChildren<AudioSource>().isPlaying);
		float far = Flat(zombie.transform, screecher.transform.position);
		PlayerLoop.RunFrames(60);
		Assert.True(Flat(zombie.transform, screecher.transform.position) < far - 3f);
		// Within the first 62 frames the incubator, with cooldown 1, must have bred exactly one
		// Baby.
		Assert.Equal(1, Count("Baby(Clone)"));
		Assert.Equal("[50 fps]", GameObject.Find("FPS").GetComponent<TextMesh>().text);

		// after 6 s the screecher falls and a feral kid gets up
		Assert.True(RunUntil(() => screecher == null, 300));
		Assert.Equal(1, Count("KidFeral(Clone)"));

		GameObject axe = new GameObject("Axe", typeof(BoxCollider));
		axe.tag = "Attack_Max";
		axe.transform.position = incubator.transform.position;
		// The count is read before the hit, so the check compares against it plus one kill.
		int units = WatcherSystem.zunits;
		PlayerLoop.RunFrames(2);
		Assert.True(incubator == null);
		Assert.Equal(1, Count("DeadIncubator(Clone)"));
		Assert.Equal(units + 1, WatcherSystem.zunits);
	}

	[Fact]
	public void AnAbominationFollowsWhatItSeesAndHearsAndCannibalAndReDeadTakeHits()
	{
		UnityEngine.Random.InitState(3);
		// TheHerd.started is set before the build, so the zombies are created with it already
		// true.
		TheHerd.started = true;
		Abomination abom = null;
		Cannibal cannibal = null;
		ReDead redead = null;
		GameObject player = JoinCamp(() =>
		{
			GameObject a = new GameObject("Abomination", typeof(Rigidbody), typeof(BoxCollider));
			a.transform.position = new Vector3(0, 1, 0);
			abom = a.AddComponent<Abomination>();
			abom.health = 2;
			abom.zombieSpeed = 20;
			abom.wanderTime = 2;
			a.GetComponent<Rigidbody>().drag = 4;
			GameObject eyes = Child(a, "Eyes", typeof(SphereCollider));
			eyes.GetComponent<SphereCollider>().isTrigger = true;
			eyes.GetComponent<SphereCollider>().radius = 6;
			eyes.AddComponent<seePlayerAbom>();

			GameObject c = new GameObject("Cannibal", typeof(Rigidbody), typeof(BoxCollider));
			c.transform.position = new Vector3(100, 1, 0);
			cannibal = c.AddComponent<Cannibal>();
			cannibal.body = Child(c, "Body");
			cannibal.wanderTime = 2;
			GameObject r = new GameObject("ReDead", typeof(Rigidbody), typeof(BoxCollider));
			r.transform.position = new Vector3(-100, 1, 0);
			redead = r.AddComponent<ReDead>();
			redead.zombieSpeed = 10;
			redead.wanderTime = 2;
			r.GetComponent<Rigidbody>().drag = 4;
		});
		// The player starts 90 units away, well outside the eyes radius of 6.
		player.transform.position = new Vector3(0, 1, 90);
		PlayerLoop.RunFrames(20);
		Assert.False(abom.seesPlayer);

		player.transform.position = abom.transform.position + new Vector3(0, 0, 5);
		PlayerLoop.RunFrames(2);
		Assert.True(abom.seesPlayer);
		// The player is placed along the abomination's forward axis, so closing the gap means
		// moving ahead.
		player.transform.position = abom.transform.position + abom.transform.forward * 5;
		float near = Flat(abom.transform, player.transform.position);
		PlayerLoop.RunFrames(50);
		Assert.True(Flat(abom.transform, player.transform.position) < near - 1f);

		// a sound makes it follow for 6 s (the StopF2 coroutine)
		player.transform.position = new Vector3(0, 1, 300);
		PlayerLoop.RunFrames(2);
		Assert.False(abom.seesPlayer);
		abom.SendMessage("followSound");
		Assert.True(abom.seesPlayer);
		// Going by the "[50 fps]" reading checked in the screecher test, 250 frames is 5 s, still
		// inside the 6 s follow; 60 more frames reach 6.2 s.
		PlayerLoop.RunFrames(250);
		Assert.True(abom.seesPlayer);
		Assert.True(RunUntil(() => !abom.seesPlayer, 60));

		GameObject shot = new GameObject("Bullet", typeof(BoxCollider));
		shot.tag = "Bullet";
		int units = WatcherSystem.zunits;
		// Each target gets the bullet for two frames, and the bullet is then moved far away before
		// the next one. Every placement is therefore a fresh contact, not a hit carried over.
		foreach (MonoBehaviour m in new MonoBehaviour[] { abom, cannibal, redead })
		{
			shot.transform.position = m.transform.position;
			PlayerLoop.RunFrames(2);
			shot.transform.position = new Vector3(0, -50, 0);
			PlayerLoop.RunFrames(2);
		}
		// One bullet each: the abomination drops from 2 to 1 health, the cannibal dies, the ReDead
		// is left with 1 health and no speed, and zunits rises by one per hit.
		Assert.Equal(1, abom.health);
		Assert.True(cannibal == null);
		Assert.Equal(1, redead.health);
		Assert.Equal(0f, redead.zombieSpeed);
		Assert.Equal(units + 3, WatcherSystem.zunits);

		// A second bullet finishes both of the survivors.
		shot.transform.position = abom.transform.position;
		PlayerLoop.RunFrames(2);
		Assert.True(abom == null);
		shot.transform.position = redead.transform.position;
		PlayerLoop.RunFrames(2);
		Assert.True(redead == null);
	}

	[Fact]
	public void TilesSpawnTheirMixWhileTheCameraIsNearAndLoseThemAtTheCamp()
	{
		Cutscene.started = true;
		TutorialQuest.finished = true;
		PlayerManager.playersactive = 4;
		MapManager.currentMap = 1;
		Shards.cave = Shards.crypt = Shards.hospital = true;
		UnityEngine.Random.InitState(7);
		SpawnZom spawner = null;
		GameObject target = null, group = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("FPS", typeof(TextMesh), typeof(MeshRenderer)).AddComponent<FPSCounter>();
			target = new GameObject("CameraTarget");
			GameObject tile = new GameObject("Tile");
			tile.transform.position = new Vector3(100, 0, 0);
			group = Child(tile, "Zombies");
			GameObject point = Child(group, "SpawnPoint");
			spawner = point.AddComponent<SpawnZom>();
			spawner.zombie = Prefab("Walker");
			spawner.prego = Prefab("Prego");
			spawner.abom = Prefab("Abom");
			spawner.incubator = Prefab("Incubator");
			HideZombies hide = tile.AddComponent<HideZombies>();
			hide.target = target;
			hide.zombies = group;
			// The tile sits at x 100 and the target starts at the origin, 100 units away, beyond
			// distance 30, so the group starts hidden and spawns nothing.
			hide.distance = 30;
		});
		PlayerLoop.RunFrames(60);
		Assert.False(group.activeSelf);
		Assert.Equal(0, spawner.transform.childCount);

		// At x 90 the target is 10 units from the tile, inside 30, so the group shows and the
		// first 3 zombies appear.
		target.transform.position = new Vector3(90, 0, 0);
		PlayerLoop.RunFrames(2);
		Assert.True(group.activeSelf);
		Assert.Equal(3, spawner.transform.childCount);
		Assert.True(Count("Walker(Clone)") >= 2);

		// each change in the number of players spawns again: normal, prego, abomination and incubator
		for (int i = 0; i < 60; i++)
		{
			// The count alternates between 1 and 2, so every iteration is a change.
			PlayerManager.playersactive = 1 + i % 2;
			PlayerLoop.RunFrames(2);
		}
		// The 3 first spawns plus one per change over 60 changes give 63.
		Assert.Equal(63, spawner.transform.childCount);
		Assert.True(Count("Prego(Clone)") > 0 && Count("Abom(Clone)") > 0 && Count("Incubator(Clone)") > 0);

		// back to the camp: the group hides and its zombies go
		MapManager.currentMap = 0;
		target.transform.position = Vector3.zero;
		PlayerLoop.RunFrames(3);
		Assert.False(group.activeSelf);
		Assert.Equal(0, spawner.transform.childCount);
		// Twenty more frames at the camp must not bring any spawns back.
		PlayerLoop.RunFrames(20);
		Assert.Equal(0, spawner.transform.childCount);
	}

	[Fact]
	public void LevelZombiesArePlacedOnceAndGoWhenTheMapChanges()
	{
		PlayerLoop.Build(() =>
		{
			MapZombie map = new GameObject("Maps").AddComponent<MapZombie>();
			map.zombie = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				map.zombie[i] = Prefab("Boss" + i);
				// Each prefab's DestroyZombies component carries the map index the prefab belongs
				// to, 0 to 4.
				map.zombie[i].AddComponent<DestroyZombies>().map = i;
			}
		});
		PlayerLoop.RunFrames(5);
		Assert.Equal(0, Count("Boss3(Clone)"));
		MapManager.currentMap = 3;
		// Setting map 3 must place exactly one Boss3 and set the shared zombiePlaced flag.
		PlayerLoop.RunFrames(5);
		Assert.Equal(1, Count("Boss3(Clone)"));
		Assert.True(MapZombie.zombiePlaced);
		MapManager.currentMap = 4;
		PlayerLoop.RunFrames(3);
		// Moving on to map 4 must remove Boss3 and place Boss4.
		Assert.Equal(0, Count("Boss3(Clone)"));
		Assert.Equal(1, Count("Boss4(Clone)"));
	}

	[Fact]
	public void FireBurnsAZombieBonesDropByCampLevelAndTheEndFellsAll()
	{
		UnityEngine.Random.InitState(5);
		ZombieController burnt = null;
		ZombieController[] herd = new ZombieController[3];
		PlayerLoop.Build(() =>
		{
			burnt = kit.Zombie(new Vector3(0, 0, 0));
			// The herd stands at x 20, 40 and 60, away from the fire created below at the origin.
			for (int i = 0; i < 3; i++) herd[i] = kit.Zombie(new Vector3(20 * (i + 1), 0, 0));
		});
		PlayerLoop.RunFrame();
		GameObject fire = new GameObject("Molotov", typeof(BoxCollider));
		fire.tag = "Fire";
		PlayerLoop.RunFrames(2);
		// Fire must destroy the zombie at the origin, keep four objects named Zombie in the scene,
		// and leave neither blood nor a bone.
		Assert.True(burnt == null);
		Assert.Equal(4, Count("Zombie"));
		Assert.Equal(0, Count("Blood(Clone)") + Count("Bone(Clone)"));

		// at camp level 3 the drop rate counts half again: 67 makes every draw (0-99) drop
		Home.level = 3;
		herd[0].dropRate = 67;
		// Setting health to 0 kills the zombie on the next frames without any hit.
		herd[0].health = 0;
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, Count("Bone(Clone)"));

		// at the end of the game every zombie falls, and none drops a bone
		Monolith.endgame = true;
		PlayerLoop.RunFrames(2);
		// The endgame flag fells the other two herd members but adds no second bone.
		Assert.True(herd[1] == null && herd[2] == null);
		Assert.Equal(1, Count("Bone(Clone)"));
		Assert.Equal(4, Count("Zombie"));
	}

	[Fact]
	public void AKilledZombiesCorpseGetsUpAgainAsAFeralOrAScreecher()
	{
		TutorialQuest.finished = true;
		Home.level = 3;
		ZombieController walker = null, crier = null;
		PlayerLoop.Build(() =>
		{
			new GameObject("FPS", typeof(TextMesh), typeof(MeshRenderer)).AddComponent<FPSCounter>();
			walker = kit.Zombie(new Vector3(0, 0, 0));
			// The DeadZombie component goes on the kit's dead-body object, so the corpse this
			// zombie leaves carries it.
			DeadZombie corpse = walker.deadBody.AddComponent<DeadZombie>();
			corpse.feral = Prefab("Feral");
			corpse.spawnTime = 2;
			crier = kit.Zombie(new Vector3(20, 0, 0));
			// The name is changed to Mother so this zombie's corpse can be told apart by name.
			crier.name = "Mother";
			crier.deadBody = Prefab("DeadMother");
			DeadZombie mother = crier.deadBody.AddComponent<DeadZombie>();
			mother.screamer = Prefab("Screamer");
			mother.spawnTime = 2;
		});
		PlayerLoop.RunFrames(2);
		walker.health = 0;
		crier.health = 0;
		PlayerLoop.RunFrames(2);
		// Each corpse must carry its zombie's name and its DeadZombie component.
		Assert.NotNull(GameObject.Find("Zombie").GetComponent<DeadZombie>());
		Assert.NotNull(GameObject.Find("Mother").GetComponent<DeadZombie>());

		// level 3: a feral after spawnTime / 2, in place of the corpse and with its name
		PlayerLoop.RunFrames(45);
		// Forty-five frames is 0.9 s at 50 fps, short of the 1 s that level 3 makes of spawnTime
		// 2, so the corpse is still there. RunUntil then allows 10 more frames for the feral to
		// replace it.
		Assert.NotNull(GameObject.Find("Zombie").GetComponent<DeadZombie>());
		Assert.True(RunUntil(() => GameObject.Find("Zombie").GetComponent<DeadZombie>() == null, 10));
		Assert.Equal(1f, GameObject.Find("Zombie").transform.position.y);
		Assert.Equal(1, Count("Zombie"));
		// The Mother corpse uses the full spawnTime, so its Screecher appears only once more than
		// 2 s have passed, and an object named Mother is still in the scene afterwards.
		Assert.True(RunUntil(() => Count("Screecher") == 1, 200));
		Assert.True(Time.time > 2f);
		Assert.NotNull(GameObject.Find("Mother"));
	}
}
