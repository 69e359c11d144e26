using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton holding what is saved per player: the owned prize counts and the player data. Both are
/// read from the save folder on Awake (left empty when no save exists) and written by save().
/// </summary>
public class GameData : MonoBehaviour
{
    public string cachaponSavePath = "cachaponData.xml";
    public string playerSavePath = "playerData.xml";

    public List<CachaponSaveData> currentCachaponData = new List<CachaponSaveData>();
    public PlayerData currentPlayerData = new PlayerData();

    private static GameData _Instance;

    void Awake()
    {
        if (FindObjectsOfType(typeof(GameData)).Length > 1)
        {
            Debug.LogWarning("Duplicated GameData");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;

        load();
    }

    public static GameData GetInstance()
    {
        return _Instance;
    }

    public void load()
    {
        if (ES2.Exists(cachaponSavePath, XMLSerializer.ES2Config))
        {
            currentCachaponData = XMLSerializer.Deserialize<List<CachaponSaveData>>(cachaponSavePath);
        }
        if (ES2.Exists(playerSavePath, XMLSerializer.ES2Config))
        {
            currentPlayerData = XMLSerializer.Deserialize<PlayerData>(playerSavePath);
        }
    }

    public void save()
    {
        XMLSerializer.Serialize<List<CachaponSaveData>>(cachaponSavePath, currentCachaponData);
        XMLSerializer.Serialize<PlayerData>(playerSavePath, currentPlayerData);
    }
}
