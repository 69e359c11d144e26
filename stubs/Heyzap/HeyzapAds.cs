// Stand-in for the Heyzap ad SDK: no ad service; a fetch makes the ad available, a show displays it for ShowSeconds, states a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
  /// <summary>
  /// The SDK's scene object, made on first use: it holds which ads are available and the display
  /// states still to come; an engine reset drops it, as a new app start would.
  /// </summary>
  public class HeyzapAds : AdService<HeyzapAds>
  {
    readonly HashSet<string> available = new HashSet<string>();

    public static void start(string publisherId, int options)
    {
      Debug.Log("Heyzap: start " + publisherId + " " + options);
    }

    public static void showMediationTestSuite()
    {
      Debug.Log("Heyzap: showMediationTestSuite");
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
