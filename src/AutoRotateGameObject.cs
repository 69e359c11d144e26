/*
 * Rotates the object by -3 degrees about its Z axis every frame.
 */
using UnityEngine;

public class AutoRotateGameObject : MonoBehaviour {
    private void OnEnable() {
        
    }

    private void Update() {
        gameObject.transform.Rotate(new Vector3(0,0,-3));
    }
}
