using UnityEngine;

public class MatchWIdgetDepth : MonoBehaviour {
	public UIWidget targetWidget;
	public UIWidget selfWidget;
	public int offset;
	
	public void addListeners() {}
	
	public void removeListeners () {}
	
	void Awake () {}
		
	// Use this for initialization
	void Start () {
		addListeners();
	}
	
	void OnDestroy () {
		removeListeners();
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame so the widget follows later depth changes on the target; a
		// positive offset keeps it drawn above.
		selfWidget.depth = targetWidget.depth + offset;
	}
}
