/*
 * A plain serializable record of one item's ID, set colour, sell price and text.
 */
using UnityEngine;


[System.Serializable]
public class CachaProfile {
    public string ID;
    public string setColor;
    public int   sellPrice;
    public string name;
    public string desc;
}
