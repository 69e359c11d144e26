/*
 * Adapts the Chartboost SDK to the AdNetworkController contract as a lazily created singleton. The
 * static constructor runs once before first use: it copies the platform's Android app ID and
 * signature into CBSettings, instantiates the Chartboost prefab from Resources and turns off
 * automatic caching. Creating the instance runs the base constructor, which subscribes handlers to
 * Chartboost's static events. Those handlers log each event and forward the interstitial and
 * rewarded-video ones to the base callbacks, with the location name as the tag. Ad tags become
 * CBLocation values through locationFromName, and rewarded video serves as the incentivized ad
 * format.
 */
using System;
using UnityEngine;
using ChartboostSDK;

// IMP NOTES FOR USING CHARTBOOST:
// PLEASE ENABLE THE SCRIPT EXECUTION ORDER SO THAT THE CHARTBOOST.CSPOSTENABLE RUNS EXECUTES BEFORE OTHERS (https://developers.chartboost.com/article/unity-multiple-scripts-in-one-scene)
// Please follow descriptions of that page (https://developers.chartboost.com/article/unity-quick-start).
public class ChartboostController : AdNetworkController
{
  /// <summary>
  /// Public static copy of the network type; getAdNetworkType returns the same value without
  /// reading this field.
  /// </summary>
  public static readonly AdNetworkType adnetworkType = AdNetworkType.Chartboost;
  // Access instance of this object
  private static ChartboostController _Instance;
  /// <summary>
  /// Private so that instances come only from GetInstance; the base constructor still runs init and
  /// addListeners during this call.
  /// </summary>
  private ChartboostController()
  {
  }
  /// <summary>
  /// Runs once, before GetInstance or any other static member is first used, so the SDK is
  /// configured before any listeners are attached.
  /// </summary>
  static ChartboostController()
  {
    Debug.Log("Chartboost - Init");
    // Only the Android fields are set; GetCurrentPlatformInfo is called once for each field.
    CBSettings.Instance.androidAppId = PlatformSettings.GetCurrentPlatformInfo().ChartBoostID;
    CBSettings.Instance.androidAppSecret = PlatformSettings.GetCurrentPlatformInfo().ChartBoostSignature;
    // A missing prefab is only logged as an error; setup carries on and the CBExternal calls below
    // still run.
    UnityEngine.Object loadObj = Resources.Load("Chartboost");
    if (loadObj != null)
      UnityEngine.Object.Instantiate(loadObj);
    else
      Debug.LogError("Exception: Make sure Chartboost prefab exists in Resources");
    // With auto-caching off, ads are cached only through loadInterstitial and loadIncentivizedAd.
    CBExternal.setAutoCacheAds(false);
    CBExternal.setShouldDisplayLoadingViewForMoreApps(true); // ALWAYS SET THIS TO TRUE FOR NON-INCENTIVIZED INTERSTITIAL ADS !!!
  }

  /// <summary>
  /// Lazily creates the single instance on the first call and returns that same instance
  /// afterwards; the null check has no locking.
  /// </summary>
  public static ChartboostController GetInstance()
  {
    if (_Instance == null)
      _Instance = new ChartboostController();
    return _Instance;
  }

  public override AdNetworkType getAdNetworkType()
  {
    return AdNetworkType.Chartboost;
  }

  #region Add & Remove Listeners

  /// <summary>
  /// Called from the base constructor, so each instance subscribes once, and GetInstance keeps that
  /// to a single set of handlers. Handlers for More Apps, click recording, InPlay and click
  /// confirmation only log.
  /// </summary>
  protected override void addListeners()
  {
    // Interstitial listeners
    Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
    Chartboost.didDismissInterstitial += didDismissInterstitial;
    Chartboost.didCloseInterstitial += didCloseInterstitial;
    Chartboost.didClickInterstitial += didClickInterstitial;
    Chartboost.didCacheInterstitial += didCacheInterstitial;
    Chartboost.didDisplayInterstitial += didDisplayInterstitial;

    // More apps listeners
    Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
    Chartboost.didDismissMoreApps += didDismissMoreApps;
    Chartboost.didCloseMoreApps += didCloseMoreApps;
    Chartboost.didClickMoreApps += didClickMoreApps;
    Chartboost.didCacheMoreApps += didCacheMoreApps;
    Chartboost.didDisplayMoreApps += didDisplayMoreApps;

    // Click listeners
    Chartboost.didFailToRecordClick += didFailToRecordClick;

    // Rewarded video listeners
    Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
    Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
    Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
    Chartboost.didClickRewardedVideo += didClickRewardedVideo;
    Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
    Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

    // InPlay listeners
    Chartboost.didCacheInPlay += didCacheInPlay;
    Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;

    // Misc
    Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
  }

