// Stand-in for the save asset's SaveLoadUtility component, written from its callers: it writes the slot summary
// (DBMB_Slot_X.sav, a SaveData that TitleMenu reads) and the slot's world save (every object under WorldConstant),
// and brings the world save back when scene 2 starts on a continued slot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Saves game state for the chosen slot as binary files in the Saved Games folder under the
/// persistent data path, using a BinaryFormatter with surrogates for Unity vector, quaternion and
/// colour types. SaveSlot copies totals and flags from static game classes into a SaveData file
/// named by the slot letter. SaveGame walks every object under WorldConstant depth first and
/// records its path, active flag and local transform, plus each component's public or
/// [SerializeField] fields that hold plain values. Awake restores this once, on the first start of
/// scene 2 for a continued slot. LoadGame matches each saved path to an unclaimed child of the same
/// name, creates any child that is not found, adds missing components and sets the saved fields.
/// </summary>
public class SaveLoadUtility : MonoBehaviour
{
	public string saveA = "DBMB_SaveA";
	public string saveB = "DBMB_SaveB";
	public string saveC = "DBMB_SaveC";

	[Serializable]
	class SavedObject
	{
		public string path;
		public bool active;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 scale;
		public List<SavedComponent> components = new List<SavedComponent>();
	}

	[Serializable]
	class SavedComponent
	{
		public string type;
		public Dictionary<string, object> fields = new Dictionary<string, object>();
	}

	static string Folder()
	{
		return Application.persistentDataPath + "/Saved Games/";
	}

	static string Slot()
	{
		if (Game.saveA) return "A";
		if (Game.saveB) return "B";
		if (Game.saveC) return "C";
		return null;
	}

	static BinaryFormatter Formatter()
	{
		SurrogateSelector selector = new SurrogateSelector();
		StreamingContext context = new StreamingContext(StreamingContextStates.All);
		selector.AddSurrogate(typeof(Vector2), context, new Vector2Surrogate());
		selector.AddSurrogate(typeof(Vector3), context, new Vector3Surrogate());
		selector.AddSurrogate(typeof(Vector4), context, new Vector4Surrogate());
		selector.AddSurrogate(typeof(Quaternion), context, new QuaternionSurrogate());
		selector.AddSurrogate(typeof(Color), context, new ColorSurrogate());
		selector.AddSurrogate(typeof(Color32), context, new Color32Surrogate());
		BinaryFormatter bf = new BinaryFormatter();
		bf.SurrogateSelector = selector;
		return bf;
	}

	static void Write(string file, object data)
	{
		Directory.CreateDirectory(Folder());
		using (FileStream stream = File.Create(Folder() + file))
		{
			Formatter().Serialize(stream, data);
		}
	}

	// On a continued slot the slot's world save comes back once, when scene 2 starts.
	void Awake()
	{
		if (SaveLoadMenu.started || SceneManager.GetActiveScene().buildIndex != 2) return;
		SaveLoadMenu.started = true;
		if (Game.newGame || Slot() == null) return;
		LoadGame(Game.saveA ? saveA : Game.saveB ? saveB : saveC);
	}

	public void SaveSlot()
	{
		SaveData data = new SaveData();
		data.resource = Home.resource + PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource;
		data.food = Home.food + PlayerResources.player1rawfood + PlayerResources.player2rawfood + PlayerResources.player3rawfood + PlayerResources.player4rawfood;
		data.bones = PlayerResources.bones;
		data.time = Game.time;
		data.herd = HerdSystem.level;
		data.survivor = CharacterSelect.survivor;
		data.sheriff = CharacterSelect.sheriff;
		data.farmer = CharacterSelect.farmer;
		data.counselor = CharacterSelect.counselor;
		data.drunk = CharacterSelect.drunk;
		data.housewife = CharacterSelect.housewife;
		data.jock = CharacterSelect.jock;
		data.nurse = CharacterSelect.nurse;
		data.girlscout = CharacterSelect.girlscout;
		data.gravedigger = CharacterSelect.gravedigger;
		data.mountainman = CharacterSelect.mountainman;
		data.grimkey = CharacterSelect.grimkey;
		data.cave = Shards.cave;
		data.crypt = Shards.crypt;
		data.hospital = Shards.hospital;
		data.gas1 = Gas.res1;
		data.gas2 = Gas.res2;
		data.gas3 = Gas.res3;
		data.gas4 = Gas.res4;
		data.car = (int)Car.gas;
		Write("DBMB_Slot_" + Slot() + ".sav", data);
	}

