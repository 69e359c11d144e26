using UnityEngine;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief DontDestroy
 */
public class DontDestroy : MonoBehaviour {
    void Awake()
    {
        // Keeps this object when scenes load; a copy placed in each scene adds one more each time
        // that scene loads.
        DontDestroyOnLoad(gameObject);
    }
}
