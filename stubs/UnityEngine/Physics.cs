// Stand-in for the Unity engine: plain physics. Rigidbodies integrate velocity and forces each fixed step
// (no gravity: there is no ground); box and sphere colliders overlap by their bounds and send the trigger
// and collision messages; Raycast tests the same bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class PhysicMaterial : Object { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		Vector3 force, torque;

		public void AddForce(Vector3 f) { force += f; }
		public void AddTorque(Vector3 t) { torque += t; }

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += force * (dt / Math.Max(mass, 1e-4f));
			// Torque is divided by mass here; Unity divides it by the inertia tensor.
			angularVelocity += torque * (dt / Math.Max(mass, 1e-4f));
			force = torque = Vector3.zero;
			velocity *= Math.Max(0f, 1f - drag * dt);
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
			transform.position = transform.position + velocity * dt;
			Vector3 w = angularVelocity * (dt * Mathf.Rad2Deg);
			if (w != Vector3.zero) transform.rotation = Quaternion.AngleAxis(w.magnitude, w) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		internal bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

		// World-space box that holds the collider.
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal virtual bool Overlaps(Collider other)
		{
			Vector3 a0, a1, b0, b1;
			Bounds(out a0, out a1);
			other.Bounds(out b0, out b1);
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f;
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 r = Vector3.one * WorldRadius;
			min = WorldCenter - r;
			max = WorldCenter + r;
		}
		internal override bool Overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s != null) return Vector3.Distance(WorldCenter, s.WorldCenter) <= WorldRadius + s.WorldRadius;
			Vector3 b0, b1;
			other.Bounds(out b0, out b1);
			Vector3 c = WorldCenter;
			Vector3 closest = new Vector3(Mathf.Clamp(c.x, b0.x, b1.x), Mathf.Clamp(c.y, b0.y, b1.y), Mathf.Clamp(c.z, b0.z, b1.z));
			return Vector3.Distance(c, closest) <= WorldRadius;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class HingeJoint : Component
	{
		public JointSpring spring;
		public bool useSpring;
	}

	public static class Physics
	{
		static HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		static long Key(Collider a, Collider b)
		{
			long x = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a), y = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Key(a, b)); }

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		static List<Collider> Colliders()
		{
			List<Collider> l = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabledFlag) l.Add(c);
			return l;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);
			List<Collider> all = Colliders();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Kinematic bodies count like any other here, so two kinematic bodies still
					// get collision messages; in Unity a collision needs at least one
					// non-kinematic body.
					if (ra == null && rb == null) continue;
					if (ra != null && ra == rb) continue;
					long k = Key(a, b);
					if (ignored.Contains(k) || !a.Overlaps(b)) continue;
					now[k] = new Collider[] { a, b };
				}
			foreach (KeyValuePair<long, Collider[]> p in now)
				Send(p.Value[0], p.Value[1], touching.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<long, Collider[]> p in touching)
				if (!now.ContainsKey(p.Key) && p.Value[0] && p.Value[1]) Send(p.Value[0], p.Value[1], "Exit");
			touching = now;
		}

		static void Send(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			if (trigger)
			{
				Deliver(a, "OnTrigger" + phase, b);
				Deliver(b, "OnTrigger" + phase, a);
				return;
			}
			// The contact point is the midpoint of the two transforms, not a point on the
			// surfaces, and nothing pushes the colliders apart, unlike Unity.
			Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
			Deliver(a, "OnCollision" + phase, MakeCollision(b, a, point));
			Deliver(b, "OnCollision" + phase, MakeCollision(a, b, point));
		}

		static Collision MakeCollision(Collider other, Collider self, Vector3 point)
		{
			Collision c = new Collision();
			c.collider = other;
			ContactPoint cp = new ContactPoint();
			cp.point = point;
			c.contacts = new ContactPoint[] { cp };
			Rigidbody ro = other.attachedRigidbody, rs = self.attachedRigidbody;
			c.relativeVelocity = (ro == null ? Vector3.zero : ro.velocity) - (rs == null ? Vector3.zero : rs.velocity);
			return c;
		}

		// To the collider's object, and to its rigidbody's object when that is another one.
		static void Deliver(Collider self, string message, object arg)
		{
			if (!self || !self.gameObject.activeInHierarchy) return;
			GameObject target = self.gameObject;
			Rigidbody rb = self.attachedRigidbody;
			// Disabled scripts get nothing here; Unity sends trigger and collision messages to
			// disabled MonoBehaviours too.
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabledFlag) Engine.Call((MonoBehaviour)c, message, arg);
			if (rb != null && rb.gameObject != target && rb.gameObject.activeInHierarchy)
				foreach (Component c in rb.gameObject.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabledFlag) Engine.Call((MonoBehaviour)c, message, arg);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			// Every layer is searched here; Unity's default mask leaves out the Ignore Raycast
			// layer.
			return Raycast(origin, direction, out hit, float.PositiveInfinity, ~0);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				// Spheres are tested by their bounding box, so a ray can hit just beside a sphere.
				c.Bounds(out min, out max);
				float t;
				if (!RayBox(origin, d, min, max, out t) || t > best) continue;
				best = t;
				found = true;
				hit.collider = c;
				hit.distance = t;
				hit.point = origin + d * t;
			}
			return found;
		}

		static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float t0 = 0, t1 = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				if (a > b) { float s = a; a = b; b = s; }
				t0 = Math.Max(t0, a);
				t1 = Math.Min(t1, b);
				if (t0 > t1) return false;
			}
			// An origin inside the box gives a hit at distance 0; Unity ignores colliders that the
			// ray starts inside.
			t = t0;
			return true;
		}
	}
}
