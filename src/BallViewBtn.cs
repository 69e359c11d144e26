/*
 * Only empty listener and lifecycle hooks; it has no behavior of its own.
 */
using UnityEngine;

public class BallViewBtn : MonoBehaviour {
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
