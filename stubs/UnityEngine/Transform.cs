// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local and world position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds each object's local position, rotation and scale and its parent link, with world
	/// position, rotation and scale worked out on each read by walking up the parents; the parent
	/// setter re-solves the local values so the world pose stays put, then reports the change in
	/// activity to Runtime.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		// Unity 4: a new parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				bool was = gameObject.activeInHierarchy;
				SetParentLocal(value);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(ps.x != 0f ? scale.x / ps.x : m_LocalScale.x,
					ps.y != 0f ? scale.y / ps.y : m_LocalScale.y, ps.z != 0f ? scale.z / ps.z : m_LocalScale.z);
				Runtime.ActiveChanged(gameObject, was);
			}
		}

		// foreach over the children, on a copy, so they may change meanwhile.
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		// Re-parents without touching the local values (Instantiate, destroy).
		internal void SetParentLocal(Transform p)
		{
			if(m_Parent != null)
				m_Parent.children.Remove(this);
			m_Parent = p;
			if(p != null)
				p.children.Add(this);
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if(m_Parent != null)
				point = m_Parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition);
			return new Vector3(m_LocalScale.x != 0f ? p.x / m_LocalScale.x : 0f, m_LocalScale.y != 0f ? p.y / m_LocalScale.y : 0f,
				m_LocalScale.z != 0f ? p.z / m_LocalScale.z : 0f);
		}

		// Space.Self, as Unity's default.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}
}
