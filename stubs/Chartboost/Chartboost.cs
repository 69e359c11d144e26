// Stand-in for the Chartboost ad SDK: no ad service; a cache makes the ad available, a show displays it for ShowSeconds, events a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
  /// <summary>
  /// The SDK's scene object and its static API. The object is made on first use and holds what is
  /// cached and the callbacks still to come; an engine reset drops it, as a new app start would.
  /// </summary>
  public class Chartboost : AdService<Chartboost>
  {
    // Clicks, in-play ads and click confirmations never happen here, so their events are never raised.
#pragma warning disable 0067
    public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
    public static event Action<CBLocation> didDismissInterstitial;
    public static event Action<CBLocation> didCloseInterstitial;
    public static event Action<CBLocation> didClickInterstitial;
    public static event Action<CBLocation> didCacheInterstitial;
    public static event Action<CBLocation> didDisplayInterstitial;

    public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
    public static event Action<CBLocation> didDismissMoreApps;
    public static event Action<CBLocation> didCloseMoreApps;
    public static event Action<CBLocation> didClickMoreApps;
    public static event Action<CBLocation> didCacheMoreApps;
    public static event Action<CBLocation> didDisplayMoreApps;

    public static event Action<CBLocation, CBClickError> didFailToRecordClick;

    public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
    public static event Action<CBLocation> didDismissRewardedVideo;
    public static event Action<CBLocation> didCloseRewardedVideo;
    public static event Action<CBLocation> didClickRewardedVideo;
    public static event Action<CBLocation> didCacheRewardedVideo;
    public static event Action<CBLocation, int> didCompleteRewardedVideo;
    public static event Action<CBLocation> didDisplayRewardedVideo;

    public static event Action<CBLocation> didCacheInPlay;
    public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;

    public static event Action didPauseClickForConfirmation;
#pragma warning restore 0067

    /// <summary>
    /// The dashboard sets the reward of a rewarded video; here every completed one gives this amount.
    /// </summary>
    const int REWARD = 1;

    void Awake()
    {
      Debug.Log("Chartboost: start " + CBSettings.Instance.androidAppId);
    }

    readonly HashSet<string> cached = new HashSet<string>();

    static void cache(string kind, CBLocation location, Action<CBLocation> onCache, Func<Action<CBLocation, CBImpressionError>> onFail)
    {
      Debug.Log("Chartboost: cache" + kind + " " + location);
      later(0, delegate
      {
        if (NoFill)
        {
          onFail()?.Invoke(location, CBImpressionError.NoAdFound);
          return;
        }
        sdk.cached.Add(kind + "/" + location);
        onCache(location);
      });
    }

    /// <summary>
    /// Only a cached ad is shown; the display is followed, after ShowSeconds, by the close and then
    /// the dismiss, and with auto-caching on by a new cache. Without recache nothing needs a cache.
    /// </summary>
    static void show(string kind, CBLocation location, Action<CBLocation> onDisplay, Action<CBLocation> onClose, Action<CBLocation> onDismiss, Func<Action<CBLocation, CBImpressionError>> onFail, Action<CBLocation> recache)
    {
      Debug.Log("Chartboost: show" + kind + " " + location);
      string key = kind + "/" + location;
      later(0, delegate
      {
        if (recache == null ? NoFill : !sdk.cached.Remove(key))
        {
          onFail()?.Invoke(location, CBImpressionError.NoAdFound);
          return;
        }
        onDisplay(location);
        if (ShowSeconds < 0)
          return;
        later(ShowSeconds, delegate
        {
          onClose(location);
          onDismiss(location);
          if (CBExternal.autoCacheAds && recache != null)
            recache(location);
        });
      });
    }

    public static void cacheInterstitial(CBLocation location)
    {
      cache("Interstitial", location, l => didCacheInterstitial?.Invoke(l), () => didFailToLoadInterstitial);
    }

    public static bool hasInterstitial(CBLocation location)
    {
      return sdk.cached.Contains("Interstitial/" + location);
    }

    public static void showInterstitial(CBLocation location)
    {
      show("Interstitial", location, l => didDisplayInterstitial?.Invoke(l), l => didCloseInterstitial?.Invoke(l),
        l => didDismissInterstitial?.Invoke(l), () => didFailToLoadInterstitial, cacheInterstitial);
    }

    public static void cacheRewardedVideo(CBLocation location)
    {
      cache("RewardedVideo", location, l => didCacheRewardedVideo?.Invoke(l), () => didFailToLoadRewardedVideo);
    }

    public static bool hasRewardedVideo(CBLocation location)
    {
      return sdk.cached.Contains("RewardedVideo/" + location);
    }

    /// <summary>
    /// A watched rewarded video completes before it closes.
    /// </summary>
    public static void showRewardedVideo(CBLocation location)
    {
      show("RewardedVideo", location, l => didDisplayRewardedVideo?.Invoke(l),
        l => { didCompleteRewardedVideo?.Invoke(l, REWARD); didCloseRewardedVideo?.Invoke(l); },
        l => didDismissRewardedVideo?.Invoke(l), () => didFailToLoadRewardedVideo, cacheRewardedVideo);
    }

    /// <summary>
    /// The more-apps page needs no cache: it is fetched and shown at once, behind a loading view when
    /// that is set.
    /// </summary>
    public static void showMoreApps(CBLocation location)
    {
      if (CBExternal.shouldDisplayLoadingViewForMoreApps)
        Debug.Log("Chartboost: loading view");
      show("MoreApps", location, l => didDisplayMoreApps?.Invoke(l), l => didCloseMoreApps?.Invoke(l),
        l => didDismissMoreApps?.Invoke(l), () => didFailToLoadMoreApps, null);
    }
  }
}
