/*
 * Logs the scene name, then loads that scene by name through Application.LoadLevel.
 */
using UnityEngine;

public static class SceneLoader {
	public static void LoadScene(string sceneName) {
		Debug.Log("- SL - Load scene: " + sceneName);
		Application.LoadLevel(sceneName);
	}
}
