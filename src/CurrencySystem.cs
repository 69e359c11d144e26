/*
 * Keeps currency balances in a static dictionary keyed by CurrencyType and persists it as XML. One
 * component, kept across scene loads, loads the saved file in Awake or falls back to a default
 * Resources text asset, then gives any missing currency a balance of 0. The static add and reduce
 * methods change a balance, raise OnCurrencyOwnedChanged with the new total and save at once. The
 * static save and load methods read savePath through _Instance, so Awake must have run first.
 */
using UnityEngine;
using System;


/// <summary>
/// The currency System. USE THIS CURRENCY SYSTEM INSTEAD OF MANUALLY SAVE/LOADING/ADDING/REDUCING CURRENCY VALUES!!!
/// </summary>
public class CurrencySystem : MonoBehaviour
{

  public bool useDebugMode = false;

  public string defaultSettingPath = "XML/currencySystem/defaultCurrencySetting";

  public string savePath = "currencySetting.xml";

  // Access instance of this object
  private static CurrencySystem _Instance;

  /// <summary>
  /// Static copy of defaultSettingPath, set in Awake, so the static LoadDefaultSettings can read
  /// it.
  /// </summary>
  private static string _DefaultSettingPath;

  private static SerializableDictionary<CurrencyType, float> _CurrencyOwned = new SerializableDictionary<CurrencyType, float>();

  public static event Action<CurrencyType, float> OnCurrencyOwnedChanged;

  private void Awake()
  {
    // The count includes this component, so any second instance destroys its whole GameObject
    // before touching the shared state.
    if (FindObjectsOfType(typeof(CurrencySystem)).Length > 1)
    {
      Debug.Log("More than 1 currency system is not allowed");
      DestroyImmediate(gameObject);
      return;
    }
    _Instance = this;
    _DefaultSettingPath = defaultSettingPath;
    DontDestroyOnLoad(this);

    Array types = Enum.GetValues(typeof(CurrencyType));

    // Load replaces the whole dictionary, so each currency missing from the saved or default
    // file is then set to 0, and lookups for any enum value succeed.
    if (!Load())
      LoadDefaultSettings();

    foreach (CurrencyType i in types)
    {
      if (!_CurrencyOwned.ContainsKey(i))
        _CurrencyOwned[i] = 0;
    }
  }

  // will force a save in everytime we have made a change
  public static void Save()
  {
    XMLSerializer.Serialize<SerializableDictionary<CurrencyType, float>>(_Instance.savePath, _CurrencyOwned);
  }

  /// <summary>
  /// Returns false when no file exists at savePath, leaving the dictionary unchanged.
  /// </summary>
  public static bool Load()
  {
    if (ES2.Exists(_Instance.savePath, XMLSerializer.ES2Config))
    {
      _CurrencyOwned = XMLSerializer.Deserialize<SerializableDictionary<CurrencyType, float>>(_Instance.savePath);
      return true;
    }
    return false;
  }

  public static void LoadDefaultSettings()
  {

    // Writes the defaults to savePath at once, so the next Load finds a file.
    _CurrencyOwned = XMLSerializer.DeserializeText<SerializableDictionary<CurrencyType, float>>((Resources.Load(_DefaultSettingPath) as TextAsset).text);
    Save();
  }
  //添加
  public static void AddCurrency(CurrencyType type, float amount, bool sendEvent = true)
  {
    // With sendEvent false the event is skipped, but the change is still saved.
    _CurrencyOwned[type] += amount;
    if (sendEvent && OnCurrencyOwnedChanged != null)
      OnCurrencyOwnedChanged(type, _CurrencyOwned[type]);
    Save();
  }
  //减少
  public static bool ReduceCurrency(CurrencyType type, float amount)
  {
    // Only subtracts when the balance covers the amount: with 300 owned, reducing by 500 returns
    // false and changes nothing; with 500 owned, it leaves 0 and returns true.
    bool result = IsEnoughCurrency(type, amount);
    if (result)
    {
      _CurrencyOwned[type] -= amount;
      if (OnCurrencyOwnedChanged != null)
        OnCurrencyOwnedChanged(type, _CurrencyOwned[type]);
      Save();
    }
    return result;
  }

  public static bool IsEnoughCurrency(CurrencyType type, float targetAmount)
  {
    if (_CurrencyOwned[type] >= targetAmount)
      return true;
    return false;
  }

  public static float CurrencyOwned(CurrencyType type)
  {
    return _CurrencyOwned[type];
  }

  private void OnGUI()
  {
    if (useDebugMode)
    {
      // Widths over 320 pixels double every rect, so the first button's 150,15,90,25 becomes
      // 300,30,180,50.
      int scale = Screen.width > 320 ? 2 : 1;
      //添加
      if (GUI.Button(new Rect(150 * scale, 15 * scale, 90 * scale, 25 * scale), "+B.Coin"))
      {
        AddCurrency(CurrencyType.Basic, 500, true);
        Save();
      }
      //减少
      if (GUI.Button(new Rect(150 * scale, 50 * scale, 90 * scale, 25 * scale), "-B.Coin"))
      {
        ReduceCurrency(CurrencyType.Basic, 500);
        Save();
      }
    }
  }
}
