// Stand-in for the Unity engine's API: what its serializer does for scripts (default field values, Instantiate's copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> inspectorFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> serializable = new Dictionary<Type, bool>();

		static bool IsEngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		internal static bool IsSerializable(Type t)
		{
			bool r;
			if (serializable.TryGetValue(t, out r)) return r;
			serializable[t] = false;
			// Any struct counts as serializable here, unlike Unity, which serializes a custom
			// struct only when it is marked [Serializable].
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) r = true;
			else if (t.IsArray) r = t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) r = IsSerializable(t.GetGenericArguments()[0]);
			else if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) r = false;
			else if (t.Namespace != null && t.Namespace.StartsWith("System")) r = false;
			else r = t.IsDefined(typeof(SerializableAttribute), false);
			serializable[t] = r;
			return r;
		}

		static bool Skip(FieldInfo f) { return f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializable(f.FieldType); }

		/// <summary>Fields the inspector shows: public or [SerializeField].</summary>
		static FieldInfo[] InspectorFields(Type t)
		{
			FieldInfo[] r;
			if (inspectorFields.TryGetValue(t, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			foreach (FieldInfo f in CopyFields(t))
				if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) l.Add(f);
			return inspectorFields[t] = l.ToArray();
		}

		/// <summary>Fields Instantiate copies: every instance field of a serializable type (any visibility) below the engine's base classes.</summary>
		static FieldInfo[] CopyFields(Type t)
		{
			FieldInfo[] r;
			if (copyFields.TryGetValue(t, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type b = t; b != null && !IsEngineBase(b); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Declared))
					if (!Skip(f)) l.Add(f);
			return copyFields[t] = l.ToArray();
		}

		static object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>Null inspector fields get the value a scene would hold: "", empty arrays and lists, new serializable objects.</summary>
		internal static void InitFields(object o) { InitFields(o, 0); }
		static void InitFields(object o, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in InspectorFields(o.GetType()))
			{
				Type t = f.FieldType;
				if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || f.GetValue(o) != null) continue;
				object v;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else
				{
					try { v = New(t); } catch (Exception) { continue; }
					if (!(v is IList)) InitFields(v, depth + 1);
				}
				f.SetValue(o, v);
			}
		}

		// ---- Instantiate ---------------------------------------------------------------------

		internal static Object Instantiate(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).m_go;
			if ((object)src == null)
			{
				Object c = original.ShallowClone();
				c.m_name = original.name + "(Clone)";
				return c;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src, map, pairs);
			root.m_name = src.m_name + "(Clone)";
			root.m_transform.m_localPosition = src.m_transform.position;
			root.m_transform.m_localRotation = src.m_transform.rotation;
			Dictionary<object, object> seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				// Private fields without [SerializeField] are copied as well, unlike Unity's
				// Instantiate, which carries over only the fields it serializes.
				foreach (FieldInfo f in CopyFields(p.Key.GetType()))
					f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map, seen));
				if (p.Key is Behaviour) ((Behaviour)p.Value).m_enabled = ((Behaviour)p.Key).m_enabled;
			}
			foreach (KeyValuePair<Component, Component> p in pairs) Engine.ComponentAdded(p.Value);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.m_name);
			dst.m_activeSelf = src.m_activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			Transform st = src.m_transform, dt = dst.m_transform;
			dt.m_localPosition = st.m_localPosition;
			dt.m_localRotation = st.m_localRotation;
			dt.m_localScale = st.m_localScale;
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = dst.CreateComponent(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform ch in src.m_transform.m_children)
			{
				GameObject cd = CloneTree(ch.m_go, map, pairs);
				cd.m_transform.m_parent = dt;
				dt.m_children.Add(cd.m_transform);
			}
			return dst;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if ((object)uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			object done;
			if (seen.TryGetValue(v, out done)) return done;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array c = Array.CreateInstance(t.GetElementType(), a.Length);
				seen[v] = c;
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map, seen), i);
				return c;
			}
			if (v is IList && t.IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(t);
				seen[v] = c;
				foreach (object x in (IList)v) c.Add(CopyValue(x, map, seen));
				return c;
			}
			if (!IsSerializable(t)) return v;
			object o = New(t);
			seen[v] = o;
			foreach (FieldInfo f in CopyFields(t)) f.SetValue(o, CopyValue(f.GetValue(v), map, seen));
			return o;
		}
	}
}
