// Helpers for the Player's scene builders: plain objects, components whose unset widget fields get plain children,
// and the NGUI event delegates a scene would hold.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Kit {
	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent == null) return go;
		// Placed in the parent's own units, as a scene holds it (NGUI's AddChild does the same).
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName) {
		UISprite s = Add<UISprite>(name, parent);
		s.spriteName = spriteName;
		return s;
	}

	/// <summary>
	/// Scene tweens wait, off, until played.
	/// </summary>
	public static T Tween<T>(T tween, float duration) where T : UITweener {
		tween.enabled = false;
		tween.duration = duration;
		return tween;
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
