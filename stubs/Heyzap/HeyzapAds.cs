// Stand-in for the Heyzap ad SDK: no ad service; a fetch makes the ad available, a show displays it for ShowSeconds, states a frame later.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
  /// <summary>
  /// The SDK's scene object, made on first use: it holds which ads are available and the display
  /// states still to come; an engine reset drops it, as a new app start would.
  /// </summary>
  public class HeyzapAds : MonoBehaviour
  {
    /// <summary>
    /// No ad is served: every fetch reports "fetched_failed". Default: ADS_NO_FILL names "heyzap".
    /// </summary>
    public static bool NoFill { get; set; } = ("," + Environment.GetEnvironmentVariable("ADS_NO_FILL") + ",").ToLower().Replace(" ", "").Contains(",heyzap,");

    /// <summary>
    /// Seconds a shown ad stays on screen before the user closes it; below 0 it is never closed.
    /// Default: ADS_SHOW_SECONDS, else 1.
    /// </summary>
    public static float ShowSeconds { get; set; } = float.TryParse(Environment.GetEnvironmentVariable("ADS_SHOW_SECONDS"),
      System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds) ? seconds : 1;

    static HeyzapAds _sdk;
    readonly HashSet<string> available = new HashSet<string>();

    static HeyzapAds sdk
    {
      get
      {
        if (_sdk == null)
        {
          GameObject go = new GameObject("HeyzapAds");
          DontDestroyOnLoad(go);
          _sdk = go.AddComponent<HeyzapAds>();
        }
        return _sdk;
      }
    }

    public static void start(string publisherId, int options)
    {
      Debug.Log("Heyzap: start " + publisherId + " " + options);
    }

    public static void showMediationTestSuite()
    {
      Debug.Log("Heyzap: showMediationTestSuite");
    }

    void OnDestroy()
    {
      if (_sdk == this)
        _sdk = null;
    }

    /// <summary>
    /// The action runs on a later frame, after the seconds given.
    /// </summary>
    static void later(float seconds, Action action)
    {
      sdk.StartCoroutine(after(seconds, action));
    }

    static IEnumerator after(float seconds, Action action)
    {
      yield return new WaitForSeconds(seconds);
      action();
    }

    internal static void fetch(string kind, string tag, Action<string, string> listener)
    {
      tag = tag ?? "default";
      Debug.Log("Heyzap: fetch " + kind + " " + tag);
      later(0, delegate
      {
        if (NoFill)
        {
          listener("fetched_failed", tag);
          return;
        }
        sdk.available.Add(kind + "/" + tag);
        listener("available", tag);
      });
    }

    internal static bool isAvailable(string kind, string tag)
    {
      return sdk.available.Contains(kind + "/" + (tag ?? "default"));
    }

    /// <summary>
    /// Only a fetched ad is shown, else "failed"; "show" is followed, after ShowSeconds, by the
    /// incentivized result when there is one, then "hide".
    /// </summary>
    internal static void show(string kind, string tag, Action<string, string> listener, string result)
    {
      tag = tag ?? "default";
      Debug.Log("Heyzap: show " + kind + " " + tag);
      later(0, delegate
      {
        if (!sdk.available.Remove(kind + "/" + tag))
        {
          listener("failed", tag);
          return;
        }
        listener("show", tag);
        if (ShowSeconds < 0)
          return;
        later(ShowSeconds, delegate
        {
          if (result != null)
            listener(result, tag);
          listener("hide", tag);
        });
      });
    }
  }
}
