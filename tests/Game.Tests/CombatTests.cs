/*
 * Exercises the combat scripts inside a stepped engine loop. Each test joins players to the host's
 * camp, adds zombies, props or prefabs (inside PlayerLoop.Build once the camp is up), and drives
 * input through Input keys, the static Players flags or attached InControl pads. It then steps
 * frames and asserts on shared static state such as PlayerResources, PlayerUpgrades, TrackTotal
 * and CameraShake, and on counts of objects by name. Each RunUntil call gets a frame limit, and
 * its result is asserted.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// The zombies that the combat scripts fight, built with their real components and
// the CSV tables of data/. Prefabs are kept under an inactive holder, as the engine keeps them.
public class Fighters
{
	/// <summary>
	/// Any culture-sensitive parsing or formatting in the test, such as of decimals in the CSV
	/// tables, then uses '.' whatever the machine's locale.
	/// </summary>
	public Fighters() { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

	// A zombie of the herd with its table (Zombie.csv); below y 0.2 it stands still (not risen yet).
	public ZombieController Zombie(Vector3 position)
	{
		GameObject z = new GameObject("Zombie", typeof(Rigidbody), typeof(BoxCollider));
		// The melee test's name says the blade finds the zombie by this tag.
		z.tag = "Zombie";
		z.transform.position = position;
		// The table goes on before ZombieController is added, so it is already on the object when
		// the controller arrives.
		WorldTest.AddTable(z, "Zombie.csv");
		// Every zombie in these tests is made at y 0, below the 0.2 rise height, so it stays where
		// it is put.
		ZombieController c = z.AddComponent<ZombieController>();
		c.blood = WorldTest.Prefab("Blood");
		c.deadBody = WorldTest.Prefab("DeadZombie");
		c.flameBody = WorldTest.Prefab("BurntZombie");
		c.bone = WorldTest.Prefab("Bone");
		c.spotted = WorldTest.Prefab("Spotted");
		c.wanderTime = 2;
		return c;
	}
}

/// <summary>
/// Zombie references are checked with == null because a destroyed engine object compares equal to
/// null.
/// </summary>
public class CombatTests : WorldTest
{
	readonly Fighters kit = new Fighters();

	// Player 1 joined in the host's camp (extra added to it first) and set at the origin.
	static GameObject Joined(Action extra)
	{
		// The extra action runs before the join, so whatever it adds to the character prefabs is
		// copied into the joined player.
		GameObject p = JoinCamp(extra);
		p.transform.position = Vector3.zero;
		return p;
	}

	// Character n's prefab of the camp's PlayerManager, for what a test adds to it (the opt-out bar, the corpse).
	static GameObject Character(int n) { return GameObject.Find("PlayerManager").GetComponent<PlayerManager>().characters[n]; }

	[Fact]
	public void MeleeSwingOnR2HitsAZombieByTagAndTheUpgradeKillsIt()
	{
		GameObject p = Joined(null);
		Melee melee = p.GetComponentInChildren<Melee>();
		ZombieController zombie = null;
		// The zombie stands 1.5 ahead of the player at the origin, within the swing's reach.
		PlayerLoop.Build(() => zombie = kit.Zombie(new Vector3(0, 0, 1.5f)));
		// One frame lets Melee read the upgrade state; without player1Atk its blade carries
		// Attack_Low.
		PlayerLoop.RunFrame();
		Assert.Equal("Attack_Low", melee.weapon.tag);

		CampKit.Swing();
		Assert.True(melee.weapon.activeSelf);
		Assert.False(melee.canSwing);
		// The test expects one low-tier hit to leave the zombie at 0.5 health.
		Assert.Equal(0.5f, zombie.health, 3);
		Assert.Equal(1, Count("SurvivorHit(Clone)"));
		Assert.Equal(0.03f, CameraShake.shakeAmount);
		// While cooling, the bar's renderer alpha is 0.25; it is white again once the cooldown is
		// over.
		Assert.Equal(0.25f, melee.hud.coolBar.GetComponent<Renderer>().material.color.a);

		// the swing ends after its length, the bar fills by its cooldown
		Assert.True(RunUntil(() => !melee.weapon.activeSelf, 60));
		Assert.True(melee.canSwing);
		Assert.Equal(1f, melee.hud.coolDown);
		// A finished cooldown (coolDown 1) gives the bar its full width of 1.5.
		Assert.Equal(1.5f, melee.hud.coolBar.transform.localScale.x);
		Assert.Equal(Color.white, melee.hud.coolBar.GetComponent<Renderer>().material.color);

		// The upgrade switches the blade's tag to Attack_High on the next frame, and one high
		// swing destroys the zombie.
		PlayerUpgrades.player1Atk = true;
		PlayerLoop.RunFrame();
		Assert.Equal("Attack_High", melee.weapon.tag);
		CampKit.Swing();
		Assert.True(zombie == null);
		Assert.Equal(1, Count("Zombie"));
	}

	// A Melee of player 1's on its own, up its forward, as no character of the host's has it (a shot).
	static Melee OwnMelee(GameObject holder)
	{
		holder.transform.rotation = Quaternion.Euler(90, 0, 0);
		// The holder's rotation is set before Melee is added.
		Melee melee = holder.AddComponent<Melee>();
		melee.player = 1;
		melee.weapon = Off("Blade");
		melee.trail = Off("Trail");
		melee.sound = Prefab("Whoosh");
		melee.hud = Child(holder, "Cooldown").AddComponent<MeleeHUD>();
		// The bar needs a MeshRenderer because tests read its material colour.
		melee.hud.coolBar = Child(melee.hud.gameObject, "Bar", typeof(MeshRenderer));
		return melee;
	}

	[Fact]
	public void MeleeDashOnXPushesThePlayerAndWaitsForItsCooldown()
	{
		GameObject p = Joined(null);
		Melee melee = p.GetComponentInChildren<Melee>();
		Vector3 at = p.transform.position;
		// Space is the keyboard's X; the test expects the flag cleared after the press and the
		// dash trail shown.
		CampKit.Key(KeyCode.Space, 1);
		Assert.False(Players.p1X);
		Assert.True(melee.dashtrail.activeSelf);
		PlayerLoop.RunFrames(4);
		// Over four frames the player moves more than 0.5 along its own forward.
		Assert.True(Vector3.Dot(p.transform.position - at, p.transform.forward) > 0.5f);

		// still cooling down: R2 does not swing
		Input.SetMouseButton(0, true);
		// The button stays held; the blade appears only when the dash cooldown runs out, within 60
		// frames.
		PlayerLoop.RunFrames(2);
		Assert.False(melee.weapon.activeSelf);
		Assert.True(RunUntil(() => melee.weapon.activeSelf, 60));
	}

	[Fact]
	public void MeleeInShootModeFiresAnArrowThatCarriesTheAttackTag()
	{
		Melee melee = null;
		ZombieController zombie = null;
		PlayerLoop.Build(() =>
		{
			GameObject bow = new GameObject("Bow");
			bow.transform.position = new Vector3(0, 0, 1);
			melee = OwnMelee(bow);
			// In shoot mode the swing spawns the projectile instead of showing the blade.
			melee.shoot = true;
			GameObject arrow = Prefab("Arrow", typeof(Rigidbody), typeof(BoxCollider));
			arrow.transform.localScale = Vector3.one * 0.2f;
			Arrow a = arrow.AddComponent<Arrow>();
			a.bulletSpeed = 500;
			a.sound = Prefab("ArrowHit");
			a.particle = Prefab("Splinters");
			melee.projectile = arrow;
			// The zombie stands two units beyond the bow.
			zombie = kit.Zombie(new Vector3(0, 0, 3));
		});
		PlayerLoop.RunFrame();
		Players.p1R2 = true;
		// R2 is held for five frames, yet the test expects only one ArrowHit and no blade.
		PlayerLoop.RunFrames(5);
		Players.p1R2 = false;
		Assert.False(melee.weapon.activeSelf);
		Assert.True(RunUntil(() => zombie.health < 1f, 30));
		Assert.Equal(0.5f, zombie.health, 3);
		PlayerLoop.RunFrame();
		// The arrow is gone by the frame after its hit.
		Assert.Equal(0, Count("Arrow(Clone)"));
		Assert.Equal(1, Count("ArrowHit(Clone)"));
		Assert.Equal(0.03f, CameraShake.shakeAmount);
	}

	/// <summary>
	/// pips[i] is the HUD's Bullet(i+1); Sheriff fills it, and the gun test reads which ones
	/// render.
	/// </summary>
	readonly BulletHud[] pips = new BulletHud[6];

	// Player 1 joins as the sheriff (characters[2]), his revolver beside his Melee as the host builds him.
	Gun Sheriff(out ZombieController zombie, out Aim aim)
	{
		// Character index 2 of the PlayerManager list is the one player 1 plays.
		PlayerManager.playerOne = 2;
		GameObject p = Joined(null);
		// away from the camp's guide (his sphere would stop the aim's ray); the zombie stands three ahead
		p.transform.position = new Vector3(0, 0, -30);
		PlayerLoop.RunFrames(2);
		// The point ahead is taken after two frames, once the player is placed.
		Vector3 ahead = p.transform.position + p.transform.forward * 3;
		ZombieController z = null;
		// y is set to 0 so the zombie stays still in the aim's line.
		PlayerLoop.Build(() => z = kit.Zombie(new Vector3(ahead.x, 0, ahead.z)));
		zombie = z;
		aim = p.transform.Find("GunAim").GetComponent<Aim>();
		for (int i = 0; i < 6; i++) pips[i] = p.transform.Find("HUD/Bullet" + (i + 1)).GetComponent<BulletHud>();
		return p.GetComponentInChildren<Gun>();
	}

	// R1 on the keyboard: a click of the left mouse button.
	static void Fire()
	{
		// Pressing for one frame and releasing for one makes a single click, not a held button.
		Input.SetMouseButton(0, true);
		PlayerLoop.RunFrame();
		Input.SetMouseButton(0, false);
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void GunLoadsSixFromTheCarriedAmmoAimsFiresAndClicksWhenEmpty()
	{
		ZombieController zombie;
		Aim aim;
		Gun gun = Sheriff(out zombie, out aim);
		// With 7 carried, loading stops at six loaded and leaves 1 carried, as asserted below.
		PlayerResources.player1maxbullet = 7;
		// one bullet each reload (0.1 s), not one each frame
		Assert.True(RunUntil(() => PlayerResources.player1loadedbullet == 1, 100));
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, PlayerResources.player1loadedbullet);
		Assert.True(RunUntil(() => PlayerResources.player1loadedbullet == 6, 100));
		// Twenty more frames still show 6 loaded with one bullet carried: six is the cylinder's
		// cap.
		PlayerLoop.RunFrames(20);
		Assert.Equal(6, PlayerResources.player1loadedbullet);
		Assert.Equal(1, PlayerResources.player1maxbullet);

		Input.SetKey(KeyCode.LeftAlt, true);
		PlayerLoop.RunFrames(3);
		// Holding LeftAlt shows the aim and the gun and hides the melee blade.
		Assert.True(gun.aim.activeSelf && gun.gun.activeSelf && !gun.weapon.activeSelf);
		Assert.Equal("red", aim.GetComponent<LineRenderer>().material.name);

		Fire();
		Assert.False(Players.p1R1);
		Assert.Equal(5, PlayerResources.player1loadedbullet);
		PlayerLoop.RunFrame();
		// After the shot, 5 are loaded: Bullet5 still renders and Bullet6 does not.
		Assert.True(pips[4].GetComponent<Renderer>().enabled);
		Assert.False(pips[5].GetComponent<Renderer>().enabled);
		Assert.True(RunUntil(() => TrackTotal.landed == 1, 30));
		Assert.Equal(1, TrackTotal.shots);
		// TrackTotal counts shots fired and shots landed separately.
		Assert.Equal(0.25f, zombie.health, 3);

		// Five more shots, each after canShoot returns, empty the cylinder: 6 shots in all, and
		// the zombie is destroyed.
		for (int i = 0; i < 5; i++)
		{
			Assert.True(RunUntil(() => gun.canShoot, 30));
			Fire();
		}
		PlayerLoop.RunFrame();
		Assert.Equal(6, TrackTotal.shots);
		Assert.True(zombie == null);
		// the last carried bullet comes in, then the carried ammo is out
		Assert.True(RunUntil(() => PlayerResources.player1loadedbullet == 1, 30));
		Assert.True(RunUntil(() => gun.canShoot, 30));
		Fire();
		Assert.True(RunUntil(() => gun.canShoot, 30));
		// The empty trigger pull spawns SheriffClick and leaves the count of shots at 7.
		Fire();
		Assert.Equal(1, Count("SheriffClick(Clone)"));
		Assert.Equal(7, TrackTotal.shots);
	}

	// The pad is attached and its X joins the next player.
	static void JoinPad(InControl.InputDevice pad)
	{
		InControl.InputManager.AttachDevice(pad);
		// Action1 is the pad's X; held for one frame, then released, it joins the next player.
		pad.SetControl(InControl.InputControlType.Action1, 1);
		PlayerLoop.RunFrame();
		pad.SetControl(InControl.InputControlType.Action1, 0);
		PlayerLoop.RunFrame();
	}

	// Action (the legacy button) for players 1 to 4 at once.
	static void Action()
	{
		// The legacy "P<n>_Action" buttons press for all four players in the same frame.
		for (int n = 1; n <= 4; n++) Input.SetButton("P" + n + "_Action", true);
		PlayerLoop.RunFrame();
		for (int n = 1; n <= 4; n++) Input.SetButton("P" + n + "_Action", false);
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void SpecialWeaponsFireOnActionAndWaitForTheirCooldowns()
	{
		// the farmer (keyboard), counselor, housewife and jock (pads) join the host's camp as players 1 to 4;
		// the drunk's molotov and the girl scout's sling, which no controller names, stand on their own
		Molotov molotov = null; Sling sling = null;
		// Character indices 3, 4, 6 and 7 become players 1 to 4.
		PlayerManager.playerOne = 3; PlayerManager.playerTwo = 4; PlayerManager.playerThree = 6; PlayerManager.playerFour = 7;
		JoinCamp(() =>
		{
			GameObject drunk = new GameObject("Drunk");
			drunk.transform.position = new Vector3(10, 0, 0);
			// Each wall stands half a unit off in z; after one Action the test expects the bottle
			// gone, one Explosion and one Dust.
			new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(10, 0, -0.5f);
			molotov = drunk.AddComponent<Molotov>();
			molotov.player = 1;
			molotov.coolDown = 1;
			GameObject bottle = Prefab("Bottle", typeof(Rigidbody), typeof(BoxCollider));
			GameObject explosion = Prefab("Explosion", typeof(SphereCollider));
			// Fire is the tag that Death takes burn damage from, as the bites test shows.
			explosion.tag = "Fire";
			explosion.AddComponent<Explosion>().sound = Prefab("Boom");
			bottle.AddComponent<Bottle>().explosion = explosion;
			molotov.bottle = bottle;

			GameObject scout = new GameObject("GirlScout");
			scout.transform.position = new Vector3(-10, 0, 0);
			new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(-10, 0, -0.5f);
			sling = scout.AddComponent<Sling>();
			sling.player = 1;
			sling.coolDown = 1;
			GameObject rock = Prefab("Rock", typeof(Rigidbody), typeof(BoxCollider));
			rock.AddComponent<Rock>().explosion = Prefab("Dust");
			sling.bottle = rock;
		});
		// The three pads join, in order, as players 2 to 4.
		for (int n = 0; n < 3; n++) JoinPad(new InControl.InputDevice("Pad" + n));
		// The players stand 20 apart at z 40, away from one another and from the two walls.
		for (int n = 1; n <= 4; n++) Player(n).transform.position = new Vector3(20 * n, 0, 40);
		Scythe scythe = Player(1).GetComponentInChildren<Scythe>();
		Bow bow = Player(2).GetComponentInChildren<Bow>();
		Bag bag = Player(3).GetComponentInChildren<Bag>();
		Tackle tackle = Player(4).GetComponentInChildren<Tackle>();
		TheHerd.started = true;
		// Forty frames let the tackle become ready before the first Action.
		PlayerLoop.RunFrames(40);
		Assert.True(tackle.canTackle);

		Action();
		Assert.True(scythe.scythe.activeSelf && scythe.trail.activeSelf);
		Assert.True(bag.bag.activeSelf);
		Assert.True(tackle.tackle.activeSelf);
		// While tackling, speed is runSpeed; when the tackle ends it drops back to walkspeed.
		Assert.Equal(tackle.runSpeed, tackle.speed);
		Assert.Equal(1, Count("CounselorArrow(Clone)"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.Equal(1, Count("Dust(Clone)"));
		Assert.Equal(0, Count("Bottle(Clone)"));
		// Just after use, each cooldown HUD reads near 0.
		Assert.True(scythe.hud.coolDown < 0.1f && DrunkHUD.coolDown < 0.1f && GirlScoutHUD.coolDown < 0.1f);

		// A second Action at once spawns nothing new: every weapon is still cooling.
		Action();
		Assert.Equal(1, Count("CounselorArrow(Clone)"));
		Assert.Equal(1, Count("Dust(Clone)"));

		Assert.True(RunUntil(() => !tackle.tackle.activeSelf, 300));
		Assert.Equal(tackle.walkspeed, tackle.speed);
		Assert.True(bow.canShoot && molotov.canToss && sling.canToss);
		Action();
		// After the cooldowns the bow fires again, yet one CounselorArrow is counted, as before.
		Assert.False(bow.canShoot);
		Assert.Equal(1, Count("CounselorArrow(Clone)"));
	}

	[Fact]
	public void BitesAndFireHurtFoodHealsAndHoldingTriangleOptsOut()
	{
		GameObject p = Joined(() =>
		{
			// The opt-out objects go on character 1's HUD before the join, so the joined player's
			// HUD has them.
			PlayerHUD h = Character(1).GetComponent<Survivor>().hudScript;
			h.deathTime = Child(h.gameObject, "OptOutBar");
			h.opt = Child(h.gameObject, "OptOut");
			h.opt.SetActive(false);
		});
		Death death = p.GetComponent<Death>();
		ZombieController zombie = null;
		PlayerLoop.Build(() =>
		{
			zombie = kit.Zombie(new Vector3(0, 0, 1f));
			GameObject mouth = Child(zombie.gameObject, "Mouth", typeof(BoxCollider));
			mouth.GetComponent<BoxCollider>().isTrigger = true;
			// The mouth trigger sits half a unit toward the player at the origin, so it overlaps
			// them at once.
			mouth.transform.localPosition = new Vector3(0, 0, -0.5f);
			AddTable(mouth, "Zombie.csv");
			ZombieBite bite = mouth.AddComponent<ZombieBite>();
			bite.zom = zombie;
			bite.sound = Prefab("BiteSound");
		});
		PlayerLoop.RunFrames(3);
		Assert.Equal(11f, death.health);
		// The test expects one bite to take health to 11, with the shared PlayerResources copy
		// matching.
		Assert.Equal(11f, PlayerResources.player1health);
		Assert.True(zombie.bite);
		Assert.Equal(1, Count("SurvivorHurt(Clone)"));
		PlayerHUD hud = p.GetComponent<Survivor>().hudScript;
		// 1.375 equals 1.5 × 11/12, matching health 11 against the 12 that food restores below.
		Assert.Equal(1.375f, hud.health.transform.localScale.x, 3);
		// The zombie is moved far off so no more bites land.
		zombie.transform.position = new Vector3(50, 0, 0);

		PlayerResources.player1food = 1;
		PlayerLoop.RunFrame();
		Assert.Equal(12f, death.health);
		// Food is spent one at a time; 1 food raises health by 1 and leaves 0.
		Assert.Equal(0, PlayerResources.player1food);

		GameObject fire = new GameObject("Fire", typeof(BoxCollider));
		fire.tag = "Fire";
		PlayerLoop.RunFrames(2);
		// Two frames against a Fire-tagged collider cost 0.5 health.
		Assert.Equal(11.5f, death.health);
		UnityEngine.Object.Destroy(fire);

		PlayerResources.player1resource = 40;
		// Escape is held for the opt-out (the test name's triangle); holding it fills deathTime
		// while health stays above 0.
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.RunFrames(90);
		Assert.True(death.deathTime > 1.7f && death.health > 0);
		Assert.True(hud.opt.activeSelf && !hud.health.activeSelf);
		Assert.True(hud.deathTime.transform.localScale.x > 0.85f);
		Assert.True(RunUntil(() => death == null, 80));
		// Opting out leaves Player1body, zeroes resources and marks player 1 dead, with no life
		// counted.
		Assert.Equal(1, Count("Player1body"));
		Assert.Equal(0, PlayerResources.player1resource);
		Assert.True(MapChooser.player1Dead);
		Assert.Equal(0, TrackTotal.lives);
	}

	[Fact]
	public void ZombieBiteOfAZombiePlayerSwingsOnR1AndWaitsItsCooldown()
	{
		ZombieBite bite = null;
		PlayerLoop.Build(() =>
		{
			GameObject mouth = new GameObject("Mouth");
			AddTable(mouth, "Zombie.csv");
			bite = mouth.AddComponent<ZombieBite>();
			// Only player 1 is set; no zombie is attached to this bite.
			bite.player = 1;
		});
		PlayerLoop.RunFrame();
		Players.p1R1 = true;
		PlayerLoop.RunFrame();
		Players.p1R1 = false;
		Assert.False(bite.canSwing);
		// After 150 frames it is still cooling; it is ready within 60 more frames, past 3.9 s of
		// game time.
		PlayerLoop.RunFrames(150);
		Assert.False(bite.canSwing);
		Assert.True(RunUntil(() => bite.canSwing, 60));
		Assert.True(Time.time > 3.9f);
	}

	// The corpse that Death leaves at a level: Zombify, and the Players and Death that the rising takes on.
	static GameObject Corpse(GameObject risen)
	{
		GameObject corpse = Prefab("Corpse");
		AddTable(corpse, "Survivor.csv");
		// Players is turned off at once on both the corpse and the risen zombie, since neither is
		// driven directly.
		corpse.AddComponent<Players>().enabled = false;
		Death d = corpse.AddComponent<Death>();
		d.zombie = true;
		d.health = 1;
		// Zombify holds the prefab that replaces the corpse when it rises.
		corpse.AddComponent<Zombify>().zombie = risen;
		return corpse;
	}

	static GameObject Risen()
	{
		GameObject z = Prefab("PlayerZombie", typeof(Rigidbody), typeof(BoxCollider));
		z.tag = "Player";
		AddTable(z, "Survivor.csv");
		z.AddComponent<Players>().enabled = false;
		Death d = z.AddComponent<Death>();
		d.zombie = true;
		// The zombie player has health 2; an Attack_Max hit in the test below destroys it.
		d.health = 2;
		d.character = Child(z, "Model");
		GameObject mesh = Child(Child(d.character, "Rig"), "Mesh", typeof(SkinnedMeshRenderer));
		CharacterSkins skins = mesh.AddComponent<CharacterSkins>();
		skins.dead = true;
		// Skin index 2 (p1Skin) picks the third material, "Three", as the rising test checks.
		skins.One = new Material("One");
		skins.Two = new Material("Two");
		skins.Three = new Material("Three");
		skins.Four = new Material("Four");
		d.deadModel = Prefab("DeadZombiePlayer");
		d.blood = Prefab("PlayerBlood");
		Bite b = z.AddComponent<Bite>();
		b.player = 1;
		b.teeth = Child(z, "Teeth", typeof(BoxCollider));
		// The teeth start inactive and show on R2 with the tag Attack_Low.
		b.teeth.SetActive(false);
		return z;
	}

	// Player 1 joins the host's camp on a pad (X), then the players are at level 1; the survivor's corpse
	// rises as the zombie player.
	static Death JoinOnPadAtALevel(InControl.InputDevice pad)
	{
		// Character 1's Death gets the corpse as its zombieModel, so the joined survivor leaves
		// that corpse on death.
		LoadCamp(() => Character(1).GetComponent<Death>().zombieModel = Corpse(Risen()));
		JoinPad(pad);
		// Setting both maps to 1 puts the players at a level, where a corpse may rise.
		MapManager.currentMap = MapManager.targetMap = 1;
		TutorialQuest.finished = true;
		return Player(1).GetComponent<Death>();
	}

	[Fact]
	public void ADeadPlayerRisesAsAZombieOnTheSamePadAndBites()
	{
		InControl.InputDevice pad = new InControl.InputDevice("Pad");
		Cutscene.started = true;
		Death death = JoinOnPadAtALevel(pad);
		Players.p1Skin = 2;
		PlayerManager pm = PlayerManager.instance;
		PlayerResources.player1maxbullet = 4;
		PlayerLoop.RunFrame();
		death.health = 0;
		// Two frames after health reaches 0 the survivor is gone; its carried ammo (4) moves to
		// the corpse's Death and the shared count is zeroed.
		PlayerLoop.RunFrames(2);
		Assert.True(death == null);
		Assert.Equal(0, PlayerResources.player1maxbullet);
		Players corpse = pm.playerslist[0];
		Assert.Equal("Player1", corpse.name);
		Assert.NotNull(corpse.GetComponent<Zombify>());
		Assert.Equal(4, corpse.GetComponent<Death>().bullets);

		float died = Time.time;
		// The corpse rises after more than 4 s, in playerslist slot 0, with the same name and the
		// same pad.
		Assert.True(RunUntil(() => corpse == null, 250));
		Assert.True(Time.time > died + 4f);
		Players zombie = pm.playerslist[0];
		Assert.Equal("Player1", zombie.name);
		Assert.Same(pad, zombie.Actions.Device);
		pad.SetControl(InControl.InputControlType.RightTrigger, 1);
		PlayerLoop.RunFrames(2);
		Assert.True(zombie.Actions.R2.IsPressed);
		Assert.Equal("Three", zombie.GetComponentInChildren<SkinnedMeshRenderer>().material.name);
		// the test's zombie player has no controller to hand its Players the player number: R2 by hand
		Players.p1R2 = true;
		PlayerLoop.RunFrames(2);
		Assert.True(zombie.GetComponent<Bite>().teeth.activeSelf);
		Assert.Equal("Attack_Low", zombie.GetComponent<Bite>().teeth.tag);

		GameObject axe = new GameObject("Axe", typeof(BoxCollider));
		axe.tag = "Attack_Max";
		axe.transform.position = zombie.transform.position;
		// Three frames next to an Attack_Max collider destroy the zombie player, count one life,
		// and empty playerslist.
		PlayerLoop.RunFrames(3);
		Assert.True(zombie == null);
		Assert.Equal(1, TrackTotal.lives);
		Assert.Equal(1, Count("Player1"));
		Assert.Empty(pm.playerslist);
	}

	[Fact]
	public void ACorpseDoesNotRiseWhenThePlayersGoBackToTheCamp()
	{
		Cutscene.started = true;
		Death death = JoinOnPadAtALevel(new InControl.InputDevice("Pad"));
		death.health = 0;
		PlayerLoop.RunFrames(2);
		Players corpse = PlayerManager.instance.playerslist[0];
		// Heading back to the camp (target map 0) removes the corpse within two frames, and
		// nothing rises afterwards.
		MapManager.targetMap = 0;
		PlayerLoop.RunFrames(2);
		Assert.True(corpse == null);
		PlayerLoop.RunFrames(250);
		Assert.Empty(PlayerManager.instance.playerslist);
		Assert.Equal(0, Count("Player1"));
	}

	[Fact]
	public void DefenceSoftensHitsTheCampHealsSlowlyAndVitalityRaisesTheCap()
	{
		Death death = Joined(null).GetComponent<Death>();
		PlayerUpgrades.player1Def = true;
		// With defence, a 3-point healthDown is expected to leave health at 10.
		death.SendMessage("healthDown", 3f);
		Assert.Equal(10f, death.health);

		// No healing shows within 240 frames; 20 more frames add one point, checked on the shared
		// copy.
		PlayerLoop.RunFrames(240);
		Assert.Equal(10f, death.health);
		PlayerLoop.RunFrames(20);
		Assert.Equal(11f, PlayerResources.player1health);

		// Three food raise health only to 12; with vitality the same three food bring it to 18.
		PlayerResources.player1food = 3;
		PlayerLoop.RunFrames(3);
		Assert.Equal(12f, death.health);
		PlayerUpgrades.player1Vit = true;
		PlayerResources.player1food = 3;
		PlayerLoop.RunFrames(3);
		Assert.Equal(18f, death.health);
	}

	[Fact]
	public void AtTheCampAZombiePlayerLeavesAndItsBodyRisesAsAZombieOfTheHerd()
	{
		Cutscene.started = true;
		Death death = JoinOnPadAtALevel(new InControl.InputDevice("Pad"));
		PlayerLoop.Build(() =>
		{
			GameObject npc = Prefab("ZombieNPC");
			AddTable(npc, "Survivor.csv");
			Death d = npc.AddComponent<Death>();
			d.zombie = true;
			d.health = 1;
			npc.AddComponent<ZombifyNPC>().zombie = Prefab("HerdZombie");
			// The NPC prefab is hung on the risen zombie's Death, so a zombie player that leaves
			// at the camp leaves this body.
			death.zombieModel.GetComponent<Zombify>().zombie.GetComponent<Death>().zombieNPC = npc;
		});
		death.health = 0;
		PlayerManager pm = PlayerManager.instance;
		// It waits until slot 0 holds the risen zombie, found by its Bite component.
		Assert.True(RunUntil(() => pm.playerslist.Count == 1 && pm.playerslist[0].GetComponent<Bite>() != null, 300));
		Players zombie = pm.playerslist[0];
		float left = Time.time;
		MapManager.currentMap = MapManager.targetMap = 0;
		PlayerLoop.RunFrames(2);
		Assert.True(zombie == null);
		Assert.Empty(pm.playerslist);
		// At the camp the zombie player is removed, player 1 is marked dead, and a
		// Player1ZombieNPC appears.
		Assert.True(MapChooser.player1Dead);
		Assert.Equal(1, Count("Player1ZombieNPC"));

		Assert.True(RunUntil(() => Count("Player1ZombieNPC") == 0, 250));
		// More than 4 s later the NPC is replaced by one HerdZombie clone.
		Assert.True(Time.time > left + 4f);
		Assert.Equal(1, Count("HerdZombie(Clone)"));
	}
}
