/*
 * Adapts the Heyzap SDK to the AdNetworkController contract as a lazily created singleton. The
 * static constructor first creates the Chartboost singleton, so Chartboost is configured and its
 * listeners attached, then starts Heyzap with the platform's ID. Creating the instance runs the
 * base constructor, whose addListeners call registers one display listener per ad format. Each
 * listener turns Heyzap's state string and tag into the matching base callback. The show, load and
 * availability methods pass the tag straight to the Heyzap ad class for that format.
 */
using Heyzap;
using UnityEngine;

public class HeyzapController : AdNetworkController
{
  // Access instance of this object
  private static HeyzapController _Instance;

  #region constructor & deconstructor

  static HeyzapController()
  {
    Debug.Log("Heyzap - Init");
    // Runs Chartboost's static setup and creates its instance, subscribing its listeners, before
    // HeyzapAds.start is called.
    ChartboostController.GetInstance();
    HeyzapAds.start(PlatformSettings.GetCurrentPlatformInfo().heyzapID, 1);
  }

  /// <summary>
  /// Private so instances come only from GetInstance; the base constructor registers the Heyzap
  /// listeners during this call.
  /// </summary>
  private HeyzapController()
  {

  }

  /// <summary>
  /// Creates the instance on the first call and returns the same one afterwards; the null check has
  /// no locking.
  /// </summary>
  public static HeyzapController GetInstance()
  {
    if (_Instance == null)
      _Instance = new HeyzapController();

    return _Instance;
  }
  #endregion

  #region Unity delegate methods

  public override AdNetworkType getAdNetworkType()
  {
    return AdNetworkType.Heyzap;
  }
  #endregion

  #region listeners methods
  /// <summary>
  /// These three fields hold the delegates handed to the SDK's setDisplayListener calls.
  /// </summary>
  private HZInterstitialAd.AdDisplayListener _interstitialListener;
  private HZVideoAd.AdDisplayListener _videoListener;
  private HZIncentivizedAd.AdDisplayListener _incentivizedAdListener;

  protected override void addListeners()
  {
    // Each known state is tested by its own if with exact string equality; since the literals
    // differ, one call raises at most one callback, and any other state is ignored. Only this
    // interstitial listener writes log lines.
    _interstitialListener = delegate (string adState, string adTag)
    {
      if (adState.Equals("show"))
      {
        Debug.Log("- HZC - show interstitial");

        if (onInterstitialShowed != null)
          onInterstitialShowed.Invoke(adTag);
      }

      if (adState.Equals("hide"))
      {
        Debug.Log("- HZC - hide interstitial");

        if (onInterstitialClosed != null)
          onInterstitialClosed.Invoke(adTag);
      }

      if (adState.Equals("click"))
      {
        Debug.Log("- HZC - click interstitial");

        if (onInterstitialClicked != null)
          onInterstitialClicked.Invoke(adTag);
      }

      // There are two failure states: "failed" goes to the failed-showing callback and
      // "fetched_failed" below goes to the failed-loading one.
      if (adState.Equals("failed"))
      {
        Debug.Log("- HZC - failed interstitial");

        if (onInterstitialFailedShowing != null)
          onInterstitialFailedShowing.Invoke(adTag);
      }

      // Heyzap's "available" state is reported through onInterstitialLoaded.
      if (adState.Equals("available"))
      {
        Debug.Log("- HZC - available interstitial");

        if (onInterstitialLoaded != null)
          onInterstitialLoaded.Invoke(adTag);
      }

      if (adState.Equals("fetched_failed"))
      {
        Debug.Log("- HZC - fetched_failed interstitial");

        if (onInterstitialFailedLoading != null)
          onInterstitialFailedLoading.Invoke(adTag);
      }

      if (adState.Equals("audio_starting"))
      {
        Debug.Log("- HZC - audio_starting interstitial");

        if (onInterstitialAudioStarted != null)
          onInterstitialAudioStarted.Invoke(adTag);
      }

      if (adState.Equals("audio_finished"))
      {
        Debug.Log("- HZC - audio_finished interstitial");

        if (onInterstitialAudioFinished != null)
          onInterstitialAudioFinished.Invoke(adTag);
      }
    };

    // Set the display listener for interstitial events. The display listener listens to events that occur for interstitial ads.
    HZInterstitialAd.setDisplayListener(_interstitialListener);

    // Same state-to-callback mapping as the interstitial listener, aimed at the video callbacks
    // and without logging.
    _videoListener = delegate (string adState, string adTag)
    {
      if (adState.Equals("show"))
      {
        if (onVideoShowed != null)
          onVideoShowed.Invoke(adTag);
      }

      if (adState.Equals("hide"))
      {
        if (onVideoClosed != null)
          onVideoClosed.Invoke(adTag);
      }

      if (adState.Equals("click"))
      {
        if (onVideoClicked != null)
          onVideoClicked.Invoke(adTag);
      }

      if (adState.Equals("failed"))
      {
        if (onVideoFailedShowing != null)
          onVideoFailedShowing.Invoke(adTag);
      }

      if (adState.Equals("available"))
      {
        if (onVideoLoaded != null)
          onVideoLoaded.Invoke(adTag);
      }

      if (adState.Equals("fetched_failed"))
      {
        if (onVideoFailedLoading != null)
          onVideoFailedLoading.Invoke(adTag);
      }

      if (adState.Equals("audio_starting"))
      {
        if (onVideoAudioStarted != null)
          onVideoAudioStarted.Invoke(adTag);
      }

      if (adState.Equals("audio_finished"))
      {
        if (onVideoAudioFinished != null)
          onVideoAudioFinished.Invoke(adTag);
      }
    };

    // Set the display listener for video events. The display listener listens to events that occur for video ads.
    HZVideoAd.setDisplayListener(_videoListener);

    // Same mapping aimed at the incentivized callbacks, plus the two incentivized_result states
    // that raise Completed and Incompleted.
    _incentivizedAdListener = delegate (string adState, string adTag)
    {
      if (adState.Equals("show"))
      {
        if (onIncentivizedAdShowed != null)
          onIncentivizedAdShowed.Invoke(adTag);
      }

      if (adState.Equals("hide"))
      {
        if (onIncentivizedAdClosed != null)
          onIncentivizedAdClosed.Invoke(adTag);
      }

      if (adState.Equals("click"))
      {
        if (onIncentivizedAdClicked != null)
          onIncentivizedAdClicked.Invoke(adTag);
      }

      if (adState.Equals("failed"))
      {
        if (onIncentivizedAdFailedShowing != null)
          onIncentivizedAdFailedShowing.Invoke(adTag);
      }

      if (adState.Equals("available"))
      {
        if (onIncentivizedAdLoaded != null)
          onIncentivizedAdLoaded.Invoke(adTag);
      }

      if (adState.Equals("fetched_failed"))
      {
        if (onIncentivizedAdFailedLoading != null)
          onIncentivizedAdFailedLoading.Invoke(adTag);
      }

      if (adState.Equals("audio_starting"))
      {
        if (onIncentivizedAdAudioStarted != null)
          onIncentivizedAdAudioStarted.Invoke(adTag);
      }

      if (adState.Equals("audio_finished"))
      {
        if (onIncentivizedAdAudioFinished != null)
          onIncentivizedAdAudioFinished.Invoke(adTag);
      }

      if (adState.Equals("incentivized_result_complete"))
      {
        if (onIncentivizedAdCompleted != null)
          onIncentivizedAdCompleted.Invoke(adTag);
      }

      if (adState.Equals("incentivized_result_incomplete"))
      {
        if (onIncentivizedAdIncompleted != null)
          onIncentivizedAdIncompleted.Invoke(adTag);
      }
    };

    // Set the Heyzap incentivized result callback
    HZIncentivizedAd.setDisplayListener(_incentivizedAdListener);
  }

