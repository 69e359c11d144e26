/*
 * One promotion entry, serializable so CrossPromotionManager's inspector lists can hold it.
 */
using UnityEngine;
using System;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief パネルドライブのやつとCPxmlと連動してデータを格納
 */
[Serializable]
public class CrossPromotionClass {
    public CrossPromotionBtnType crossPromotionBtnType;
    public string linkpath;
    public string urlScheme;
    public string iconSpriteName;
}
