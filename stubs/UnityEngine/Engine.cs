// Stand-in for the Unity engine: the world of objects and the player loop that drives the scripts,
// each message sent to the scripts in their execution order (the host's), then in creation order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// What the host and the tests call: one frame of the engine's player loop, and a clean world.
	public static class PlayerLoop
	{
		public static void RunFrame() { Engine.RunFrame(); }
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) Engine.RunFrame(); }
		// Objects created inside build are awoken together at its end, as a loaded scene is.
		public static void Build(Action build) { Engine.Build(build); }
		public static void Reset() { Engine.Reset(); }
		// The project's Script Execution Order: a type's scripts run after those of a lower order (0 when not set).
		public static void SetExecutionOrder(Type type, int order) { Engine.executionOrder[type] = order; }
	}

	internal static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static long nextOrder;
		static int building;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedAccumulator;
		public static Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

		class InvokeEntry { public MonoBehaviour owner; public string name; public float at; public float repeat; }

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			executionOrder.Clear();
			building = 0;
			fixedAccumulator = 0;
			Time.Reset();
			Random.InitState(12345);
			Input.Reset();
			Physics.Reset();
			SceneManagement.SceneManager.Reset();
			Application.quitRequested = false;
		}

		public static void Register(GameObject go) { go.order = nextOrder++; objects.Add(go); }

		public static List<GameObject> AllObjects()
		{
			List<GameObject> l = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects) if (!go.destroyed) l.Add(go);
			return l;
		}

		// ---- awakening ----
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) AwakenAll();
		}

		static void AwakenAll()
		{
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !((MonoBehaviour)c).awoken) Awaken((MonoBehaviour)c);
			}
		}

		static void Awaken(MonoBehaviour b)
		{
			if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			}
			if (b.enabledFlag) Call(b, "OnEnable");
		}

		public static void ComponentAdded(Component c)
		{
			if (building == 0 && c.gameObject.activeInHierarchy) Awaken(c as MonoBehaviour);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToArray())
				foreach (GameObject g in Tree(t.gameObject)) yield return g;
		}

		// Behaviours of the tree that run now: on an active object and enabled.
		public static List<Behaviour> LiveBehaviours(GameObject go)
		{
			List<Behaviour> l = new List<Behaviour>();
			foreach (GameObject g in Tree(go))
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (c is MonoBehaviour && ((Behaviour)c).enabledFlag && !c.destroyed) l.Add((Behaviour)c);
			}
			return l;
		}

		public static void ActivationChanged(GameObject go, List<Behaviour> before)
		{
			if (building > 0) return;
			List<Behaviour> after = LiveBehaviours(go);
			foreach (Behaviour b in before)
				if (!after.Contains(b))
				{
					Call((MonoBehaviour)b, "OnDisable");
					if (!b.gameObject.activeInHierarchy) StopCoroutines((MonoBehaviour)b, null);
				}
			foreach (GameObject g in Tree(go))
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (!b.awoken) Awaken(b);
					else if (after.Contains(b) && !before.Contains(b)) Call(b, "OnEnable");
				}
			}
		}

		// ---- messages ----
		public static MethodInfo FindMethod(Type type, string name) { return FindMethod(type, name, -1); }
		public static MethodInfo FindMethod(Type type, string name, int preferredParams)
		{
			string key = type.FullName + "." + name + "/" + preferredParams;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1) continue;
					if (found == null || m.GetParameters().Length == preferredParams) found = m;
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		public static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null) return;
			Invoke(b, m, args);
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object[] pass = m.GetParameters().Length == 0 ? new object[0] : new object[] { args.Length > 0 ? args[0] : null };
			try
			{
				object r = m.Invoke(b, pass);
				IEnumerator e = r as IEnumerator;
				if (e != null) StartCoroutine(b, e, m.Name);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
		}

		public static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, hasValue ? 1 : 0);
				if (m != null) Invoke(b, m, hasValue ? new object[] { value } : new object[0]);
			}
		}

		// ---- coroutines and invokes ----
		public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.methodName = name;
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.advancedFrame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitingOn = y;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			co.done = true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.advancedFrame == Time.frameCount && !endOfFrame) continue;
				object w = co.waitingOn;
				bool ready;
				// The end-of-frame pass resumes no coroutine: it only drops the finished ones and
				// those whose owner is destroyed or inactive. Any yield other than WaitForSeconds,
				// AsyncOperation or Coroutine, such as null, resumes at the pass after Update in a
				// later frame. Unity instead resumes a yield of WaitForEndOfFrame at the end of
				// the same frame.
				if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = true;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		public static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
		}

		public static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner; e.name = name; e.at = Time.time + time; e.repeat = repeat;
			invokes.Add(e);
		}
		public static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name)); }
		public static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Exists(e => e.owner == (object)owner && e.name == name); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (Time.time < e.at || !invokes.Contains(e)) continue;
				if (e.repeat > 0) e.at += e.repeat; else invokes.Remove(e);
				Call(e.owner, e.name);
			}
		}

		// ---- the frame ----
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is MonoBehaviour && ((MonoBehaviour)c).enabledFlag && !c.destroyed) l.Add((MonoBehaviour)c);
			}
			return new List<MonoBehaviour>(l.OrderBy(b => { int o; executionOrder.TryGetValue(b.GetType(), out o); return o; }));
		}

		static void Each(string message, bool startedOnly)
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.destroyed || !b.enabledFlag || !b.gameObject.activeInHierarchy) continue;
				if (startedOnly && !b.started) continue;
				Call(b, message);
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.started || b.destroyed || !b.enabledFlag || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		public static void RunFrame()
		{
			Time.BeginFrame();
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.deltaTime > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				float dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate", true);
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = dt;
			}
			RunStarts();
			Each("Update", true);
			RunInvokes();
			ResumeCoroutines(false);
			Each("LateUpdate", true);
			Each("OnGUI", true);
			ResumeCoroutines(true);
			RunDestroys();
			SceneManagement.SceneManager.EndFrame();
			Input.EndFrame();
		}

		// ---- destroying ----
		public static void ScheduleDestroy(Object obj, float t)
		{
			if (obj.destroyPending && t > 0) return;
			obj.destroyPending = true;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time && !d.Key.destroyed) continue;
				destroys.Remove(d);
				if (!d.Key.destroyed) DestroyNow(d.Key);
			}
		}

		public static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (comp is Transform) go = comp.gameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>(Tree(go));
				List<Behaviour> live = LiveBehaviours(go);
				foreach (Behaviour b in live) Call((MonoBehaviour)b, "OnDisable");
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.parentTransform = null;
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				return;
			}
			if (comp != null)
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null && b.enabledFlag && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
				if (b != null && b.awoken) Call(b, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		// Every object not kept by DontDestroyOnLoad goes, at once.
		public static void UnloadScene()
		{
			foreach (GameObject go in AllObjects())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
		}

		// ---- cloning ----
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.destroyed = false;
				copy.destroyPending = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			building++;
			GameObject dst;
			try
			{
				dst = CloneTree(srcGo, null, map, pairs);
				dst.name = srcGo.name + "(Clone)";
				dst.transform.localPosition = srcGo.transform.position;
				dst.transform.localRotation = srcGo.transform.rotation;
				dst.transform.localScale = srcGo.transform.lossyScale;
				if (position.HasValue) dst.transform.localPosition = position.Value;
				if (rotation.HasValue) dst.transform.localRotation = rotation.Value;
				foreach (Component[] p in pairs) CopyFields(p[0], p[1], map);
			}
			finally { building--; }
			if (building == 0 && dst.activeInHierarchy)
				foreach (GameObject g in Tree(dst))
					if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Awaken(c as MonoBehaviour);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject dst = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (parent != null) { dst.transform.parentTransform = parent; parent.children.Add(dst.transform); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = dst;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CloneTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engineLevel = engineType || t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (!engineLevel && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference value, such as an instance of a [Serializable] class, is
			// returned as it is, so the clone shares that instance with the original. Unity copies
			// through serialization, so it gives the clone its own instance.
			return value;
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ---- finding ----
		// By name among the active objects. A path of names ("A/B/C", or "/A/B/C" from a root) starts at an
		// active object and goes down by Transform.Find, which also walks inactive children, as the engine does.
		public static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in objects)
			{
				if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}
}
