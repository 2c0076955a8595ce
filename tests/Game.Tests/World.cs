using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: every test starts from a clean engine world and the statics as
// they were before the first test ran.
[CollectionDefinition("world", DisableParallelization = true)]
public class WorldCollection { }

[Collection("world")]
public abstract class WorldTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot();

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		// The tables write numbers with '.', as the game reads them.
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		List<KeyValuePair<FieldInfo, object>> l = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(SaveOptions).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) l.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		return l;
	}

	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is IList && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	protected WorldTest()
	{
		PlayerLoop.Reset();
		InControl.InputManager.Reset();
		prefabs = null;
		foreach (KeyValuePair<FieldInfo, object> p in initial) p.Key.SetValue(null, Copy(p.Value));
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		if (System.IO.Directory.Exists(Application.persistentDataPath)) System.IO.Directory.Delete(Application.persistentDataPath, true);
	}

	// The host's camp (scene 2) with extra objects of the test's own, as a loaded scene.
	public static void LoadCamp(Action extra)
	{
		PlayerLoop.Build(() => UnityEngine.Object.DontDestroyOnLoad(new GameObject("InControl", typeof(InControl.InControlManager))));
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.RegisterScene(Scenes.Camp, () => { Scenes.BuildCamp(); if (extra != null) extra(); });
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.Camp);
		PlayerLoop.RunFrame();
		UnityEngine.SceneManagement.SceneManager.RegisterScene(Scenes.Camp, Scenes.BuildCamp);
	}

	// Player 1 as the game joins one: the host's camp after its opening, Return on the keyboard.
	public static GameObject JoinCamp(Action extra)
	{
		Cutscene.started = true;
		LoadCamp(extra);
		Input.SetKey(KeyCode.Return, true);
		PlayerLoop.RunFrame();
		Input.SetKey(KeyCode.Return, false);
		PlayerLoop.RunFrame();
		return Player(1);
	}

	public static GameObject Player(int n) { return GameObject.Find("/Players/Player" + n); }

	// Runs frames until the condition holds, at most max of them; true when it held.
	protected static bool RunUntil(Func<bool> condition, int max)
	{
		for (int i = 0; i < max; i++)
		{
			if (condition()) return true;
			PlayerLoop.RunFrame();
		}
		return condition();
	}

	// The shipped tables data/<files> (found as the host finds them), joined with the header of the first
	// kept, as the CSVTable of the object (set before it is awoken).
	public static CSVTable AddTable(GameObject go, params string[] files)
	{
		string text = System.IO.File.ReadAllText(System.IO.Path.Combine(Scenes.DataDir, files[0]));
		for (int i = 1; i < files.Length; i++)
		{
			string more = System.IO.File.ReadAllText(System.IO.Path.Combine(Scenes.DataDir, files[i]));
			text = text.TrimEnd('\n', '\r') + "\n" + more.Substring(more.IndexOf('\n') + 1);
		}
		CSVTable table = go.AddComponent<CSVTable>();
		table.file = new TextAsset(text);
		return table;
	}

	static GameObject prefabs;

	// The inactive holder of the prefabs: what is under it never runs; its clones do.
	public static Transform Prefabs()
	{
		if (prefabs == null) prefabs = Off("Prefabs");
		return prefabs.transform;
	}

	public static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.parent = Prefabs();
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static GameObject Off(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// The active objects of that name.
	public static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (go.name == name) n++;
		return n;
	}

	protected static void Press(string button, int frames)
	{
		Input.SetButton(button, true);
		PlayerLoop.RunFrames(frames);
		Input.SetButton(button, false);
		PlayerLoop.RunFrame();
	}
}
