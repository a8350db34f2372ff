// Stand-in for the Unity engine (UnityEngine): renderers, meshes, materials, textures and text meshes (the state and bounds, no drawing).
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;
		bool m_OwnMaterial;	// m_Material is this renderer's own copy

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// Set by Camera.UpdateVisibility.
		public bool isVisible { get; internal set; }

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_OwnMaterial = false; } }

		// As Unity: the first read makes a copy of the shared material that only this renderer uses.
		public Material material
		{
			get
			{
				if(!m_OwnMaterial && m_Material != null)
				{
					m_Material = new Material(m_Material);
					m_OwnMaterial = true;
				}
				return m_Material;
			}
			set { sharedMaterial = value; }
		}

		// Instantiate: a clone shares the material it was made from until it reads .material itself.
		internal override void CopyFrom(Component src)
		{
			Renderer from = (Renderer)src;
			m_Enabled = from.m_Enabled;
			m_Material = from.m_Material;
		}

		// World axis-aligned bounds of what it draws: a text mesh's text box or the mesh filter's vertices; false
		// when it draws nothing.
		internal virtual bool Bounds(out Vector3 min, out Vector3 max)
		{
			TextMesh text = GetComponent(typeof(TextMesh)) as TextMesh;
			if(text != null)
				return Enclose(transform, text.LocalBox(), out min, out max);
			MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
			Mesh mesh = filter != null ? filter.sharedMesh : null;
			return Enclose(transform, mesh != null ? mesh.points : null, out min, out max);
		}

		// The box around points, local to t (or world when t is null).
		internal static bool Enclose(Transform t, Vector3[] points, out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			if(points == null || points.Length == 0)
				return false;
			for(int i = 0; i < points.Length; i++)
			{
				Vector3 p = t != null ? t.TransformPoint(points[i]) : points[i];
				min = i == 0 ? p : Vector3.Min(min, p);
				max = i == 0 ? p : Vector3.Max(max, p);
			}
			return true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];	// world space, Unity's default two points
		Color startColor = Color.white, endColor = Color.white;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		internal override void CopyFrom(Component src)
		{
			base.CopyFrom(src);
			LineRenderer from = (LineRenderer)src;
			positions = (Vector3[])from.positions.Clone();
			startColor = from.startColor;
			endColor = from.endColor;
		}

		internal override bool Bounds(out Vector3 min, out Vector3 max) { return Enclose(null, positions, out min, out max); }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;

		internal override void CopyFrom(Component src)
		{
			base.CopyFrom(src);
			time = ((TrailRenderer)src).time;
		}

		// The trail is not simulated: it is drawn where its object is.
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
			return true;
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];

		// As Unity, the arrays are copied both ways.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }

		internal Vector3[] points { get { return m_Vertices; } }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Uv = new Vector2[0];
			m_Triangles = new int[0];
		}

		internal Mesh Copy()
		{
			Mesh copy = new Mesh();
			copy.m_Vertices = m_Vertices;	// never changed in place, so sharing is safe
			copy.m_Uv = m_Uv;
			copy.m_Triangles = m_Triangles;
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_OwnMesh;	// m_Mesh is this filter's own copy

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_OwnMesh = false; } }

		// As Unity: the first read makes a copy of the shared mesh that only this filter uses (a new mesh if none).
		public Mesh mesh
		{
			get
			{
				if(!m_OwnMesh)
				{
					m_Mesh = m_Mesh != null ? m_Mesh.Copy() : new Mesh();
					m_OwnMesh = true;
				}
				return m_Mesh;
			}
			set { sharedMesh = value; }
		}

		// Instantiate: a clone shares the mesh it was made from until it reads .mesh itself.
		internal override void CopyFrom(Component src) { m_Mesh = ((MeshFilter)src).m_Mesh; }
	}

	public class Material : Object
	{
		Color m_Color = Color.white;
		Texture m_MainTexture;
		Vector2 m_Offset = Vector2.zero;

		public Material() { }

		public Material(Material source)
		{
			m_Color = source.m_Color;
			m_MainTexture = source.m_MainTexture;
			m_Offset = source.m_Offset;
		}

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
		public Vector2 mainTextureOffset { get { return m_Offset; } set { m_Offset = value; } }

		// Only the main colour shows in the listing; other properties (a shader's tint) change nothing here.
		public void SetColor(string propertyName, Color value)
		{
			if(propertyName == "_Color")
				m_Color = value;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
		public Color color = Color.white;

		// Local box centred at the origin: 0.1 * characterSize per character of the longest line, and per line.
		internal Vector3[] LocalBox()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach(string line in lines)
				longest = Math.Max(longest, line.Length);
			float w = 0.05f * characterSize * longest, h = 0.05f * characterSize * lines.Length;
			return new Vector3[] { new Vector3(-w, -h, 0f), new Vector3(w, -h, 0f), new Vector3(-w, h, 0f), new Vector3(w, h, 0f) };
		}
	}
}
