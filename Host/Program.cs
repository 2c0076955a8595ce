// The start: does the engine's part. One pad attached, InControl's manager first (so it updates before the
// scripts), the scenes registered, scene 0 loaded, then the frame loop driven by input lines from standard
// input until they end or the game quits. It prints each scene load and each change of what a player
// sees (a visible Text, TextMesh or Image sprite) or hears (a playing sound).
//   key <KeyCode> [frames]            hold a key for frames (default 1), then release it
//   button <name> [frames]            the same for an input button (P1_Start, P1_Action, Cancel, ...)
//   axis <name> <value> [frames]      hold an axis (P1_Vertical, P1_Horizontal, ...) at value, then 0
//   pad <InputControlType> [frames]   hold a pad control (Action1, Command, DPadDown, LeftStickUp, ...)
//   wait <frames>                     run frames with nothing held (a frame is 0.02 s)
//   quit                              stop
using System;
using System.Collections.Generic;
using System.Globalization;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static InputDevice pad = new InputDevice("Pad");
	static Dictionary<UnityEngine.Object, string> shown = new Dictionary<UnityEngine.Object, string>();
	static bool loaded;

	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		InputManager.AttachDevice(pad);
		PlayerLoop.Build(() => UnityEngine.Object.DontDestroyOnLoad(new GameObject("InControl", typeof(InControlManager))));
		Scenes.Register();
		SceneManager.sceneLoaded += index => { Say("scene " + index + " loaded"); loaded = true; };
		SceneManager.LoadScene(Scenes.Splash);
		if (!Frames(1)) return;

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			bool going;
			try { going = Run(w); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine("? " + line + "  (" + e.Message + ")");
				continue;
			}
			if (!going) break;
		}
	}

	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				return Hold(Count(w, 2), () => Input.SetKey(key, true), () => Input.SetKey(key, false));
			case "button":
				return Hold(Count(w, 2), () => Input.SetButton(w[1], true), () => Input.SetButton(w[1], false));
			case "axis":
				float value = float.Parse(w[2], CultureInfo.InvariantCulture);
				return Hold(Count(w, 3), () => Input.SetAxis(w[1], value), () => Input.SetAxis(w[1], 0));
			case "pad":
				InputControlType control = (InputControlType)Enum.Parse(typeof(InputControlType), w[1]);
				return Hold(Count(w, 2), () => pad.SetControl(control, 1), () => pad.SetControl(control, 0));
			case "wait":
				return Frames(int.Parse(w[1]));
			case "quit":
				return false;
		}
		throw new ArgumentException("unknown command");
	}

	static int Count(string[] w, int at) { return w.Length > at ? int.Parse(w[at]) : 1; }

	// Held for the given frames, then released for one frame.
	static bool Hold(int frames, Action press, Action release)
	{
		press();
		bool going = Frames(frames);
		release();
		return going && Frames(1);
	}

	static bool Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.RunFrame();
			// A scene loaded at the end of this frame is seen after its first frame has run.
			if (loaded) loaded = false;
			else Poll();
			if (Application.isQuitting)
			{
				Say("quit");
				return false;
			}
		}
		return true;
	}

	// What is visible or playing now, against what was last frame.
	static void Poll()
	{
		Dictionary<UnityEngine.Object, string> now = new Dictionary<UnityEngine.Object, string>();
		foreach (TextMesh m in UnityEngine.Object.FindObjectsOfType<TextMesh>())
		{
			Renderer r = m.GetComponent<Renderer>();
			if (r == null || r.enabled) now[m] = m.text;
		}
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.enabled) now[t] = t.text;
		foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
			if (i.enabled && i.sprite != null) now[i] = i.sprite.name;
		// A volume is heard within 0..1, as the engine clamps it.
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			if (a.enabled && a.isPlaying && a.clip != null) now[a] = a.clip.name + " playing, volume " + Mathf.Clamp01(a.volume).ToString("0.0", CultureInfo.InvariantCulture);

		foreach (KeyValuePair<UnityEngine.Object, string> p in now)
		{
			string before;
			if (p.Value != "" && (!shown.TryGetValue(p.Key, out before) || before != p.Value))
				Say(Kind(p.Key) + " " + PathOf(((Component)p.Key).transform) + ": " + p.Value);
		}
		foreach (KeyValuePair<UnityEngine.Object, string> p in shown)
		{
			AudioSource a = p.Key as AudioSource;
			if (a != null && a.loop && !now.ContainsKey(a)) Say("sound " + PathOf(a.transform) + ": stopped");
		}
		shown = now;
	}

	static string Kind(UnityEngine.Object c)
	{
		if (c is AudioSource) return "sound";
		if (c is Image) return "image";
		return "text";
	}

	static string PathOf(Transform t)
	{
		if (ReferenceEquals(t, null)) return "";
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
		return path;
	}

	static void Say(string what)
	{
		Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + "s  " + what);
	}
}
