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
		foreach (KeyValuePair<FieldInfo, object> p in initial) p.Key.SetValue(null, Copy(p.Value));
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		if (System.IO.Directory.Exists(Application.persistentDataPath)) System.IO.Directory.Delete(Application.persistentDataPath, true);
	}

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

	// The shipped table data/<file> as the CSVTable of the object (set before it is awoken).
	protected static CSVTable AddTable(GameObject go, string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!System.IO.File.Exists(System.IO.Path.Combine(dir, "data", file))) dir = System.IO.Path.GetDirectoryName(dir);
		CSVTable table = go.AddComponent<CSVTable>();
		table.file = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "data", file)));
		return table;
	}

	protected static void Press(string button, int frames)
	{
		Input.SetButton(button, true);
		PlayerLoop.RunFrames(frames);
		Input.SetButton(button, false);
		PlayerLoop.RunFrame();
	}
}
