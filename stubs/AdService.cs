// Shared by the ad SDK stand-ins (Chartboost, Heyzap): the SDK's scene object, made on first use, its timing and its settings.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An engine reset drops the SDK's object, as a new app start would.
/// </summary>
public class AdService<T> : MonoBehaviour where T : AdService<T>
{
  /// <summary>
  /// No ad is served. Default: ADS_NO_FILL names the network ("chartboost", "heyzap").
  /// </summary>
  public static bool NoFill { get; set; } = ("," + Environment.GetEnvironmentVariable("ADS_NO_FILL") + ",").ToLower().Replace(" ", "")
    .Contains("," + typeof(T).Name.Replace("Ads", "").ToLower() + ",");

  /// <summary>
  /// Seconds a shown ad stays on screen before the user closes it; below 0 it is never closed.
  /// Default: ADS_SHOW_SECONDS, else 1.
  /// </summary>
  public static float ShowSeconds { get; set; } = float.TryParse(Environment.GetEnvironmentVariable("ADS_SHOW_SECONDS"),
    System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds) ? seconds : 1;

  static T _sdk;

  protected static T sdk
  {
    get
    {
      if (_sdk == null)
      {
        GameObject go = new GameObject(typeof(T).Name);
        DontDestroyOnLoad(go);
        _sdk = go.AddComponent<T>();
      }
      return _sdk;
    }
  }

  void OnDestroy()
  {
    if (_sdk == this)
      _sdk = null;
  }

  /// <summary>
  /// The action runs on a later frame, after the seconds given.
  /// </summary>
  protected static void later(float seconds, Action action)
  {
    sdk.StartCoroutine(after(seconds, action));
  }

  static IEnumerator after(float seconds, Action action)
  {
    yield return new WaitForSeconds(seconds);
    action();
  }
}
