// The character prefabs, engine assets built in code: each of the 12 characters' objects with their real
// components, as PlayerManager's characters[] and the tests use them.
using System;
using System.Reflection;
using UnityEngine;

public static class Characters
{
	// characters[n] of PlayerManager: 1 survivor, 2 sheriff, 3 farmer, 4 counselor, 5 drunk, 6 housewife,
	// 7 jock, 8 nurse, 9 girlscout, 10 gravedigger, 11 mountainman, 12 grimkey. The nurse, gravedigger,
	// mountain man and grimkey have no controller of their own in the scripts; they are built on the survivor's.
	static readonly Type[][] kinds = {
		null,
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(Sheriff), typeof(SheriffAnim) },
		new[] { typeof(Farmer), typeof(FarmerAnim) },
		new[] { typeof(Camp), typeof(CampAnim) },
		new[] { typeof(Drunk), typeof(DrunkAnim) },
		new[] { typeof(Housewife), typeof(HousewifeAnim) },
		new[] { typeof(Jock), typeof(JockAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(GirlScout), typeof(GirlScoutAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
		new[] { typeof(Survivor), typeof(SurvivorAnim) },
	};
	static readonly string[] names = { "", "Survivor", "Sheriff", "Farmer", "Counselor", "Drunk", "Housewife", "Jock",
		"Nurse", "GirlScout", "Gravedigger", "MountainMan", "Grimkey" };

	// characters[] for PlayerManager, kept under holder (an inactive prefab holder).
	public static GameObject[] All(Transform holder)
	{
		GameObject[] all = new GameObject[13];
		for (int n = 1; n <= 12; n++) all[n] = Character(n, holder);
		return all;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static void Set(Component c, string field, object value)
	{
		FieldInfo f = c.GetType().GetField(field);
		if (f != null && value != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(c, value);
	}

	// An object kept under holder: the character's body, or a placeholder asset (a sound, a particle, a
	// projectile) that the scripts instantiate.
	static GameObject Asset(string name, Transform holder, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(holder);
		return go;
	}

	// A striking collider of the weapon, off until a swing: a body's size, where the weapon is.
	static GameObject Strike(GameObject weapon, string name, string tag)
	{
		GameObject go = Child(weapon, name, typeof(BoxCollider));
		if (tag != null) go.tag = tag;
		return Scenes.Off(go);
	}

	// The weapon's cooldown bar: its HUD script (MeleeHUD, ScytheHUD, ...) and the bar it scales.
	static T Cooldown<T>(GameObject weapon) where T : Component
	{
		T hud = Child(weapon, "Cooldown").AddComponent<T>();
		Set(hud, "coolBar", Child(hud.gameObject, "Bar", typeof(MeshRenderer)));
		return hud;
	}

	// A projectile prefab: body, box, its script with its speed, tag and the hit's sound and particle.
	static T Projectile<T>(string name, Transform holder, string tag) where T : Component
	{
		GameObject go = Asset(name, holder, typeof(Rigidbody), typeof(BoxCollider));
		go.tag = tag;
		go.transform.localScale = Vector3.one * 0.2f;
		T script = go.AddComponent<T>();
		Set(script, "bulletSpeed", 500f);
		Set(script, "sound", Asset(name + "Hit", holder));
		Set(script, "particle", Asset(name + "Spark", holder));
		return script;
	}

	// Character n as a prefab under holder: body with Rigidbody, collider, Players, its controller, Death and
	// the Survivor table; the animation controller on "Model" (Death's character) with the skinned "Rig/Skin";
	// the dead body prefab; the weapon its controller names on "Weapon": the survivor's and sheriff's Melee
	// (blade ahead, "Trail", cooldown bar, the dash's trail and dust) with the Gun beside it
	// (bat and revolver, aim line, bullets), the farmer's Scythe, the counselor's Bow, the housewife's Bag, the
	// jock's Tackle (which gives his speed); the sheriff's and counselor's "Aim"; the PlayerHUD with its health
	// bar and, for a gun, its loaded bullets; the PlayerMM with its minimap icon.
	public static GameObject Character(int n, Transform holder)
	{
		GameObject body = Asset(names[n], holder);
		body.tag = "Player";
		body.layer = 8;
		Rigidbody rb = body.AddComponent<Rigidbody>();
		rb.constraints = RigidbodyConstraints.FreezeRotation;
		rb.drag = 5;
		body.AddComponent<BoxCollider>();
		Scenes.Table(body, "Survivor.csv");
		Players players = body.AddComponent<Players>();
		Death death = body.AddComponent<Death>();
		death.health = 12;
		Component controller = body.AddComponent(kinds[n][0]);
		Set(controller, "PlayerFunctions", players);
		Set(controller, "deathScript", death);
		Set(controller, "speed", 1000f);
		Set(controller, "rotateSpeed", 10f);

		GameObject model = Child(body, "Model", typeof(Animator), typeof(Animation), typeof(AudioSource));
		Component anim = model.AddComponent(kinds[n][1]);
		death.character = model;
		death.deadModel = Asset(names[n] + "Body", holder);
		death.blood = Asset(names[n] + "Blood", holder);
		Set(controller, "sound", new GameObject[] { Asset(names[n] + "Hurt", holder) });
		Set(controller, "animScript", anim);
		GameObject mesh = Child(Child(model, "Rig"), "Skin", typeof(MeshRenderer));
		mesh.GetComponent<MeshRenderer>().materials = new Material[2];
		CharacterSkins skin = mesh.AddComponent<CharacterSkins>();
		skin.One = new Material(); skin.One.name = "Skin0";
		skin.Two = new Material(); skin.Two.name = "Skin1";
		skin.Three = new Material(); skin.Three.name = "Skin2";
		skin.Four = new Material(); skin.Four.name = "Skin3";
		skin.OneBG = skin.TwoBG = skin.ThreeBG = skin.FourBG = new Material("Background");

		GameObject weapon = null;
		Gun gun = null;
		if (controller is Survivor || controller is Sheriff)
		{
			weapon = Child(body, "Weapon");
			Melee melee = weapon.AddComponent<Melee>();
			melee.weapon = Strike(weapon, "Blade", null);
			hitSound hit = melee.weapon.AddComponent<hitSound>();
			hit.sound = Asset(names[n] + "Hit", holder);
			hit.particle = Asset(names[n] + "Spark", holder);
			melee.trail = Scenes.Off(Child(weapon, "Trail"));
			melee.sound = Asset(names[n] + "Swing", holder);
			melee.hud = Cooldown<MeleeHUD>(weapon);
			melee.dashtrail = Scenes.Off(Child(weapon, "DashTrail"));
			melee.dashdust = Child(weapon, "Dust", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			melee.dashdust2 = Child(weapon, "Dust2", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			Set(controller, "weaponScript", melee);
			Set(anim, "melee", melee);

			gun = weapon.AddComponent<Gun>();
			gun.reload = 0.1f;
			gun.coolDown = 0.2f;
			gun.bullet = Projectile<Bullet>(names[n] + "Bullet", holder, "Attack_Medium").gameObject;
			gun.gunShot = Asset(names[n] + "GunShot", holder);
			gun.gunShot.AddComponent<Tracker>().shots = true;
			gun.muzzle = Asset(names[n] + "Muzzle", holder);
			gun.click = Asset(names[n] + "Click", holder);
			gun.weapon = Child(weapon, "Bat");
			gun.gun = Scenes.Off(Child(weapon, "Revolver"));
			gun.aim = Scenes.Off(Child(body, "GunAim", typeof(LineRenderer)));
			gun.aim.transform.localPosition = new Vector3(0, 0, 1);
			gun.aim.transform.localRotation = Quaternion.Euler(0, 180, 0);
			Aim line = gun.aim.AddComponent<Aim>();
			line.aim = new Material("aim");
			line.red = new Material("red");
			line.green = new Material("green");
			line.lit = Child(gun.aim, "Lit", typeof(Light)).transform;
			Set(controller, "weaponScript", gun);
			Set(anim, "gun", gun);
		}

		if (controller is Farmer)
		{
			weapon = Child(body, "Weapon");
			Scythe scythe = weapon.AddComponent<Scythe>();
			scythe.scythe = Strike(weapon, "Scythe", "Attack_High");
			scythe.trail = Scenes.Off(Child(weapon, "Trail"));
			scythe.hud = Cooldown<ScytheHUD>(weapon);
			Set(controller, "weaponScript", scythe);
			Set(anim, "scythe", scythe);
		}

		if (controller is Camp)
		{
			weapon = Child(body, "Weapon");
			Bow bow = weapon.AddComponent<Bow>();
			bow.coolDown = 1;
			bow.bullet = Projectile<Arrow>(names[n] + "Arrow", holder, "Attack_Medium").gameObject;
			bow.hud = Cooldown<BowHUD>(weapon);
			Set(controller, "weaponScript", bow);
			Set(anim, "bow", bow);
		}

		if (controller is Housewife)
		{
			weapon = Child(body, "Weapon");
			Bag bag = weapon.AddComponent<Bag>();
			bag.bag = Strike(weapon, "Bag", "Attack_Medium");
			bag.hud = Cooldown<BagHUD>(weapon);
			Set(controller, "weaponScript", bag);
			Set(anim, "bag", bag);
		}

		if (controller is Jock)
		{
			weapon = Child(body, "Weapon");
			Tackle t = weapon.AddComponent<Tackle>();
			t.tackle = Strike(weapon, "Tackle", null);
			t.hud = Cooldown<TackleHUD>(weapon);
			Set(controller, "weaponScript", t);
		}
		death.weapon = weapon;
		if (weapon != null && !(controller is Jock))
		{
			// ahead of the body, reaching what it faces; its up is the body's forward, as the scripts fire,
			// toss and dash along up
			weapon.transform.localPosition = new Vector3(0, 0, 1);
			weapon.transform.localRotation = Quaternion.Euler(90, 0, 0);
		}
		Set(controller, "aim", Child(body, "Aim", typeof(MeshRenderer)).GetComponent<Renderer>());

		GameObject hud = Child(Child(body, "HUDs"), "HUD");
		GameObject health = Child(hud, "Health");
		PlayerHUD playerHud = hud.AddComponent<PlayerHUD>();
		playerHud.DeathScript = death;
		playerHud.health = health;
		playerHud.firstbase = Child(hud, "Base");
		for (int i = 1; gun != null && i <= 6; i++)
		{
			BulletHud loaded = Child(hud, "Bullet" + i, typeof(MeshRenderer)).AddComponent<BulletHud>();
			loaded.hud = playerHud;
			loaded.bullet = i;
		}
		Set(controller, "hudScript", playerHud);

		GameObject icon = Asset(names[n] + "Icon", holder, typeof(SpriteRenderer), typeof(MiniMapPlayer));
		body.AddComponent<PlayerMM>().minimap = icon;
		return body;
	}
}
