/*
 * Opens and closes the tutorial panel. DOOpen activates it and plays the open tween in one
 * callback. DOClose plays that tween in reverse and deactivates the panel only once the tween has
 * finished.
 */
using UnityEngine;
using DG.Tweening;

public class BallTutorialView : MonoBehaviour {
	public GameObject parent;
	public UIPlayTween twn_open;

	public Sequence DOOpen() {
		Sequence s = DOTween.Sequence();

		s.AppendCallback(() => {
			parent.SetActive(true);
			twn_open.Play(true);
		});

		return s;
	}

	public Sequence DOClose() {
		Sequence s = DOTween.Sequence();

		s.Append(twn_open.DOPlayTween(false));
		s.AppendCallback(() => {
			parent.SetActive(false);
		});

		return s;
	}


	public void addListeners() {
		
	}
	public void removeListeners() {
		
	}

	void Awake() { 
	}

	void Start () {
		addListeners();
	}

	void OnDestroy() {
		removeListeners();
	}

	void Update () {
	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}
}