  /// <summary>
  /// Clears the three stored delegates; no SDK call is made here, and it runs from the base
  /// finalizer.
  /// </summary>
  protected override void removeListeners()
  {
    _interstitialListener = null;
    _videoListener = null;
    _incentivizedAdListener = null;
  }
  #endregion

  #region Interstitial Ad Methods
  /// <summary>
  /// Tags pass through unchanged, with "Default" used when none is given.
  /// </summary>
  public override void showInterstitial(string adTag = "Default")
  {
    HZInterstitialAd.show(adTag);
  }

  public override void loadInterstitial(string adTag = "Default")
  {
    // The interstitial listener's "available" and "fetched_failed" branches are the ones that
    // report a fetch's result.
    HZInterstitialAd.fetch(adTag);
  }

  public override bool isInterstitialAvailable(string adTag)
  {
    return HZInterstitialAd.isAvailable(adTag);
  }
  #endregion

  #region Video Ad Methods
  public override void showVideo(string adTag = "Default")
  {
    HZVideoAd.show(adTag);
  }

  public override void loadVideo(string adTag = "Default")
  {
    // The fetch result comes back through the video listener's "available" or "fetched_failed"
    // branch.
    HZVideoAd.fetch(adTag);
  }

  public override bool isVideoAvailable(string adTag)
  {
    return HZVideoAd.isAvailable(adTag);
  }
  #endregion

  #region Incentivized Ad Methods
  /// <summary>
  /// Completion is reported through the result states in the incentivized listener.
  /// </summary>
  public override void showIncentivizedAd(string adTag = "Default")
  {
    HZIncentivizedAd.show(adTag);
  }

  public override void loadIncentivizedAd(string adTag = "Default")
  {
    // The fetch result reaches onIncentivizedAdLoaded or onIncentivizedAdFailedLoading.
    HZIncentivizedAd.fetch(adTag);
  }

  public override bool isIncentivizedAdAvailable(string adTag)
  {
    return HZIncentivizedAd.isAvailable(adTag);
  }

  #endregion

  #region Extension methods
  /// <summary>
  /// Public but outside the base contract, so it is reached through the HeyzapController type, not
  /// AdNetworkController.
  /// </summary>
  public void showMediationTestSuite()
  {
    HeyzapAds.showMediationTestSuite();
  }
  #endregion
}
