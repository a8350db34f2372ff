// The host's part: small helpers with which the scene builders make the objects that Unity's scene file held.
using UnityEngine;

public static class SceneKit
{
	public const float QUAD_HALF = 0.01f;

	public static GameObject Obj(string name, Transform parent, Vector3 localPos)
	{
		GameObject obj = new GameObject(name);
		if(parent != null)
			obj.transform.parent = parent;
		obj.transform.localPosition = localPos;
		return obj;
	}

	public static Mesh QuadMesh()
	{
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-QUAD_HALF, -QUAD_HALF, 0f), new Vector3(QUAD_HALF, -QUAD_HALF, 0f),
			new Vector3(-QUAD_HALF, QUAD_HALF, 0f), new Vector3(QUAD_HALF, QUAD_HALF, 0f) };
		mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
		mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		return mesh;
	}

	// Gives an object a blank sprite: a quad mesh with its own white material.
	public static MeshFilter AddQuad(GameObject obj)
	{
		MeshFilter filter = obj.AddComponent<MeshFilter>();
		filter.mesh = QuadMesh();
		obj.AddComponent<MeshRenderer>().material = new Material();
		return filter;
	}

	public static GameObject Sprite(string name, Transform parent, Vector3 localPos, Vector3 scale)
	{
		GameObject obj = Obj(name, parent, localPos);
		obj.transform.localScale = scale;
		AddQuad(obj);
		return obj;
	}

	public static GameObject SpritePrefab(string name)
	{
		GameObject obj = Host.NewPrefab(name);
		AddQuad(obj);
		return obj;
	}

	// A body that moves only as the scripts move it, so that its triggers meet.
	public static void Kinematic(GameObject obj)
	{
		Rigidbody body = obj.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
	}

	public static TextMesh Text(string name, Transform parent, Vector3 localPos, string text)
	{
		GameObject obj = Obj(name, parent, localPos);
		TextMesh textMesh = obj.AddComponent<TextMesh>();
		textMesh.text = text;
		obj.AddComponent<MeshRenderer>().material = new Material();
		return textMesh;
	}

	public static BoxCollider Box(GameObject obj, Vector3 center, Vector3 size, bool isTrigger)
	{
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}
}
