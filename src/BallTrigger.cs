/*
 * Reports its inspector slot number through OnTrigger when a collider on the "ball" layer enters
 * it; other layers are ignored, and nothing happens without a handler.
 */
using UnityEngine;
using System;

public class BallTrigger : MonoBehaviour {
	public int i_slot;

	public Action<int> OnTrigger;

	public void addListeners() {
		
	}
	public void removeListeners() {
		
	}

	void OnTriggerEnter2D(Collider2D _col) {
		if(_col.gameObject.layer == LayerMask.NameToLayer("ball")) {
			if(OnTrigger != null) {
				OnTrigger(i_slot);
			}
		}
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
