// Stand-in for the Unity engine (UnityEngine): GameObject (components, Unity 4 active state inherited from the parents,
// tag, layer, Find).
using System;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly System.Collections.Generic.List<Component> components = new System.Collections.Generic.List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefabRoot;	// Host.NewPrefab: an asset, with everything parented under it
		readonly Transform m_Transform;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			Runtime.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public int layer { get { return m_Layer; } set { m_Layer = value; } }

		// Unity 4: the obsolete getter answers for the hierarchy, the setter is SetActive.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public bool activeInHierarchy
		{
			get
			{
				for(Transform t = m_Transform; t != null; t = t.parent)
					if(!t.gameObject.activeSelf)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			Runtime.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			SetSelfRecursively(m_Transform, state);
			Runtime.ActiveChanged(this, was);
		}

		static void SetSelfRecursively(Transform t, bool state)
		{
			t.gameObject.activeSelf = state;
			foreach(Transform child in t.children)
				SetSelfRecursively(child, state);
		}

		// The first active scene object with that name, in creation order.
		public static GameObject Find(string name)
		{
			foreach(GameObject go in Runtime.objects)
				if(!go.destroyed && go.name == name && go.activeInHierarchy && Runtime.InScene(go))
					return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Runtime.AddComponent(this, componentType, true); }

		public Component GetComponent(Type type)
		{
			foreach(Component c in components)
				if(!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	}
}
