using UnityEngine;
using DG.Tweening;

/// <summary>
/// DOTween access to NGUI's UIPlayTween.
/// </summary>
public static class UIPlayTweenExtension {
	/// <summary>
	/// Plays the UIPlayTween when the sequence starts; the sequence ends when its tweens end.
	/// </summary>
	public static Sequence DOPlayTween(this UIPlayTween _tp, bool _b_forward) {
		Sequence s = DOTween.Sequence();

		s.AppendCallback(() => {
			_tp.Play(_b_forward);
		});
		s.AppendInterval(Elixis.DOTweenUtil.GetTweensDuration(Utils.GetPlayTweenTweens(_tp)));

		return s;
	}
}
