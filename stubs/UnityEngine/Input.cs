// Stand-in for the Unity engine: Input. The host or a test sets the state of buttons, axes, keys and the
// mouse; a press or release is seen by GetButtonDown/GetKeyDown/... for the one frame it happens in.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Input
	{
		static HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse;
		static string typed = "";

		// ---- what the host and tests set ----
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
		public static void SetMousePosition(Vector3 position) { mouse = position; }
		// The characters typed this frame ('\b' is a backspace), as Unity gives them in inputString.
		public static void SetInputString(string text) { typed = text ?? ""; }

		internal static void EndFrame()
		{
			buttonsBefore = new HashSet<string>(buttons);
			keysBefore = new HashSet<KeyCode>(keys);
			typed = "";
		}

		internal static void Reset()
		{
			buttons.Clear(); buttonsBefore.Clear(); keys.Clear(); keysBefore.Clear(); axes.Clear();
			mouse = Vector3.zero;
			typed = "";
		}

		// ---- what the scripts read ----
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) && !buttonsBefore.Contains(name); }
		public static bool GetButtonUp(string name) { return !buttons.Contains(name) && buttonsBefore.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return mouse; } }
		public static string inputString { get { return typed; } }
	}
}
