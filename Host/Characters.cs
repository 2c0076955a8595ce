// The character prefabs, engine assets built in code: each of the 12 characters' objects with their real
// components, as PlayerManager's characters[] and the tests use them.
using System;
using System.Reflection;
using UnityEngine;

public static class Characters
{
	// characters[n] of PlayerManager: 1 survivor, 2 sheriff, 3 farmer, 4 counselor, 5 drunk, 6 housewife,
	// 7 jock, 8 nurse, 9 girlscout, 10 gravedigger, 11 mountainman, 12 grimkey. The last four have no
	// controller of their own in the scripts; they are built on the survivor's.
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

	// Character n as a prefab under holder: body with Rigidbody, collider, Players, its controller, Death and
	// the Survivor table; the animation controller on "Model" (Death's character) with the skinned "Rig/Skin";
	// the dead body prefab; the survivor's Melee on "Weapon" with its "Blade", "Trail" and cooldown bar (the
	// jock's Tackle there, which gives his speed); the sheriff's and counselor's "Aim"; the PlayerHUD with its
	// health bar; the PlayerMM with its minimap icon. The other weapons (Gun, Scythe, Bow, Bag) are left to the
	// combat tests.
	public static GameObject Character(int n, Transform holder)
	{
		GameObject body = new GameObject(names[n]);
		body.transform.SetParent(holder);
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
		death.deadModel = new GameObject(names[n] + "Body");
		death.deadModel.transform.SetParent(holder);
		death.blood = new GameObject(names[n] + "Blood");
		death.blood.transform.SetParent(holder);
		GameObject hurt = new GameObject(names[n] + "Hurt");
		hurt.transform.SetParent(holder);
		Set(controller, "sound", new GameObject[] { hurt });
		Set(controller, "animScript", anim);
		GameObject mesh = Child(Child(model, "Rig"), "Skin", typeof(MeshRenderer));
		mesh.GetComponent<MeshRenderer>().materials = new Material[2];
		CharacterSkins skin = mesh.AddComponent<CharacterSkins>();
		skin.One = new Material(); skin.One.name = "Skin0";
		skin.Two = new Material(); skin.Two.name = "Skin1";
		skin.Three = new Material(); skin.Three.name = "Skin2";
		skin.Four = new Material(); skin.Four.name = "Skin3";
		skin.OneBG = skin.TwoBG = skin.ThreeBG = skin.FourBG = new Material("Background");

		if (controller is Survivor)
		{
			GameObject weapon = Child(body, "Weapon");
			Scenes.Table(weapon, "Survivor.csv");
			GameObject blade = Child(weapon, "Blade", typeof(BoxCollider));
			blade.SetActive(false);
			GameObject trail = Child(weapon, "Trail");
			trail.SetActive(false);
			death.weapon = weapon;
			Melee melee = weapon.AddComponent<Melee>();
			melee.weapon = blade;
			melee.trail = trail;
			melee.sound = new GameObject(names[n] + "Swing");
			melee.sound.transform.SetParent(holder);
			melee.hud = Child(weapon, "Cooldown").AddComponent<MeleeHUD>();
			melee.hud.coolBar = Child(melee.hud.gameObject, "Bar", typeof(MeshRenderer));
			Set(controller, "weaponScript", melee);
			Set(anim, "melee", melee);
		}

		if (controller is Jock)
		{
			GameObject weapon = Child(body, "Weapon");
			GameObject tackle = Child(weapon, "Tackle", typeof(BoxCollider));
			tackle.SetActive(false);
			Tackle t = weapon.AddComponent<Tackle>();
			t.tackle = tackle;
			t.hud = Child(weapon, "Cooldown").AddComponent<TackleHUD>();
			t.hud.coolBar = Child(t.hud.gameObject, "Bar", typeof(MeshRenderer));
			Set(controller, "weaponScript", t);
		}
		Set(controller, "aim", Child(body, "Aim", typeof(MeshRenderer)).GetComponent<Renderer>());

		GameObject hud = Child(Child(body, "HUDs"), "HUD");
		GameObject health = Child(hud, "Health");
		PlayerHUD playerHud = hud.AddComponent<PlayerHUD>();
		playerHud.DeathScript = death;
		playerHud.health = health;
		playerHud.firstbase = Child(hud, "Base");
		Set(controller, "hudScript", playerHud);

		GameObject icon = new GameObject(names[n] + "Icon", typeof(SpriteRenderer), typeof(MiniMapPlayer));
		icon.transform.SetParent(holder);
		body.AddComponent<PlayerMM>().minimap = icon;
		return body;
	}
}
