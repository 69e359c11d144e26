// Helpers for the Player's scene builders: plain objects, components whose unset widget fields get plain children,
// and the NGUI event delegates a scene would hold.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Kit {
	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Each unset public field holding a component or an object gets a plain child named after the field.
	/// </summary>
	public static T Fill<T>(T comp) where T : Component {
		foreach (FieldInfo f in comp.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue(comp) as UnityEngine.Object != null || f.FieldType.IsAbstract) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(comp, Obj(f.Name, comp.gameObject));
			else if (f.FieldType == typeof(Transform)) f.SetValue(comp, Obj(f.Name, comp.gameObject).transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(comp, Obj(f.Name, comp.gameObject).AddComponent(f.FieldType));
		}
		return comp;
	}

	public static UIButton OnClick(GameObject go, Action a) {
		UIButton b = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		EventDelegate.Add(b.onClick, new EventDelegate(() => a()));
		return b;
	}

	public static void Wire(List<EventDelegate> list, MonoBehaviour target, string method) {
		EventDelegate.Add(list, new EventDelegate(target, method));
	}
}
