// Stand-in for the Unity engine: time (a fixed deterministic step), yield instructions, Debug and Application.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = Step;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			frameCount++;
			// A fixed 0.02 s step times timeScale each frame, unlike Unity, whose deltaTime
			// follows the real frame time.
			deltaTime = Step * timeScale;
			time += deltaTime;
			unscaledTime += Step;
		}

		internal static void Reset()
		{
			deltaTime = 0; time = 0; unscaledTime = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = Step;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Application
	{
		static string dataPath;
		internal static bool quitRequested;
		// A folder that the host or a test sets; by default one under the current directory.
		public static string persistentDataPath
		{
			get { return dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"); }
			set { dataPath = value; }
		}
		public static bool isQuitting { get { return quitRequested; } }
		public static void Quit() { quitRequested = true; }
	}
}
