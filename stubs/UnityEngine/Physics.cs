// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies, ray queries and trigger enter/exit messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Only Force exists here; Unity also has Acceleration, Impulse and VelocityChange.
	/// </summary>
	public enum ForceMode { Force = 0 }

	public enum CollisionDetectionMode { Discrete = 0 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		// The body this collider moves with: on its object or the nearest parent (Unity's attachedRigidbody).
		internal Rigidbody body
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent(typeof(Rigidbody)) as Rigidbody;
					if(rb != null)
						return rb;
				}
				return null;
			}
		}

		// Takes part in queries: enabled, on a live object that is active in the hierarchy.
		internal bool live { get { return this != null && m_Enabled && gameObject.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float t;
			if(!live || !RayEnter(ray.origin, ray.direction, out t) || t > distance)
				return false;
			hitInfo.collider = this;
			hitInfo.distance = t;
			hitInfo.point = ray.GetPoint(t);
			return true;
		}

		// Distance along a unit direction at which the ray enters the shape; a ray that starts inside misses (PhysX).
		internal virtual bool RayEnter(Vector3 origin, Vector3 dir, out float t) { t = 0f; return false; }

		// World axis-aligned box around the shape (broad phase).
		internal virtual void Aabb(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		// Unity 4 (obsolete there): half the size, in local units.
		public Vector3 extents { get { return m_Size * 0.5f; } }

		// World box: centre, unit axes, half extents along them.
		internal void World(out Vector3 c, Vector3[] axes, out Vector3 half)
		{
			Transform t = transform;
			c = t.TransformPoint(m_Center);
			Quaternion r = t.rotation;
			axes[0] = r * Vector3.right;
			axes[1] = r * Vector3.up;
			axes[2] = r * Vector3.forward;
			Vector3 s = Vector3.Scale(t.lossyScale, m_Size) * 0.5f;
			half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}

		internal override bool RayEnter(Vector3 origin, Vector3 dir, out float t)
		{
			Vector3 c, half;
			Vector3[] axes = new Vector3[3];
			World(out c, axes, out half);
			Vector3 p = c - origin;
			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			t = 0f;
			for(int i = 0; i < 3; i++)
			{
				float h = i == 0 ? half.x : (i == 1 ? half.y : half.z);
				float e = Vector3.Dot(axes[i], p);
				float f = Vector3.Dot(axes[i], dir);
				if(Math.Abs(f) < 1e-9f)
				{
					if(Math.Abs(e) > h)
						return false;
					continue;
				}
				float t1 = (e - h) / f, t2 = (e + h) / f;
				if(t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				tEnter = Math.Max(tEnter, t1);
				tExit = Math.Min(tExit, t2);
				if(tEnter > tExit)
					return false;
			}
			t = tEnter;
			return tEnter >= 0f;
		}

		internal override void Aabb(out Vector3 min, out Vector3 max)
		{
			Vector3 c, half;
			Vector3[] axes = new Vector3[3];
			World(out c, axes, out half);
			Vector3 r = Abs(axes[0]) * half.x + Abs(axes[1]) * half.y + Abs(axes[2]) * half.z;
			min = c - r;
			max = c + r;
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class SphereCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal void World(out Vector3 c, out float r)
		{
			Transform t = transform;
			c = t.TransformPoint(m_Center);
			Vector3 s = t.lossyScale;
			r = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal override bool RayEnter(Vector3 origin, Vector3 dir, out float t)
		{
			Vector3 c;
			float r;
			World(out c, out r);
			Vector3 p = origin - c;
			float b = Vector3.Dot(p, dir), q = p.sqrMagnitude - r * r;
			t = 0f;
			if(q <= 0f || b > 0f || b * b < q)
				return false;
			t = -b - (float)Math.Sqrt(b * b - q);
			return true;
		}

		internal override void Aabb(out Vector3 min, out Vector3 max)
		{
			Vector3 c;
			float r;
			World(out c, out r);
			min = c - Vector3.one * r;
			max = c + Vector3.one * r;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Fixed in this stub, where Unity lets Rigidbody.maxAngularVelocity change the cap per
		/// body.
		/// </summary>
		const float MAX_ANGULAR_VELOCITY = 7f;	// Unity's default maxAngularVelocity (rad/s)

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; sleeping = false; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; sleeping = false; } }
		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;

		Vector3 m_Velocity, m_AngularVelocity;
		Vector3 force, torque;	// world force, local torque, applied at the next step
		/// <summary>
		/// Only Sleep sets this; unlike PhysX, a slow body never falls asleep on its own, so it
		/// keeps integrating until Sleep is called.
		/// </summary>
		bool sleeping;

		/// <summary>
		/// The mode is ignored: every call acts as a continuous force, added to the pending world
		/// force and divided by mass over dt at the next step.
		/// </summary>
		public void AddRelativeForce(Vector3 relativeForce, ForceMode mode)
		{
			force += transform.rotation * relativeForce;
			sleeping = false;
		}

		public void AddRelativeTorque(Vector3 relativeTorque, ForceMode mode)
		{
			torque += relativeTorque;
			sleeping = false;
		}

		// As PhysX: a sleeping body loses its velocities and pending forces and stays put until woken.
		public void Sleep()
		{
			sleeping = true;
			m_Velocity = m_AngularVelocity = force = torque = Vector3.zero;
		}

		public void WakeUp() { sleeping = false; }

		// Instantiate: the settings (public fields); a clone starts awake and still, as velocities are not serialized.
		internal override void CopyFrom(Component src)
		{
			base.CopyFrom(src);
			m_Velocity = m_AngularVelocity = Vector3.zero;
			sleeping = false;
		}

		internal void Integrate(float dt)
		{
			if(isKinematic || sleeping)
			{
				force = torque = Vector3.zero;
				return;
			}
			Transform t = transform;
			Vector3 v = m_Velocity + force * (dt / mass);
			if(useGravity)
				v += Physics.gravity * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			if((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			m_Velocity = v;

			Quaternion rot = t.rotation;
			Vector3 inertia = Inertia(), alpha = new Vector3(torque.x / inertia.x, torque.y / inertia.y, torque.z / inertia.z);
			Vector3 w = (m_AngularVelocity + rot * alpha * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			if((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			if(w.magnitude > MAX_ANGULAR_VELOCITY)
				w = w.normalized * MAX_ANGULAR_VELOCITY;
			m_AngularVelocity = w;
			force = torque = Vector3.zero;

			t.position = t.position + v * dt;
			// The turn is about the transform's own origin, while Unity turns a body about its
			// centre of mass, which moves off the origin when the collider's centre is offset.
			if(w.sqrMagnitude > 0f)
				t.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * rot;
		}

		// Diagonal inertia in local axes, from the collider on this object (a unit body if there is none).
		Vector3 Inertia()
		{
			Vector3 s = Vector3.one;
			// Only the first collider on this object counts; Unity also folds colliders on child
			// objects into the body's mass properties.
			Collider c = GetComponent(typeof(Collider)) as Collider;
			if(c is BoxCollider)
				s = Vector3.Scale(transform.lossyScale, ((BoxCollider)c).size);
			else if(c is SphereCollider)
				s = Vector3.one * (2f * ((SphereCollider)c).radius * Math.Abs(transform.lossyScale.x));
			// A sphere is treated as a box with side 2r, so each axis gets m·(2r)²/6 = 2/3·m·r²,
			// whereas PhysX uses a solid sphere's 2/5·m·r². For m = 1 and r = 0.5 that gives 0.167
			// here against 0.1 in Unity.
			Vector3 i = new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
			return new Vector3(Math.Max(i.x, 1e-6f), Math.Max(i.y, 1e-6f), Math.Max(i.z, 1e-6f));
		}
	}

	public static class Physics
	{
		static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
		static readonly uint[] ignoreMask = new uint[32];	// the layer collision matrix: bit b of [a] = a ignores b
		static List<Pair> touching = new List<Pair>();

		public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if(ignore)
			{
				ignoreMask[layer1] |= 1u << layer2;
				ignoreMask[layer2] |= 1u << layer1;
			}
			else
			{
				ignoreMask[layer1] &= ~(1u << layer2);
				ignoreMask[layer2] &= ~(1u << layer1);
			}
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Ray ray = new Ray(origin, direction);
			foreach(Collider c in Runtime.All<Collider>())
			{
				RaycastHit hit;
				if((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out hit, distance))
					hits.Add(hit);
			}
			// Hits are sorted nearest first; Unity returns RaycastAll hits in no set order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(start, end - start, (end - start).magnitude, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// One physics step (the host calls it each frame after the coroutines): bodies move, then triggers are told
		// which pairs began or stopped touching. As in Unity, a pair lost because a collider was disabled, destroyed,
		// deactivated, or stopped qualifying gets no OnTriggerExit.
		internal static void Step(float dt)
		{
			if(dt <= 0f)
				return;	// timeScale 0: no simulation, as Unity's fixed steps stop
			// This is one step per frame using the frame's scaled delta, not Unity's fixed steps
			// of Time.fixedDeltaTime. Bodies only move: no contacts are solved, so solid colliders
			// pass through one another and no OnCollision messages are sent.
			foreach(Rigidbody rb in Runtime.All<Rigidbody>())
				if(rb.gameObject.activeInHierarchy)
					rb.Integrate(dt);

			List<Shape> shapes = new List<Shape>();
			foreach(Collider c in Runtime.All<Collider>())
			{
				if(!c.live)
					continue;
				Shape s = new Shape { collider = c, body = c.body, order = shapes.Count };
				if(s.body != null && !s.body.detectCollisions)
					continue;
				c.Aabb(out s.min, out s.max);
				shapes.Add(s);
			}
			shapes.Sort((a, b) => a.min.x != b.min.x ? a.min.x.CompareTo(b.min.x) : a.order.CompareTo(b.order));

			List<Pair> now = new List<Pair>();
			HashSet<Pair> nowSet = new HashSet<Pair>();
			for(int i = 0; i < shapes.Count; i++)
			{
				Shape a = shapes[i];
				for(int j = i + 1; j < shapes.Count && shapes[j].min.x <= a.max.x; j++)
				{
					Shape b = shapes[j];
					if(b.min.y > a.max.y || b.max.y < a.min.y || b.min.z > a.max.z || b.max.z < a.min.z)
						continue;
					if(!Qualifies(a.collider, a.body, b.collider, b.body) || !Overlap(a.collider, b.collider))
						continue;
					Pair p = a.order < b.order ? new Pair(a.collider, b.collider) : new Pair(b.collider, a.collider);
					now.Add(p);
					nowSet.Add(p);
				}
			}

			HashSet<Pair> before = new HashSet<Pair>(touching);
			List<Pair> exits = touching.FindAll(p => !nowSet.Contains(p) && StillQualifies(p));
			touching = now;
			foreach(Pair p in exits)
				Notify(p, "OnTriggerExit");
			// Only enter and exit are sent; Unity also sends OnTriggerStay at each step while a
			// pair keeps touching.
			foreach(Pair p in now)
				if(!before.Contains(p))
					Notify(p, "OnTriggerEnter");
		}

		static bool Qualifies(Collider a, Rigidbody ra, Collider b, Rigidbody rb)
		{
			if(!a.isTrigger && !b.isTrigger)
				return false;
			if(ra == null && rb == null)
				return false;
			if(ra != null && ReferenceEquals(ra, rb))
				return false;	// parts of one body
			return (ignoreMask[a.gameObject.layer] & (1u << b.gameObject.layer)) == 0;
		}

		static bool StillQualifies(Pair p)
		{
			if(!p.a.live || !p.b.live)
				return false;
			Rigidbody ra = p.a.body, rb = p.b.body;
			if((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions))
				return false;
			return Qualifies(p.a, ra, p.b, rb);
		}

		// The message goes to each collider's object and, when its body is on a parent, to the body's object too.
		static void Notify(Pair p, string message)
		{
			Tell(p.a, p.b, message);
			Tell(p.b, p.a, message);
		}

		static void Tell(Collider self, Collider other, string message)
		{
			GameObject go = self.gameObject;
			if(go != null && go.activeInHierarchy)
				Runtime.Send(go, message, other);
			Rigidbody rb = self.body;
			if(rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
				Runtime.Send(rb.gameObject, message, other);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if(a is SphereCollider && b is SphereCollider)
			{
				Vector3 ca, cb;
				float ra, rb;
				((SphereCollider)a).World(out ca, out ra);
				((SphereCollider)b).World(out cb, out rb);
				return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
			}
			if(a is SphereCollider)
				return BoxSphere((BoxCollider)b, (SphereCollider)a);
			if(b is SphereCollider)
				return BoxSphere((BoxCollider)a, (SphereCollider)b);
			return BoxBox((BoxCollider)a, (BoxCollider)b);
		}

		static bool BoxSphere(BoxCollider box, SphereCollider sphere)
		{
			Vector3 c, half, sc;
			Vector3[] axes = new Vector3[3];
			float r;
			box.World(out c, axes, out half);
			sphere.World(out sc, out r);
			Vector3 d = sc - c;
			float dx = Math.Max(Math.Abs(Vector3.Dot(d, axes[0])) - half.x, 0f);
			float dy = Math.Max(Math.Abs(Vector3.Dot(d, axes[1])) - half.y, 0f);
			float dz = Math.Max(Math.Abs(Vector3.Dot(d, axes[2])) - half.z, 0f);
			return dx * dx + dy * dy + dz * dz <= r * r;
		}

		// Separating-axis test of two oriented boxes: the 3 + 3 face axes and the 9 edge cross products.
		static bool BoxBox(BoxCollider a, BoxCollider b)
		{
			Vector3 ca, cb, ha, hb;
			Vector3[] ax = new Vector3[3], bx = new Vector3[3];
			a.World(out ca, ax, out ha);
			b.World(out cb, bx, out hb);
			Vector3 d = cb - ca;
			for(int i = 0; i < 3; i++)
			{
				if(Separates(ax[i], d, ax, ha, bx, hb) || Separates(bx[i], d, ax, ha, bx, hb))
					return false;
				for(int j = 0; j < 3; j++)
				{
					Vector3 l = Vector3.Cross(ax[i], bx[j]);
					if(l.sqrMagnitude > 1e-10f && Separates(l, d, ax, ha, bx, hb))
						return false;
				}
			}
			return true;
		}

		static bool Separates(Vector3 l, Vector3 d, Vector3[] ax, Vector3 ha, Vector3[] bx, Vector3 hb)
		{
			float ra = ha.x * Math.Abs(Vector3.Dot(ax[0], l)) + ha.y * Math.Abs(Vector3.Dot(ax[1], l)) + ha.z * Math.Abs(Vector3.Dot(ax[2], l));
			float rb = hb.x * Math.Abs(Vector3.Dot(bx[0], l)) + hb.y * Math.Abs(Vector3.Dot(bx[1], l)) + hb.z * Math.Abs(Vector3.Dot(bx[2], l));
			return Math.Abs(Vector3.Dot(d, l)) > ra + rb;
		}

		class Shape
		{
			public Collider collider;
			public Rigidbody body;
			public int order;
			public Vector3 min, max;
		}

		// An unordered pair of colliders, compared by reference.
		struct Pair : IEquatable<Pair>
		{
			public readonly Collider a, b;

			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }

			public bool Equals(Pair o) { return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)); }
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}
	}
}
