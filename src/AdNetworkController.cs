/*
 * Defines the contract every ad network wrapper follows: show, load and availability checks for
 * interstitial, video and incentivized ads, each keyed by a string tag, plus public callbacks that
 * a subclass invokes with the tag when its network reports an event. The base constructor calls
 * init and then addListeners; because these are virtual, the subclass overrides run before the
 * subclass constructor body does. The finalizer calls removeListeners.
 */
using UnityEngine;
using System;

public abstract class AdNetworkController
{
  #region delegate event handles

  /// <summary>
  /// These are plain public delegate fields rather than events, so assigning with = replaces any
  /// earlier handler and any caller can invoke or clear them; the subclasses shown check for null
  /// before invoking.
  /// </summary>
  public Action<string> onInterstitialShowed;
  public Action<string> onInterstitialClosed;
  public Action<string> onInterstitialClicked;
  public Action<string> onInterstitialFailedShowing;
  public Action<string> onInterstitialLoaded;
  public Action<string> onInterstitialFailedLoading;
  public Action<string> onInterstitialAudioStarted;
  public Action<string> onInterstitialAudioFinished;

  public Action<string> onVideoShowed;
  public Action<string> onVideoClosed;
  public Action<string> onVideoClicked;
  public Action<string> onVideoFailedShowing;
  public Action<string> onVideoLoaded;
  public Action<string> onVideoFailedLoading;
  public Action<string> onVideoAudioStarted;
  public Action<string> onVideoAudioFinished;

  public Action<string> onIncentivizedAdShowed;
  public Action<string> onIncentivizedAdClosed;
  public Action<string> onIncentivizedAdClicked;
  public Action<string> onIncentivizedAdFailedShowing;
  public Action<string> onIncentivizedAdLoaded;
  public Action<string> onIncentivizedAdFailedLoading;
  public Action<string> onIncentivizedAdCompleted;
  public Action<string> onIncentivizedAdIncompleted;
  public Action<string> onIncentivizedAdAudioStarted;
  public Action<string> onIncentivizedAdAudioFinished;

  #endregion

  public abstract AdNetworkType getAdNetworkType();

  protected abstract void addListeners();

  protected abstract void removeListeners();

  public abstract void showInterstitial(string adTag = "Default");

  public abstract void loadInterstitial(string adTag = "Default");

  public abstract bool isInterstitialAvailable(string adTag);

  public abstract void showVideo(string adTag = "Default");

  public abstract void loadVideo(string adTag = "Default");

  public abstract bool isVideoAvailable(string adTag);

  public abstract void showIncentivizedAd(string adTag = "Default");

  public abstract void loadIncentivizedAd(string adTag = "Default");

  public abstract bool isIncentivizedAdAvailable(string adTag);

  protected AdNetworkController()
  {
    init();
    addListeners();
  }

  ~AdNetworkController()
  {
    removeListeners();
  }

  /// <summary>
  /// Empty by default; a subclass can override it to prepare state that its addListeners needs,
  /// since it runs first.
  /// </summary>
  protected virtual void init()
  {
  }
}
