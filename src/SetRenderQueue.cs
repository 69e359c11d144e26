/*
 * Writes the configured render queue to this object's renderer every frame, including in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderQueue : MonoBehaviour {
	public int renderQueue;
	// Update is called once per frame
	void Update () {
		if (Application.isPlaying) {
			GetComponent<Renderer>().material.renderQueue = renderQueue;
		} else {
			// In edit mode, this changes the shared material asset rather than creating a
			// per-object copy.
			GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
		}
	}
}
