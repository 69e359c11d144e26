// Stand-in for the Unity engine's API: the frame loop and object lifecycle (Engine is the stand-in's own hook for the Player and tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the engine's part: object lifecycle, messages, coroutines, Invoke, physics, scene loads.
	/// </summary>
	public static class Engine
	{
		/// <summary>Builds the named scene when Application.LoadLevel takes effect (end of frame).</summary>
		public static Action<string> SceneBuilder;

		/// <summary>
		/// Every frame advances time by exactly 1/60 s, unlike Unity, where Time.deltaTime follows
		/// the real length of each frame.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static bool objectsDirty;
		static readonly List<MonoBehaviour> updates = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> lateUpdates = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> guis = new List<MonoBehaviour>();
		static bool behavioursDirty;
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<Component> pendingLoad = new List<Component>();
		static int loadDepth;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Component> tickers = new List<Component>();
		internal static string pendingLevel;
		internal static double timeD;
		internal static int frameCount;

		class InvokeEntry
		{
			public MonoBehaviour owner; public string name; public double at; public int frame; public bool done;
		}

		static Engine() { ResetSettings(); }

		/// <summary>Every live GameObject (a copy).</summary>
		public static IReadOnlyList<GameObject> Objects { get { return LiveObjects().ToArray(); } }

		internal static List<GameObject> LiveObjects()
		{
			if (objectsDirty) { objects.RemoveAll(o => o.m_destroyed); objectsDirty = false; }
			return objects;
		}

		// ---- Loading -------------------------------------------------------------------------

		/// <summary>Until EndLoad, new components get no Awake/OnEnable.</summary>
		public static void BeginLoad() { loadDepth++; }

		/// <summary>Gives each component created since BeginLoad Awake then OnEnable, in creation order.</summary>
		public static void EndLoad()
		{
			if (loadDepth == 0 || --loadDepth > 0) return;
			Component[] list = pendingLoad.ToArray();
			pendingLoad.Clear();
			foreach (Component c in list) c.m_pendingLoad = false;
			foreach (Component c in list)
				if (!c.m_destroyed && c.m_go.activeInHierarchy) Activate(c);
		}

		// ---- Reset ---------------------------------------------------------------------------

		/// <summary>Destroys everything (OnDestroy runs), clears all queues, time to 0, settings to defaults.</summary>
		public static void Reset()
		{
			loadDepth = 0;
			foreach (Component c in pendingLoad) c.m_pendingLoad = false;
			pendingLoad.Clear();
			foreach (GameObject go in LiveObjects().ToArray())
				if (!go.m_destroyed && go.m_transform.m_parent == null) DestroyNow(go);
			foreach (GameObject go in objects.ToArray()) if (!go.m_destroyed) DestroyNow(go);
			objects.Clear(); updates.Clear(); lateUpdates.Clear(); guis.Clear(); startQueue.Clear();
			coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); tickers.Clear();
			objectsDirty = behavioursDirty = false;
			pendingLevel = null;
			timeD = 0;
			frameCount = 0;
			Input.Clear();
			GUI.Clear();
			Resources.ClearCache();
			Physics2D.Clear();
			Camera.Clear();
			destroying.Clear();
			ResetSettings();
		}

		static void ResetSettings()
		{
			Application.ResetToDefault();
			Screen.ResetToDefault();
			Random.ResetToDefault();
		}

		// ---- The frame -----------------------------------------------------------------------

		/// <summary>One frame of 1/60 s: Start, Update, coroutines/Invoke, animation and physics, LateUpdate, OnGUI, then Destroy and a pending LoadLevel.</summary>
		public static void Frame()
		{
			frameCount++;
			float dt = FrameTime;
			timeD += dt;
			Input.BeginFrame();
			try
			{
				RunStarts();
				RunList(updates, mb => mb.m_update);
				RunInvokes();
				RunCoroutines();
				foreach (Component t in tickers.ToArray()) if (!t.m_destroyed) Guard(() => t.EngineTick(dt));
				// Physics steps once per frame with the frame's own 1/60 s, after Update, Invoke
				// and coroutines. Unity instead runs physics on its fixed timestep before Update,
				// as many times as elapsed time calls for, and sends FixedUpdate, which this loop
				// never calls.
				Guard(() => Physics2D.Step(dt));
				RunStarts();
				RunList(lateUpdates, mb => mb.m_lateUpdate);
				GUI.BeginPass();
				RunList(guis, mb => mb.m_onGUI);
				GUI.EndPass();
				RunDestroys();
				if (pendingLevel != null) LoadPendingLevel();
				Compact();
			}
			finally { Input.EndFrame(); }
		}

		static void RunStarts()
		{
			for (int i = 0; i < startQueue.Count; i++)
			{
				MonoBehaviour mb = startQueue[i];
				mb.m_startQueued = false;
				if (mb.m_destroyed || mb.m_started || !mb.m_enableCalled) continue;
				mb.m_started = true;
				object r = CallMessage(mb, "Start");
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
			}
			startQueue.Clear();
		}

		static void RunList(List<MonoBehaviour> list, Func<MonoBehaviour, Action> pick)
		{
			int n = list.Count;
			for (int i = 0; i < n && i < list.Count; i++)
			{
				MonoBehaviour mb = list[i];
				if (mb.m_destroyed || !mb.m_started || !mb.m_enableCalled) continue;
				Guard(pick(mb));
			}
		}

		static void RunDestroys()
		{
			for (int i = 0; i < destroyQueue.Count; i++) DestroyNow(destroyQueue[i]);
			destroyQueue.Clear();
		}

		static void LoadPendingLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in LiveObjects().ToArray())
				if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_kept) DestroyNow(go);
			Application.loadedLevelName = level;
			BeginLoad();
			// The scene is whatever the SceneBuilder callback creates, not a scene asset as in
			// Unity. With no builder set, a LoadLevel only destroys the unkept root objects.
			try { if (SceneBuilder != null) SceneBuilder(level); }
			catch (Exception e) { Debug.LogException(e); }
			finally { EndLoad(); }
		}

		static void Compact()
		{
			if (behavioursDirty)
			{
				updates.RemoveAll(m => m.m_destroyed);
				lateUpdates.RemoveAll(m => m.m_destroyed);
				guis.RemoveAll(m => m.m_destroyed);
				tickers.RemoveAll(m => m.m_destroyed);
				behavioursDirty = false;
			}
			coroutines.RemoveAll(c => c.m_done);
			invokes.RemoveAll(e => e.done);
			LiveObjects();
		}

		// ---- Registration and lifecycle ------------------------------------------------------

		internal static void RegisterObject(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			Register(c);
			if (loadDepth > 0) { c.m_pendingLoad = true; pendingLoad.Add(c); }
			else if (c.m_go.activeInHierarchy) Activate(c);
		}

		/// <summary>Puts a new component in the frame lists (no messages yet).</summary>
		internal static void Register(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			Type t = mb.GetType();
			MethodInfo m;
			if ((m = FindMessage(t, "Update")) != null) { mb.m_update = MakeAction(mb, m); updates.Add(mb); }
			if ((m = FindMessage(t, "LateUpdate")) != null) { mb.m_lateUpdate = MakeAction(mb, m); lateUpdates.Add(mb); }
			if ((m = FindMessage(t, "OnGUI")) != null) { mb.m_onGUI = MakeAction(mb, m); guis.Add(mb); }
		}

		static Action MakeAction(MonoBehaviour mb, MethodInfo m)
		{
			if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
			return () => m.Invoke(mb, null);
		}

		internal static void Activate(Component c)
		{
			if (c.m_destroyed || c.m_pendingLoad) return;
			if (!c.m_awoken)
			{
				c.m_awoken = true;
				c.EngineAwake();
				if (c.m_destroyed || !c.m_go.activeInHierarchy) return;
			}
			if (c.EnabledFlag && !c.m_enableCalled)
			{
				c.m_enableCalled = true;
				c.EngineEnable();
			}
		}

		internal static void Deactivate(Component c)
		{
			if (!c.m_enableCalled) return;
			c.m_enableCalled = false;
			c.EngineDisable();
		}

		internal static void QueueStart(MonoBehaviour mb) { mb.m_startQueued = true; startQueue.Add(mb); }

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.m_awoken || b.m_pendingLoad || b.m_destroyed || !b.m_go.activeInHierarchy) return;
			if (b.m_enabled) Activate(b); else Deactivate(b);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (active != go.activeInHierarchy) return;
				if (active) Activate(c);
				else
				{
					Deactivate(c);
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
				}
			}
			foreach (Transform ch in go.m_transform.m_children.ToArray())
				if (ch.m_go.m_activeSelf && ch.m_parent == go.m_transform) ActivationChanged(ch.m_go, active);
		}

		internal static IEnumerable<Type> RequiredComponents(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				yield return r.m_Type0;
		}

		// ---- Destroy -------------------------------------------------------------------------

		internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.m_destroyed) return;
			if (o is GameObject) DestroyTree((GameObject)o);
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component) DestroyComponent((Component)o);
			else o.m_destroyed = true;
		}

		static readonly HashSet<Object> destroying = new HashSet<Object>();

		static void DestroyTree(GameObject go)
		{
			if (!destroying.Add(go)) return;
			try
			{
				if (go.activeInHierarchy) DisableTree(go);
				DestroyMessages(go);
				Transform p = go.m_transform.m_parent;
				if (p != null) { p.m_children.Remove(go.m_transform); go.m_transform.m_parent = null; }
				MarkDestroyed(go);
			}
			finally { destroying.Remove(go); }
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray()) Deactivate(c);
			foreach (Transform ch in go.m_transform.m_children.ToArray()) if (ch.m_go.m_activeSelf) DisableTree(ch.m_go);
		}

		static void DestroyMessages(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c.m_awoken && !c.m_destroyed && destroying.Add(c))
				{
					try { c.EngineDestroy(); } finally { destroying.Remove(c); }
				}
			foreach (Transform ch in go.m_transform.m_children.ToArray()) DestroyMessages(ch.m_go);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform ch in go.m_transform.m_children.ToArray()) MarkDestroyed(ch.m_go);
			foreach (Component c in go.m_components) Forget(c);
			go.m_destroyed = true;
			objectsDirty = true;
		}

		static void DestroyComponent(Component c)
		{
			if (!destroying.Add(c)) return;
			try
			{
				Deactivate(c);
				if (c.m_awoken) c.EngineDestroy();
				if (c.m_go != null) c.m_go.m_components.Remove(c);
				Forget(c);
			}
			finally { destroying.Remove(c); }
		}

		static void Forget(Component c)
		{
			c.m_destroyed = true;
			behavioursDirty = true;
			if (c.m_pendingLoad) { c.m_pendingLoad = false; pendingLoad.Remove(c); }
			if (!(c is MonoBehaviour mb)) return;
			StopCoroutines(mb, x => true);
			CancelInvoke(mb, null);
		}

		// ---- Messages ------------------------------------------------------------------------

		static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo[]> sendCache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The parameterless method of that name, any visibility, on the type or a base below MonoBehaviour.</summary>
		internal static MethodInfo FindMessage(Type t, string name)
		{
			MethodInfo m;
			if (messageCache.TryGetValue((t, name), out m)) return m;
			foreach (MethodInfo c in Candidates(t, name)) if (c.GetParameters().Length == 0) { m = c; break; }
			messageCache[(t, name)] = m;
			return m;
		}

		/// <summary>Methods of that name with at most one parameter, most derived first.</summary>
		internal static MethodInfo[] Candidates(Type t, string name)
		{
			MethodInfo[] found;
			if (sendCache.TryGetValue((t, name), out found)) return found;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(Declared))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) l.Add(m);
			found = l.ToArray();
			sendCache[(t, name)] = found;
			return found;
		}

		/// <summary>Calls a lifecycle message if the behaviour has it; exceptions are logged as the engine does.</summary>
		internal static object CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			return m == null ? null : Invoke(mb, m, null);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			catch (ArgumentException e) { Debug.LogException(e); return null; }
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static MethodInfo Pick(Type t, string name, object value, out object[] args)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in Candidates(t, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; }
				else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value)))
					one = m;
			}
			if (one != null && (value != null || zero == null)) { args = new object[] { value }; return one; }
			args = null;
			return zero;
		}

		/// <summary>SendMessage to one object: every MonoBehaviour with the method (enabled or not).</summary>
		internal static void Send(GameObject go, string name, object value)
		{
			if (go == null || go.m_destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				object[] args;
				MethodInfo m = Pick(mb.GetType(), name, value, out args);
				if (m == null) continue;
				object r = Invoke(mb, m, args);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
			}
		}

		// ---- Coroutines ----------------------------------------------------------------------

		internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
		{
			object[] args;
			MethodInfo m = Pick(mb.GetType(), name, value, out args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			if (mb.m_go == null || !mb.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			return Invoke(mb, m, args) as IEnumerator;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null || mb.m_destroyed) return null;
			if (mb.m_go == null || !mb.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = mb, m_methodName = name, m_routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs the routine to its next yield: null waits a frame, WaitForSeconds its time.</summary>
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); co.m_done = true; return; }
			if (co.m_done) return;
			if (!more) { co.m_done = true; return; }
			// Only WaitForSeconds gets a timed wait. Any other yielded value, such as a Coroutine
			// or another yield instruction, resumes on the next frame. Unity makes a routine that
			// yields a Coroutine wait until that coroutine finishes.
			WaitForSeconds w = co.m_routine.Current as WaitForSeconds;
			co.m_waitFrame = frameCount;
			co.m_waitTime = w != null ? timeD + w.m_Seconds : 0;
		}

		static void RunCoroutines()
		{
			for (int i = 0; i < coroutines.Count; i++)
			{
				Coroutine co = coroutines[i];
				if (co.m_done || frameCount <= co.m_waitFrame || timeD + 1e-6 < co.m_waitTime) continue;
				Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines)
				if (co.m_owner == mb && !co.m_done && which(co)) co.m_done = true;
		}

		// ---- Invoke --------------------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			if (mb.m_destroyed) return;
			invokes.Add(new InvokeEntry { owner = mb, name = name, at = timeD + Math.Max(0f, time), frame = frameCount });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (e.owner == mb && (name == null || e.name == name)) e.done = true;
		}

		static void RunInvokes()
		{
			int n = invokes.Count;
			for (int i = 0; i < n; i++)
			{
				InvokeEntry e = invokes[i];
				if (e.done || e.frame >= frameCount || timeD + 1e-6 < e.at) continue;
				e.done = true;
				if (e.owner.m_destroyed) continue;
				MethodInfo m = FindMessage(e.owner.GetType(), e.name);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called."); continue; }
				Invoke(e.owner, m, null);
			}
		}
	}
}
