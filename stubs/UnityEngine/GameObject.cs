// Stand-in for the Unity engine's API: GameObject (components, activation, tags, layers, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only DontRequireReceiver is defined, and SendMessage ignores its options argument, so a
	/// message with no receiver never logs. Unity also has RequireReceiver, which reports an error
	/// when no method takes the message.
	/// </summary>
	public enum SendMessageOptions { DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		[ThreadStatic] internal static GameObject s_adding;
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_kept;
		int m_layer;
		string m_tag = "Untagged";

		public GameObject(string name)
		{
			m_name = name;
			m_transform = new Transform();
			m_transform.m_go = this;
			m_components.Add(m_transform);
			Engine.RegisterObject(this);
		}

		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// Any int is stored, whereas Unity rejects layers outside 0 to 31.
		/// </summary>
		public int layer { get { return m_layer; } set { m_layer = value; } }
		/// <summary>
		/// Any string is accepted and null becomes "Untagged". Unity reports an error for a tag not
		/// defined in the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_go.m_activeSelf) return false;
				return true;
			}
		}

		/// <summary>Activating runs Awake (first time) and OnEnable down the tree; deactivating runs OnDisable and stops coroutines.</summary>
		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed) return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.ActivationChanged(this, after);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (m_destroyed) return null;
			if (type == typeof(Transform)) return null;
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			foreach (Type req in Engine.RequiredComponents(type))
				if (GetComponent(req) == null) AddComponent(req);
			Component c = CreateComponent(type);
			Engine.ComponentAdded(c);
			return c;
		}

		/// <summary>Attaches a new component without running any of its messages.</summary>
		internal Component CreateComponent(Type type)
		{
			GameObject prev = s_adding;
			s_adding = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { s_adding = prev; }
			c.m_go = this;
			m_components.Add(c);
			Serialization.InitFields(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(typeof(T), false, true, l); return l.ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(typeof(T), true, includeInactive, l); return l.ToArray(); }
		void Collect<T>(Type type, bool children, bool includeInactive, List<T> into)
		{
			if (children && !includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
			if (children)
				foreach (Transform ch in m_transform.m_children) ch.m_go.Collect(type, true, includeInactive, into);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>Calls the method on every MonoBehaviour of this object (any visibility); not sent to inactive objects.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value); }

		/// <summary>An active object by name, or by path "a/b".</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string first = name.TrimStart('/');
			int slash = first.IndexOf('/');
			string head = slash < 0 ? first : first.Substring(0, slash);
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0) { if (go.m_name == name) return go; continue; }
				if (go.m_name != head || (name.StartsWith("/") && go.m_transform.m_parent != null)) continue;
				Transform t = go.m_transform.Find(first.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
