/*
 * Holds inspector settings for a per-game cost and selected character, and publishes itself as
 * Instance from Awake until OnDestroy.
 */
using UnityEngine;

public class BallInfoController : MonoBehaviour {
	public int i_costPerGame = 100;
	public string s_selectedChar = "1";

	public void addListeners() {
		
	}
	public void removeListeners() {
		
	}

	void Awake() { 
		Instance = this;
	}

	void Start () {
		addListeners();
	}

	void OnDestroy() {
		removeListeners();
		Instance = null;
	}

	void Update () {
	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}

	static public BallInfoController Instance { get; private set; }

}
