// Stand-in for the Unity engine's API: the base Object (names, null-on-destroy, Instantiate, Destroy, Find, DontDestroyOnLoad).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		[NonSerialized] internal int m_id = ++sNextId;
		[NonSerialized] internal string m_name = "";
		[NonSerialized] internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() { return m_id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o == null ? !IsAlive(this) : o is Object && this == (Object)o; }
		public override int GetHashCode() { return m_id; }

		static bool IsAlive(Object o) { return (object)o != null && !o.m_destroyed; }

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null) return !IsAlive(b);
			if ((object)b == null) return !IsAlive(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object ShallowClone() { Object c = (Object)MemberwiseClone(); c.m_id = ++sNextId; c.m_destroyed = false; return c; }

		public static Object Instantiate(Object original) { return Serialization.Instantiate(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) { if ((object)obj != null) Engine.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		/// <summary>Components (or GameObjects) of the type on objects active in the hierarchy.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }

		/// <summary>Keeps the object's root GameObject (and so the whole tree) across LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			go.transform.root.gameObject.m_kept = true;
		}
	}
}