  /// <summary>
  /// Unsubscribes exactly the handlers added in addListeners; it runs from the base finalizer,
  /// which cannot run while _Instance still holds the object.
  /// </summary>
  protected override void removeListeners()
  {
    // Interstitial listeners
    Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
    Chartboost.didDismissInterstitial -= didDismissInterstitial;
    Chartboost.didCloseInterstitial -= didCloseInterstitial;
    Chartboost.didClickInterstitial -= didClickInterstitial;
    Chartboost.didCacheInterstitial -= didCacheInterstitial;
    Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

    // More apps listeners
    Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
    Chartboost.didDismissMoreApps -= didDismissMoreApps;
    Chartboost.didCloseMoreApps -= didCloseMoreApps;
    Chartboost.didClickMoreApps -= didClickMoreApps;
    Chartboost.didCacheMoreApps -= didCacheMoreApps;
    Chartboost.didDisplayMoreApps -= didDisplayMoreApps;

    // Click listeners
    Chartboost.didFailToRecordClick -= didFailToRecordClick;

    // Rewarded video listeners
    Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
    Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
    Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
    Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
    Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
    Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;

    // InPlay listeners
    Chartboost.didCacheInPlay -= didCacheInPlay;
    Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;

    // Misc
    Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
  }

  #endregion

  #region Listener handles

  /// <summary>
  /// Forwards to onInterstitialFailedLoading with only the location name; the error is logged but
  /// not passed on.
  /// </summary>
  void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
  {
    Debug.Log("- CBC - didFailToLoadInterstitial: " + location + " " + error);
    if (onInterstitialFailedLoading != null)
      onInterstitialFailedLoading.Invoke(location.ToString());
  }

  /// <summary>
  /// Dismissal, not didCloseInterstitial, is what raises onInterstitialClosed, so the closed
  /// callback comes from this event alone.
  /// </summary>
  void didDismissInterstitial(CBLocation location)
  {
    Debug.Log("- CBC - didDismissInterstitial: " + location);
    if (onInterstitialClosed != null)
      onInterstitialClosed.Invoke(location.ToString());
  }

  void didClickInterstitial(CBLocation location)
  {
    Debug.Log("- CBC - didClickInterstitial: " + location);
    if (onInterstitialClicked != null)
      onInterstitialClicked.Invoke(location.ToString());
  }

  /// <summary>
  /// Logs only; onInterstitialClosed is raised from didDismissInterstitial.
  /// </summary>
  void didCloseInterstitial(CBLocation location)
  {
    Debug.Log("- CBC - didCloseInterstitial: " + location);

  }

  /// <summary>
  /// A successful cache is reported as onInterstitialLoaded.
  /// </summary>
  void didCacheInterstitial(CBLocation location)
  {
    Debug.Log("- CBC - didCacheInterstitial: " + location);

    if (onInterstitialLoaded != null)
      onInterstitialLoaded.Invoke(location.ToString());
  }

  /// <summary>
  /// Raises onInterstitialShowed when Chartboost reports the interstitial as displayed.
  /// </summary>
  public void didDisplayInterstitial(CBLocation location)
  {
    Debug.Log("- CBC - didDisplayInterstitial: " + location);

    if (onInterstitialShowed != null)
      onInterstitialShowed.Invoke(location.ToString());
  }

  /// <summary>
  /// More Apps events are only logged; no base callback covers that format.
  /// </summary>
  void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
  {
    Debug.Log("- CBC - didFailToLoadMoreApps: " + location + " " + error);
  }

  void didDismissMoreApps(CBLocation location)
  {
    Debug.Log("- CBC - didDismissMoreApps: " + location);
  }

  void didClickMoreApps(CBLocation location)
  {
    Debug.Log("- CBC - didClickMoreApps: " + location);
  }

  void didCloseMoreApps(CBLocation location)
  {
    Debug.Log("- CBC - didCloseMoreApps: " + location);
  }

  void didCacheMoreApps(CBLocation location)
  {
    Debug.Log("- CBC - didCacheMoreApps: " + location);
  }

  void didDisplayMoreApps(CBLocation location)
  {
    Debug.Log("- CBC - didDisplayMoreApps: " + location);
  }

  void didFailToRecordClick(CBLocation location, CBClickError error)
  {
    Debug.LogWarning("- CBC - didFailToRecordClick: " + location + " " + error);
  }

  /// <summary>
  /// Rewarded-video events map onto the incentivized-ad callbacks; as with interstitials, only the
  /// location name is forwarded.
  /// </summary>
  void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
  {
    Debug.LogWarning("- CBC - didFailToLoadRewardedVideo: " + location + " " + error);
    if (onIncentivizedAdFailedLoading != null)
      onIncentivizedAdFailedLoading.Invoke(location.ToString());
  }

  /// <summary>
  /// Dismissal raises onIncentivizedAdClosed; didCloseRewardedVideo only logs.
  /// </summary>
  void didDismissRewardedVideo(CBLocation location)
  {
    Debug.Log("- CBC - didDismissRewardedVideo: " + location);

    if (onIncentivizedAdClosed != null)
      onIncentivizedAdClosed.Invoke(location.ToString());
  }

  void didClickRewardedVideo(CBLocation location)
  {
    Debug.Log("- CBC - didClickRewardedVideo: " + location);

    if (onIncentivizedAdClicked != null)
      onIncentivizedAdClicked.Invoke(location.ToString());
  }

