/*
 * Serializable record pairing a collectible ID with an owned count.
 */
using System;
using UnityEngine;

[Serializable]
public class CachaponSaveData
{
    public string ID;
    public int playerOwned;
}
