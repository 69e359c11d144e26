using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives the scene name of a project's scene: one table of scene keys per bundle ID.
/// </summary>
public class SwitchProjectController : MonoBehaviour {
	private static readonly Dictionary<string, Dictionary<string, string>> _ProjectScenes = new Dictionary<string, Dictionary<string, string>> {
		{ "com.elixis.capsuletoy", new Dictionary<string, string> {
			{ "init", "CapsuleToy_Main" },
			{ "main", "CapsuleToy_Main" },
			{ "genCoin", "CapsuleToy_CoinMachine" },
			{ "ballGame", "CapsuleToy_BallGame" } } }
	};

	private static SwitchProjectController _Instance;

	public static SwitchProjectController GetInstance() {
		return _Instance;
	}

	void Awake() {
		if(FindObjectsOfType(typeof(SwitchProjectController)).Length > 1) {
			Debug.LogWarning("More than 1 SwitchProjectController. Delete. Return.");
			DestroyImmediate(gameObject);
			return;
		}

		_Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Null, with an error logged, when the bundle ID or the scene key is unknown.
	/// </summary>
	public string getProjectTitle(string bundleID, string scene) {
		Dictionary<string, string> scenes;
		string title;
		if(bundleID != null && _ProjectScenes.TryGetValue(bundleID, out scenes) && scenes.TryGetValue(scene, out title))
			return title;

		Debug.LogError("! SPC ! No scene " + scene + " for project " + bundleID);
		return null;
	}
}
