/*
 * Keeps the GameObject holding this component alive across scene loads. It calls the empty
 * listener hooks when it starts and when it is destroyed.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	/****
	 * Event Functions
	 */
	#region Event Functions
	public void addListeners() {
	}
	public void removeListeners() {
	}
	#endregion

	/****
	 * Built-In Overrides
	 */
	#region Loop Overrides
	void Awake() {
		DontDestroyOnLoad(this);
	}
	void Start() {
		addListeners();
	}
	void OnDestroy() {
		removeListeners();
	}
	void Update() {
	}

	[ContextMenu("Debug")]
	private void d_debug() {
	}
	#endregion
}
