using UnityEngine;

/// <summary>
/// Main view of the machine scene. Its back button is usable only while the machine waits for a
/// coin.
/// </summary>
public class GameViewController : MonoBehaviour
{
    private static GameViewController _Instance;

    public UISprite uis_back;
    public Collider collider_back;

    void Awake()
    {
        if (FindObjectsOfType(typeof(GameViewController)).Length > 1)
        {
            Debug.LogWarning("Duplicated GameViewController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;
    }

    public static GameViewController GetInstance()
    {
        return _Instance;
    }

    public void updateBackBtn()
    {
        bool b = CachaponController.GetInstance().getCurrentState() == CachaponState.WaitInsertCoin;
        collider_back.enabled = b;
        uis_back.color = b ? GameController.GetInstance().c_enable : GameController.GetInstance().c_disable;
    }
}
