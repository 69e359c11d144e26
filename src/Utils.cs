using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Transform and NGUI tween helpers.
/// </summary>
public static class Utils {
	/// <summary>
	/// _child goes under _parent and takes its position, rotation and scale.
	/// </summary>
	public static void SetParentAndResetLocalTransform(Transform _parent, Transform _child) {
		_child.parent = _parent;
		_child.localPosition = Vector3.zero;
		_child.localRotation = Quaternion.identity;
		_child.localScale = Vector3.one;
	}

	/// <summary>
	/// Stops the tween and puts its target back in the tween's starting state.
	/// </summary>
	public static void ResetTween(UITweener _twn) {
		_twn.Play(true);
		_twn.ResetToBeginning();
		_twn.enabled = false;
	}

	/// <summary>
	/// Resets every tween the UIPlayTween would play (same target, children and group).
	/// </summary>
	public static void ResetPlayTween(UIPlayTween _tp) {
		List<UITweener> twns = _GetPlayTweenTweens(_tp);
		for(int i = 0; i < twns.Count; i++) {
			ResetTween(twns[i]);
		}
	}

	/// <summary>
	/// Plays the UIPlayTween when the sequence starts; the sequence ends when its tweens end.
	/// </summary>
	public static Sequence DOPlayTween(this UIPlayTween _tp, bool _b_forward) {
		Sequence s = DOTween.Sequence();

		s.AppendCallback(() => {
			_tp.Play(_b_forward);
		});
		s.AppendInterval(Elixis.DOTweenUtil.GetTweensDuration(_GetPlayTweenTweens(_tp)));

		return s;
	}

	private static List<UITweener> _GetPlayTweenTweens(UIPlayTween _tp) {
		GameObject go = (_tp.tweenTarget == null) ? _tp.gameObject : _tp.tweenTarget;
		UITweener[] twns = _tp.includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();

		List<UITweener> list = new List<UITweener>();
		for(int i = 0; i < twns.Length; i++) {
			if(twns[i].tweenGroup == _tp.tweenGroup) {
				list.Add(twns[i]);
			}
		}
		return list;
	}
}
