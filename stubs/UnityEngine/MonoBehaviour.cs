// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (coroutines, Instantiate copy of serialized fields) and the
// yield instructions Coroutine, WaitForSeconds, WWW, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public MonoBehaviour() { }

		// Works on a disabled behaviour; not on an inactive object (as in Unity).
		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }

		// Unity's serialization: enabled and every serialized field (public, not static, readonly or [NonSerialized],
		// of a serializable type), arrays, lists and [Serializable] classes copied by value.
		internal override void CopyFrom(Component src)
		{
			enabled = ((Behaviour)src).enabled;
			CopyFields(this, src, typeof(MonoBehaviour));
		}

		static void CopyFields(object dst, object src, Type stop)
		{
			for(Type t = dst.GetType(); t != stop && t != null; t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if(!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType, true))
						f.SetValue(dst, CopyValue(f.GetValue(src)));
		}

		static bool Serializable(Type t, bool allowList)
		{
			if(t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if(t.IsArray)
				return allowList && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowList && Serializable(t.GetGenericArguments()[0], false);
			if(t.IsValueType && t.Namespace == "UnityEngine")
				return true;
			return t.Assembly == typeof(Object).Assembly && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v)
		{
			if(v == null || v is string || v.GetType().IsValueType)
				return v;
			Object o = v as Object;
			if(!ReferenceEquals(o, null))
				return CloneRef(o);
			Array a = v as Array;
			if(a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for(int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i)), i);
				return copy;
			}
			IList list = v as IList;
			if(list != null)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach(object e in list)
					copy.Add(CopyValue(e));
				return copy;
			}
			object obj = Activator.CreateInstance(v.GetType(), true);
			CopyFields(obj, v, typeof(object));
			return obj;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int readyFrame;
		internal double readyTime;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// No network in the stand-in: the download is over at once, with no text.
	public sealed class WWW
	{
		public WWW(string url) { }
		public string text { get { return ""; } }
	}

	// Resources.UnloadUnusedAssets: done at once.
	public sealed class AsyncOperation
	{
	}
}
