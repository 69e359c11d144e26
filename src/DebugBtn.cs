/*
 * When clicked, passes its debugBtnType to the assigned CachaponController's tuneDecreasingSpeed.
 */
using UnityEngine;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief パネルボタンのやつ
 */
public class DebugBtn : MonoBehaviour {

    public DebugBtnType debugBtnType;
    public CachaponController cc;

    void OnClick()
    {
        clicked();
    }


    void clicked()
    {
        cc.tuneDecreasingSpeed(debugBtnType);
    }
}
