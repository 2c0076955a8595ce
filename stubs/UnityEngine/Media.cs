// Stand-in for the Unity engine: art, sound and animation as placeholders that keep their state, so the
// scripts can read back what they set. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(string name) { this.name = name; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[] { new Material() };
		public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		// The stand-in makes no copy per renderer, so the shared material is the same one.
		public Material sharedMaterial { get { return material; } set { material = value; } }
		// A copy of the array, as in the engine: the scripts set it back after changing it.
		public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float pixelWidth = 1920f, pixelHeight = 1080f;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				Camera c = go == null ? null : go.GetComponent<Camera>();
				// With no active object tagged MainCamera, this falls back to any camera that can
				// be found; Unity gives null in that case.
				return c ?? Object.FindObjectOfType<Camera>();
			}
		}
		// A plain perspective projection: x, y in pixels from the bottom left, z the depth.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float scale = pixelHeight / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			if (System.Math.Abs(v.z) < 1e-5f) return new Vector3(pixelWidth / 2f, pixelHeight / 2f, v.z);
			return new Vector3(pixelWidth / 2f + v.x / v.z * scale, pixelHeight / 2f + v.y / v.z * scale, v.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// isPlaying holds from Play until Stop, or until the clip's length has passed unless it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing, paused;
		float startedAt;
		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (!loop && clip != null && Time.time - startedAt >= clip.length) playing = false;
				return playing;
			}
		}
		public void Play() { playing = true; paused = false; startedAt = Time.time; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1f;
		public List<Transform> mixingTransforms = new List<Transform>();
		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) { s = new AnimationState(); s.name = name; states[name] = s; }
				return s;
			}
		}
		/// <summary>
		/// Any name is accepted and true is returned, though no clip is played; Unity returns false
		/// when there is no such animation.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		/// <summary>
		/// The switch happens at once here, with no fade over time.
		/// </summary>
		public void CrossFade(string name) { playing = name; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { ints[name] = value; }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}

		public struct MainModule
		{
			internal ParticleSystem system;
			public int maxParticles { get { return system.maxCount; } set { system.maxCount = value; } }
		}

		internal bool emitting = true;
		internal int maxCount = 1000;
		Particle[] particles = new Particle[0];

		public EmissionModule emission { get { EmissionModule m = new EmissionModule(); m.system = this; return m; } }
		public MainModule main { get { MainModule m = new MainModule(); m.system = this; return m; } }

		public int GetParticles(Particle[] into)
		{
			int n = System.Math.Min(into.Length, particles.Length);
			System.Array.Copy(particles, into, n);
			return n;
		}
		public void SetParticles(Particle[] from, int size)
		{
			particles = new Particle[size];
			System.Array.Copy(from, particles, size);
		}
		public void Play() { emitting = true; }
		public void Stop() { emitting = false; }
	}

	public static class GUI
	{
		// The field keeps the text it is given, edited by the characters typed this frame (Input.inputString,
		// '\b' deletes the last one) and cut to its length.
		public static string TextField(Rect position, string text, int maxLength)
		{
			foreach (char c in Input.inputString)
			{
				if (text == null) text = "";
				if (c == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
				else if (text.Length < maxLength) text += c;
			}
			return text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}
}
