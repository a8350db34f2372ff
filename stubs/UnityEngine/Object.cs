// Stand-in for the Unity engine (UnityEngine): Object (null semantics of destroyed objects, Destroy, Instantiate),
// Component and Behaviour.
//
// Instantiate makes a new component of the same type for each one of the
// original (no Awake), then calls clone.CopyFrom(original). The default CopyFrom below copies the public instance
// fields and the public get/set properties declared below Component (Behaviour.enabled included) and maps every
// Object reference through Object.CloneRef, so references into the cloned hierarchy point into the clone. Override
// CopyFrom where a getter has side effects (Renderer.material, MeshFilter.mesh make copies) or state is private;
// pass Object references through CloneRef there too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if(an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object || other == null ? this == (Object)other : false; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Destroyed at the end of the frame, or t seconds (scaled time) later.
		public static void Destroy(Object obj) { Runtime.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }

		// Clones the object's GameObject with all its children and components; returns the clone of original.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Runtime.Instantiate(original, position, rotation);
		}

		// During Instantiate: the clone of o if o lies in the hierarchy being cloned, else o itself.
		internal static Object CloneRef(Object o)
		{
			Object c;
			if(!ReferenceEquals(o, null) && Runtime.cloneMap != null && Runtime.cloneMap.TryGetValue(o, out c))
				return c;
			return o;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }

		// The Instantiate hook: take over src's settings (see the note at the top).
		internal virtual void CopyFrom(Component src)
		{
			for(Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if(!f.IsInitOnly)
						f.SetValue(this, MapRef(f.GetValue(src)));
				foreach(PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if(p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null)
						p.SetValue(this, MapRef(p.GetValue(src)));
			}
		}

		static object MapRef(object v)
		{
			Object o = v as Object;
			return ReferenceEquals(o, null) ? v : CloneRef(o);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}
}
