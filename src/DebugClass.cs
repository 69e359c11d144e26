using UnityEngine;
using System;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief パネルドライブのやつとresource.txtと連動してデータを格納
 */
[Serializable]
public class DebugClass {

    /// <summary>
    /// Matched exactly against the ids passed to isDebugSet.
    /// </summary>
    public string id;
    public bool isOn;

}