  void didCloseRewardedVideo(CBLocation location)
  {
    Debug.Log("- CBC - didCloseRewardedVideo: " + location);
  }

  void didCacheRewardedVideo(CBLocation location)
  {
    Debug.Log("- CBC - didCacheRewardedVideo: " + location);

    if (onIncentivizedAdLoaded != null)
      onIncentivizedAdLoaded.Invoke(location.ToString());
  }

  /// <summary>
  /// The reward amount is logged but dropped, so callers get only the location name. This class
  /// never raises onIncentivizedAdIncompleted, so an unfinished view produces no result callback
  /// from here.
  /// </summary>
  void didCompleteRewardedVideo(CBLocation location, int reward)
  {
    Debug.Log("- CBC - didCompleteRewardedVideo: " + location + " " + reward);

    if (onIncentivizedAdCompleted != null)
      onIncentivizedAdCompleted.Invoke(location.ToString());
  }

  void didDisplayRewardedVideo(CBLocation location)
  {
    Debug.Log("- CBC - didDisplayRewardedVideo: " + location);

    if (onIncentivizedAdShowed != null)
      onIncentivizedAdShowed.Invoke(location.ToString());
  }

  /// <summary>
  /// InPlay events are only logged.
  /// </summary>
  void didCacheInPlay(CBLocation location)
  {
    Debug.Log("- CBC - didCacheInPlay: " + location);
  }

  void didLoadInPlay(CBLocation location)
  {
    Debug.Log("- CBC - didLoadInPlay: " + location);
  }

  void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
  {
    Debug.LogWarning("- CBC - didFailToLoadInPlay: " + location + " " + error);
  }

  void didPauseClickForConfirmation()
  {
    Debug.Log("- CBC - didPauseClickForConfirmation");
  }
  #endregion

  #region Interstitial Ad Methods

  /// <summary>
  /// Shows at the CBLocation named by the tag; loadInterstitial and isInterstitialAvailable convert
  /// the tag the same way.
  /// </summary>
  public override void showInterstitial(string adTag = "Default")
  {
    Chartboost.showInterstitial(CBLocation.locationFromName(adTag));
  }

  /// <summary>
  /// Logs a warning if an ad is already cached for the tag, then asks Chartboost to cache one
  /// anyway; the result arrives later through didCacheInterstitial or didFailToLoadInterstitial.
  /// </summary>
  public override void loadInterstitial(string adTag = "Default")
  {
    if (isInterstitialAvailable(adTag))
      Debug.LogWarning("Chartbost - Should not be happening");

    Chartboost.cacheInterstitial(CBLocation.locationFromName(adTag));
  }

  /// <summary>
  /// Returns Chartboost's cached state for the tag's location.
  /// </summary>
  public override bool isInterstitialAvailable(string adTag)
  {
    return Chartboost.hasInterstitial(CBLocation.locationFromName(adTag));
  }
  #endregion

  #region Video Ad Methods

  public override void showVideo(string adTag = "Default")
  {
    Chartboost.hasInterstitial(CBLocation.locationFromName(adTag));
  }

  /// <summary>
  /// Video is not a separate Chartboost format here, so loading only logs a message.
  /// </summary>
  public override void loadVideo(string adTag = "Default")
  {
    Debug.Log("- CBC - Chartboost doesn't support video direct call. Or you wanna try incentivized ad?");
  }

  /// <summary>
  /// Always false, and logs a message on each call.
  /// </summary>
  public override bool isVideoAvailable(string adTag)
  {
    Debug.Log("- CBC - Chartboost doesn't support video call. Return false.");
    return false;
  }

  #endregion

  #region Incentivized Ad Methods

  /// <summary>
  /// Incentivized ads are Chartboost rewarded videos shown at the tag's location.
  /// </summary>
  public override void showIncentivizedAd(string adTag = "Default")
  {
    Chartboost.showRewardedVideo(CBLocation.locationFromName(adTag));
  }

  /// <summary>
  /// Same pattern as loadInterstitial: it warns when a video is already cached, then caches; the
  /// outcome arrives through didCacheRewardedVideo or didFailToLoadRewardedVideo.
  /// </summary>
  public override void loadIncentivizedAd(string adTag = "Default")
  {
    if (isIncentivizedAdAvailable(adTag))
      Debug.LogWarning("Chartbost - Should not be happening");

    Chartboost.cacheRewardedVideo(CBLocation.locationFromName(adTag));
  }

  public override bool isIncentivizedAdAvailable(string adTag)
  {
    return Chartboost.hasRewardedVideo(CBLocation.locationFromName(adTag));
  }
  #endregion

  #region Chartboost More Apps Methods
  /// <summary>
  /// Static and outside the base contract; it takes a CBLocation directly instead of a tag string.
  /// </summary>
  public static void showMoreApps(CBLocation location)
  {
    Chartboost.showMoreApps(location);
  }
  #endregion
}
