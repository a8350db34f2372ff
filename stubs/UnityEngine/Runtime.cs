// Stand-in for the Unity engine (UnityEngine): the object registry, message dispatch, Awake/Start/Update, coroutines,
// Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();	// creation order
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();	// creation order
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// True while a scene is built (and before the run): AddComponent and activation call no Awake.
		internal static bool building = true;
		internal static int frame;
		internal static Dictionary<Object, Object> cloneMap;	// during Instantiate: original -> clone

		// Not under a prefab root and not destroyed.
		internal static bool InScene(GameObject go)
		{
			if(go.destroyed)
				return false;
			Transform t = go.transform;
			while(t.parent != null)
				t = t.parent;
			return !t.gameObject.isPrefabRoot;
		}

		// Every T component of live scene objects, in creation order.
		internal static List<T> All<T>() where T : class
		{
			List<T> all = new List<T>();
			foreach(GameObject go in objects)
				if(InScene(go))
					foreach(Component c in go.components)
					{
						T t = c as T;
						if(t != null && !c.destroyed)
							all.Add(t);
					}
			return all;
		}

		internal static Component AddComponent(GameObject go, Type type, bool awake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null)
			{
				behaviours.Add(mb);
				if(awake)
					Awaken(mb);
			}
			return c;
		}

		static void Awaken(MonoBehaviour mb)
		{
			if(building || mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy || !InScene(mb.gameObject))
				return;
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		// Awake for the behaviours of an object and its children that became active, in hierarchy order.
		internal static void Activated(GameObject go)
		{
			if(building || !go.activeInHierarchy)
				return;
			foreach(Component c in go.components.ToArray())
				if(c is MonoBehaviour)
					Awaken((MonoBehaviour)c);
			foreach(Transform child in go.transform.children.ToArray())
				Activated(child.gameObject);
		}

		// After SetActive or a new parent: an object that went inactive loses its coroutines, one that came alive wakes.
		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if(wasActive && !now)
			{
				foreach(Coroutine c in coroutines)
					if(!c.owner.gameObject.activeInHierarchy)
						c.done = true;
			}
			else if(!wasActive && now)
				Activated(go);
		}

		// Calls the message on every MonoBehaviour of go, enabled or not (Unity sends every message except Start and
		// Update to disabled behaviours too); an IEnumerator result runs as a coroutine.
		internal static void Send(GameObject go, string message, object arg)
		{
			foreach(Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if(mb != null && !mb.destroyed)
					Call(mb, message, arg);
			}
		}

		// The message to every active scene object.
		internal static void Broadcast(string message, object arg)
		{
			foreach(GameObject go in objects.ToArray())
				if(InScene(go) && go.activeInHierarchy)
					Send(go, message, arg);
		}

		static void Call(MonoBehaviour mb, string message, object arg)
		{
			MethodInfo m = Method(mb.GetType(), message);
			if(m == null)
				return;
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch(TargetInvocationException e)
			{
				Report(e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if(routine != null)
				mb.StartCoroutine(routine);
		}

		static MethodInfo Method(Type type, string message)
		{
			string key = type.FullName + ":" + message;
			MethodInfo m;
			if(!methods.TryGetValue(key, out m))
			{
				for(Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach(MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						if(candidate.Name == message && candidate.GetParameters().Length <= 1)
						{
							m = candidate;
							break;
						}
				methods[key] = m;
			}
			return m;
		}

		// A script error is logged and the game goes on, as in Unity.
		internal static void Report(Exception e)
		{
			Console.Error.WriteLine(e.ToString());
		}

		// One frame's script part: Start (first time, enabled), then Update, then the coroutines.
		internal static void StartAndUpdate()
		{
			MonoBehaviour[] all = behaviours.ToArray();
			foreach(MonoBehaviour mb in all)
				if(!mb.started && mb.awoken && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			foreach(MonoBehaviour mb in all)
				if(mb.started && Runs(mb))
					Call(mb, "Update", null);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if(!owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			Step(c);
			if(!c.done)
				coroutines.Add(c);
			return c;
		}

		// Runs the routine to its next yield and notes when it goes on: null and WWW (done at once) the next frame,
		// WaitForSeconds after that many seconds of scaled time.
		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch(Exception e)
			{
				Report(e);
				more = false;
			}
			if(!more)
			{
				c.done = true;
				return;
			}
			c.readyFrame = frame + 1;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.readyTime = wait != null ? Time.now + wait.seconds : 0;
		}

		internal static void RunCoroutines()
		{
			foreach(Coroutine c in coroutines.ToArray())
			{
				if(c.done)
					continue;
				if(c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if(frame >= c.readyFrame && Time.now >= c.readyTime - 1e-9)
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Destroy(Object obj, float t)
		{
			if(obj != null)
				destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		// End of frame: the destroys that are due.
		internal static void DestroyDue()
		{
			List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(e => Time.now >= e.Value - 1e-9);
			if(due.Count == 0)
				return;	// nothing is marked destroyed, so there is nothing to compact
			destroyQueue.RemoveAll(e => Time.now >= e.Value - 1e-9);
			foreach(KeyValuePair<Object, double> e in due)
				DestroyNow(e.Key);
			Compact();
		}

		static void DestroyNow(Object obj)
		{
			if(obj == null || obj is Transform)
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if(go != null)
			{
				go.transform.SetParentLocal(null);
				DestroyHierarchy(go);
			}
			else if(comp != null)
			{
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyHierarchy(GameObject go)
		{
			foreach(Transform child in go.transform.children)
				DestroyHierarchy(child.gameObject);
			foreach(Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(mb => mb.destroyed);
			foreach(Coroutine c in coroutines)
				if(c.owner.destroyed)
					c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		// Scene load: every scene object goes, then build() makes the new ones and their Awake runs in creation order.
		internal static void LoadScene(Action build)
		{
			foreach(GameObject go in objects)
				if(InScene(go))
					DestroyHierarchy(go);
			destroyQueue.RemoveAll(e => e.Key == null);
			Compact();
			building = true;
			build();
			building = false;
			foreach(MonoBehaviour mb in behaviours.ToArray())
				Awaken(mb);
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if(source == null)
				source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneObject(source, null, map, sources);
			root.name = source.name + "(Clone)";
			cloneMap = map;
			try
			{
				foreach(Component c in sources)
					((Component)map[c]).CopyFrom(c);
			}
			finally
			{
				cloneMap = null;
			}
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			Activated(root);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, GameObject parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelf = source.activeSelf;
			if(parent != null)
				clone.transform.SetParentLocal(parent.transform);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach(Component c in source.components)
				if(!(c is Transform) && !c.destroyed)
				{
					map[c] = AddComponent(clone, c.GetType(), false);
					sources.Add(c);
				}
			foreach(Transform child in source.transform.children)
				CloneObject(child.gameObject, clone, map, sources);
			return clone;
		}
	}
}
