using UnityEngine;

/// <summary>
/// Loading spinner: shown while loading, where AutoRotateGameObject beside it turns it.
/// </summary>
public class AutoRotate : MonoBehaviour {
    public void activeLoading(bool b) {
        gameObject.SetActive(b);
    }
}
