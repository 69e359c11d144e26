// Stand-in for the Unity engine's API: Component and Behaviour (enabled toggling with OnEnable/OnDisable).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_go;
		// Lifecycle bookkeeping, driven by Engine.
		[NonSerialized] internal bool m_awoken, m_enableCalled, m_started, m_startQueued, m_pendingLoad;

		public Component() { m_go = GameObject.s_adding; }

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go != null ? m_go.m_transform : null; } }
		public override string name { get { return m_go != null ? m_go.name : m_name; } set { if (m_go != null) m_go.name = value; else m_name = value; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }

		public Collider collider { get { return m_go.collider; } }

		// Engine hooks for the built-in components; MonoBehaviour turns them into messages.
		internal virtual bool EnabledFlag { get { return true; } }
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
		internal virtual void EngineTick(float dt) { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_enabled = true;

		/// <summary>Turning it on or off runs OnEnable/OnDisable when the object is active.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; Engine.EnabledChanged(this); }
		}
		internal override bool EnabledFlag { get { return m_enabled; } }
	}
}
