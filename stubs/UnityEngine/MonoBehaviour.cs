// Stand-in for the Unity engine's API: MonoBehaviour (messages, coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>A running coroutine.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_methodName;
		internal IEnumerator m_routine;
		internal bool m_done;
		internal int m_waitFrame;
		internal double m_waitTime;
		internal Coroutine() { }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal Action m_update, m_lateUpdate, m_onGUI;

		/// <summary>Runs the routine at once up to its first yield; it then resumes each frame as its yields ask.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallForRoutine(this, methodName, value);
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.m_methodName == methodName); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		internal override void EngineAwake() { Engine.CallMessage(this, "Awake"); }
		internal override void EngineEnable()
		{
			if (!m_started && !m_startQueued) Engine.QueueStart(this);
			Engine.CallMessage(this, "OnEnable");
		}
		internal override void EngineDisable() { Engine.CallMessage(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.CallMessage(this, "OnDestroy"); }
	}
}
