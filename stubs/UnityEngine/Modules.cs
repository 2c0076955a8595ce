// Stand-in for the Unity engine: UI, scene management, networking and the AI namespace.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	// Loads happen at the end of the frame: every object not kept by DontDestroyOnLoad goes, and the
	// code that the host registered for that build index builds the new scene.
	public static class SceneManager
	{
		static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static int active;
		static int pending = -1;
		static AsyncOperation pendingOp;

		public static event Action<int> sceneLoaded;

		public static void RegisterScene(int buildIndex, Action build) { builders[buildIndex] = build; }

		public static Scene GetActiveScene() { Scene s = new Scene(); s.buildIndex = active; return s; }

		public static void LoadScene(int buildIndex) { pending = buildIndex; pendingOp = null; }

		public static AsyncOperation LoadSceneAsync(int buildIndex)
		{
			AsyncOperation op = new AsyncOperation();
			op.progress = 0.5f;
			pending = buildIndex;
			pendingOp = op;
			return op;
		}

		internal static void EndFrame()
		{
			if (pending < 0) return;
			int index = pending;
			AsyncOperation op = pendingOp;
			pending = -1;
			pendingOp = null;
			Load(index);
			if (op != null) { op.progress = 1f; op.isDone = true; }
		}

		static void Load(int index)
		{
			Engine.UnloadScene();
			active = index;
			Action build;
			Engine.Build(() => { if (builders.TryGetValue(index, out build)) build(); });
			if (sceneLoaded != null) sceneLoaded(index);
		}

		internal static void Reset()
		{
			builders.Clear();
			sceneLoaded = null;
			active = 0;
			pending = -1;
			pendingOp = null;
		}
	}
}

namespace UnityEngine.Networking
{
	// Nothing here connects: a networked behaviour runs as a local one.
	public class NetworkBehaviour : MonoBehaviour
	{
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
	}

	public class NetworkWriter { }
	public class NetworkReader { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute { }
}

namespace UnityEngine.AI
{
	public static class NavMesh { }
}

namespace UnityEngine
{
	// The legacy network API, acting locally.
	public static class Network
	{
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return Object.Instantiate(prefab, position, rotation);
		}
		public static void Destroy(GameObject go) { Object.Destroy(go); }
	}
}