	public void SaveGame(string name)
	{
		List<SavedObject> objects = new List<SavedObject>();
		GameObject world = GameObject.Find("WorldConstant");
		if (world)
		{
			foreach (Transform child in world.transform)
			{
				Collect(child, child.name, objects);
			}
		}
		Write(name + ".sav", objects);
	}

	// Parents before their children, so that on loading each parent is there first.
	static void Collect(Transform t, string path, List<SavedObject> objects)
	{
		SavedObject o = new SavedObject();
		o.path = path;
		o.active = t.gameObject.activeSelf;
		o.position = t.localPosition;
		o.rotation = t.localRotation;
		o.scale = t.localScale;
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c is Transform) continue;
			SavedComponent s = new SavedComponent();
			s.type = c.GetType().AssemblyQualifiedName;
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				object value = f.GetValue(c);
				if (value == null || Saveable(value.GetType())) s.fields[f.Name] = value;
			}
			o.components.Add(s);
		}
		objects.Add(o);
		foreach (Transform child in t)
		{
			Collect(child, path + "/" + child.name, objects);
		}
	}

	// The fields a component keeps in a scene: public or [SerializeField], not static, not [DontSaveMember].
	static List<FieldInfo> Fields(Type type)
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsNotSerialized || f.IsInitOnly || f.IsDefined(typeof(DontSaveMember), true)) continue;
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
				fields.Add(f);
			}
		}
		return fields;
	}

	// Plain values only: references to engine objects are left out.
	static bool Saveable(Type t)
	{
		if (t.IsArray) return Saveable(t.GetElementType());
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Saveable(t.GetGenericArguments()[0]);
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4)
			|| t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Color32);
	}

	void LoadGame(string name)
	{
		GameObject world = GameObject.Find("WorldConstant");
		if (!world || !File.Exists(Folder() + name + ".sav")) return;
		List<SavedObject> objects;
		using (FileStream stream = File.Open(Folder() + name + ".sav", FileMode.Open))
		{
			objects = (List<SavedObject>)Formatter().Deserialize(stream);
		}
		Dictionary<string, Transform> loaded = new Dictionary<string, Transform>();
		HashSet<Transform> taken = new HashSet<Transform>();
		foreach (SavedObject o in objects)
		{
			int cut = o.path.LastIndexOf('/');
			Transform parent = cut < 0 ? world.transform : loaded[o.path.Substring(0, cut)];
			string objectName = o.path.Substring(cut + 1);
			Transform t = null;
			foreach (Transform child in parent)
			{
				if (child.name == objectName && !taken.Contains(child)) { t = child; break; }
			}
			if (t == null)
			{
				GameObject go = new GameObject(objectName);
				go.SetActive(false);
				go.transform.SetParent(parent, false);
				t = go.transform;
			}
			taken.Add(t);
			loaded[o.path] = t;
			t.localPosition = o.position;
			t.localRotation = o.rotation;
			t.localScale = o.scale;
			foreach (SavedComponent s in o.components)
			{
				Type type = Type.GetType(s.type);
				if (type == null) continue;
				Component c = t.GetComponent(type);
				if (c == null) c = t.gameObject.AddComponent(type);
				foreach (FieldInfo f in Fields(type))
				{
					if (s.fields.ContainsKey(f.Name)) f.SetValue(c, s.fields[f.Name]);
				}
			}
			t.gameObject.SetActive(o.active);
		}
	}
}
