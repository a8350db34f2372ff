// Stand-in for the Unity engine (UnityEngine): the perspective camera, screen/world mapping, renderer visibility and the `screen` listing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;	// vertical, degrees
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		// The first enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach(Camera c in Runtime.All<Camera>())
					if(c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float tanHalfFov { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); } }

		// Screen pixels (origin bottom left) and z = distance in front of the camera, to world.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float ty = tanHalfFov * position.z, tx = ty * aspect;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * tx, (position.y / Screen.height * 2f - 1f) * ty, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float ty = tanHalfFov * local.z, tx = ty * aspect;
			return new Vector3((local.x / tx + 1f) * 0.5f * Screen.width, (local.y / ty + 1f) * 0.5f * Screen.height, local.z);
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, origin - transform.position);
		}

		// Whether a world box meets the view frustum: no frustum plane has all 8 corners outside.
		bool Sees(Vector3 min, Vector3 max)
		{
			Quaternion toLocal = Quaternion.Inverse(transform.rotation);
			Vector3 eye = transform.position;
			float ty = tanHalfFov, tx = ty * aspect;
			int[] outside = new int[6];
			for(int i = 0; i < 8; i++)
			{
				Vector3 p = toLocal * (new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z) - eye);
				if(p.z < nearClipPlane) outside[0]++;
				if(p.z > farClipPlane) outside[1]++;
				if(p.x > p.z * tx) outside[2]++;
				if(p.x < -p.z * tx) outside[3]++;
				if(p.y > p.z * ty) outside[4]++;
				if(p.y < -p.z * ty) outside[5]++;
			}
			foreach(int n in outside)
				if(n == 8)
					return false;
			return true;
		}

		bool Shows(Renderer r, out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return r.enabled && r.gameObject.activeInHierarchy && r.Bounds(out min, out max) && Sees(min, max);
		}

		// Each frame after physics: a renderer is visible while the main camera shows it; a change is told to its
		// object (a renderer on an object that went inactive just stops being visible: inactive objects get no messages).
		internal static void UpdateVisibility()
		{
			Camera cam = main;
			foreach(Renderer r in Runtime.All<Renderer>())
			{
				if(r == null)
					continue;
				Vector3 min, max;
				bool seen = cam != null && cam.Shows(r, out min, out max);
				if(seen == r.isVisible)
					continue;
				r.isVisible = seen;
				if(r.gameObject.activeInHierarchy)
					Runtime.Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		// The `screen` listing: each renderer in view, its object's name, its screen rectangle and a text mesh's text.
		internal static void DescribeScreen(Action<string> print)
		{
			Camera cam = main;
			if(cam == null)
				return;
			foreach(Renderer r in Runtime.All<Renderer>())
			{
				Vector3 min, max;
				if(!cam.Shows(r, out min, out max))
					continue;
				float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
				for(int i = 0; i < 8; i++)
				{
					Vector3 s = cam.WorldToScreenPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z));
					if(s.z < cam.nearClipPlane)
						continue;
					x0 = Math.Min(x0, s.x); y0 = Math.Min(y0, s.y);
					x1 = Math.Max(x1, s.x); y1 = Math.Max(y1, s.y);
				}
				if(x0 > x1)
					continue;	// only crosses the near plane
				string line = string.Format(Vector2.Inv, "{0} [{1},{2} {3}x{4}]", r.gameObject.name,
					(int)Math.Round(x0), (int)Math.Round(y0), (int)Math.Round(x1 - x0), (int)Math.Round(y1 - y0));
				TextMesh text = r.GetComponent(typeof(TextMesh)) as TextMesh;
				if(text != null)
					line += " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
				print(line);
			}
		}
	}
}
