/*
 * Sets a uniform scale on this object once, in Awake, from how each design aspect ratio compares
 * with the screen's. The listener hooks called from Start and OnDestroy are empty.
 */
using UnityEngine;

public class RescaleWithResolution : MonoBehaviour {
	public float orgWidth = 640;
	public float orgHeight = 960;
	public float rescaledWidth = 640;
	public float rescaledHeight = 960;
	
	public void addListeners() {}
	
	public void removeListeners () {}
		
	void Awake() {
		float orgRatio = orgHeight / orgWidth;
		float curRatio = Mathf.Clamp(orgRatio / ((float)Screen.height / Screen.width), 0, 1);
		
		float rescaledRatio =  Mathf.Clamp(rescaledHeight / rescaledWidth / ((float)Screen.height / Screen.width), 0, 1);
		// For example, a 640x960 design, a 640x1136 target and a 1080x1920 screen give 0.998 /
		// 0.844, so the scale is about 1.18.
		gameObject.transform.localScale = new Vector3(rescaledRatio / curRatio, rescaledRatio / curRatio, rescaledRatio / curRatio);
	}
	
	// Use this for initialization
	void Start () {
		addListeners();
	}
	
	void OnDestroy () {
		removeListeners();
	}
	
	// Update is called once per frame
	void Update () {}
	
	[ContextMenu("Debug")]
	private void d_debug() {}
}
