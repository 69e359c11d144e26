/*
 * Re-lays out a UIGrid whenever a CrossPromotionBtn hides itself, so the remaining buttons close
 * the gap. It subscribes in Awake and unsubscribes in OnDestroy, so the static event keeps no
 * reference to a destroyed grid.
 */
using UnityEngine;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief PromotionGridを移動させる
 */
public class CrossPromotionGridUpdate : MonoBehaviour {
    public UIGrid uiGrid;

    private void Awake()
    {
        addListener();
    }

    private void addListener()
    {
        CrossPromotionBtn.OnDisableBtn += onDisableBtn;
    }

    private void removeListener()
    {
        CrossPromotionBtn.OnDisableBtn -= onDisableBtn;
    }

    private void OnDestroy()
    {
        removeListener();
    }

    private void onDisableBtn()
    {
        uiGrid.Reposition();
    }
}
