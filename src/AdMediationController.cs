/*
 * Mediates interstitial, video and incentivized ads across ad networks: one persistent instance
 * picks a network controller by weighted random choice from the mediation profile, forwards load
 * and show requests to it, and re-raises its callbacks as static events. Initialization runs when
 * the remote app config arrives, or after a 10-second fallback timer. Per-type flags (being
 * loaded, trying to show, shown) gate every request, so only one full-screen ad is shown or
 * attempted at a time and the network is switched only while all flags are clear. Update drives
 * two timers per type against Time.realtimeSinceStartup: a retry deadline that clears a stuck
 * load, and an auto-show time for periodic load-and-show. After each close or failure the network
 * is picked again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixnonia;

public class AdMediationController : MonoBehaviour {
	/// <summary>
	/// Tag used for every interstitial load this controller requests; onInterstitialLoaded compares
	/// incoming tags to it ignoring case and ignores any other tag.
	/// </summary>
	public const string MANAGED_ADTAG_INTERSTITIAL = "Interstitial_Main";
	public const string MANAGED_ADTAG_VIDEO = "Video_Main";
	public const string MANAGED_ADTAG_INCENTIVIZEDAD = "IncentivizedAd_Main";

	/// <summary>
	/// Raised at the end of each initMediation run, which can happen more than once: the fallback
	/// timer may fire and a later config completion runs it again.
	/// </summary>
	public static Action OnInited;

	/// <summary>
	/// Assigned in Start by the surviving instance; a duplicate destroys itself before reaching
	/// that assignment.
	/// </summary>
	private static AdMediationController _Instance;

	/// <summary>
	/// Null until the first initMediation selects a network; every load and show request is
	/// forwarded to whatever this holds at the time.
	/// </summary>
	private AdNetworkController _adNetworkController;

	/// <summary>
	/// Parallel lists rebuilt by populateInitData: _networkWeights[i] is the weight of
	/// _networks[i], so the index from the weighted pick is valid in both.
	/// </summary>
	private List<AdNetworkType> _networks;
	private List<int> _networkWeights;

	// Interstitial related
	public static Action OnInterstitialLoaded;
	public static Action OnInterstitialFailedLoading;
	public static Action OnInterstitialShowed;
	public static Action OnInterstitialFailedShowing;
	public static Action OnInterstitialLoadAndShowRoutineStarted;
	public static Action OnInterstitialLoadStarted;
	public static Action OnInterstitialClicked;
	public static Action OnInterstitialClosed;
	public static Action OnInterstitialAudioStarted;
	public static Action OnInterstitialAudioFinished;

	/// <summary>
	/// Replaced by the profile value only when that value is positive.
	/// </summary>
	public float autoShowInterstitialInterval = 180; // in seconds
	/// <summary>
	/// Passed as the load delay when Update triggers an auto-show.
	/// </summary>
	public float autoShowInterstitialDelay;
	private bool _autoShowInterstitialRegularly;
	/// <summary>
	/// Starts at 0, so auto-show started with no guaranteed delay fires on the first Update once a
	/// network is bound.
	/// </summary>
	private float _nextAutoShowInterstitialTime;
	
	/// <summary>
	/// Waited after the load request before Update gives up on a pending load; the load delay is
	/// added on top in initAutoRetryLoadInterstitial.
	/// </summary>
	public float timeToWaitBeforeRetryLoadInterstitial = 60; // in seconds
	private bool _enableAutoRetryLoadInterstitial;
	/// <summary>
	/// PositiveInfinity whenever retry is disabled, so the comparison in Update can never pass.
	/// </summary>
	private float _nextAutoRetryLoadInterstitialTime;

	/// <summary>
	/// If no close callback arrives this many seconds after a show, forceCloseInterstitial runs the
	/// close handling itself.
	/// </summary>
	public float _forceCloseTimeAfterInterstitialShown = 10.0f;

	/// <summary>
	/// True from onInterstitialShowed to onInterstitialClosed; blocks other full-screen shows and
	/// network switches.
	/// </summary>
	private bool _isInterstitialShowed;
	/// <summary>
	/// True from showInterstitial until the network reports shown or failed showing.
	/// </summary>
	private bool _isTryingToShowInterstitial;

	/// <summary>
	/// True from the start of a load routine, before its delay, until loaded, failed, or cleared by
	/// the retry deadline; blocks new loads of this type and any load-and-show.
	/// </summary>
	private bool _isInterstitialBeingLoaded;
	/// <summary>
	/// Set only by the load-and-show routine and consumed in onInterstitialLoaded.
	/// </summary>
	private bool _showInterstitialAfterLoaded;
	
	/// <summary>
	/// Incremented per shown interstitial; each force-close coroutine keeps the value it started
	/// with and acts only if it still matches.
	/// </summary>
	private int _interstitialID;

	// Video related
	public static Action OnVideoLoaded;
	public static Action OnVideoFailedLoading;
	public static Action OnVideoShowed;
	public static Action OnVideoFailedShowing;
	public static Action OnVideoLoadAndShowRoutineStarted;
	public static Action OnVideoClicked;
	public static Action OnVideoClosed;
	public static Action OnVideoAudioStarted;
	public static Action OnVideoAudioFinished;

	/// <summary>
	/// Video counterpart of the interstitial auto-show interval, same profile override rule.
	/// </summary>
	public float autoShowVideoInterval = 180; // in seconds
	public float autoShowVideoDelay;
	private bool _autoShowVideoRegularly;
	private float _nextAutoShowVideoTime;

	/// <summary>
	/// Seconds before Update gives up on a pending video load, plus the load delay.
	/// </summary>
	public float timeToWaitBeforeRetryLoadVideo = 60; // in seconds
	private bool _enableAutoRetryLoadVideo;
	private float _nextAutoRetryLoadVideoTime;

	private bool _isVideoShowed;
	private bool _isTryingToShowVideo;

	private bool _isVideoBeingLoaded;
	/// <summary>
	/// Set only by loadAndShowVideo_routine, the one video load path here.
	/// </summary>
	private bool _showVideoAfterLoaded;

	// IncentivizedAd related
	public static Action OnIncentivizedAdLoaded;
	public static Action OnIncentivizedAdFailedLoading;
	public static Action OnIncentivizedAdShowed;
	public static Action OnIncentivizedAdFailedShowing;
	public static Action OnIncentivizedAdLoadAndShowRoutineStarted;
	public static Action OnIncentivizedAdLoadStarted;
	public static Action OnIncentivizedAdClicked;
	public static Action OnIncentivizedAdClosed;
	public static Action OnIncentivizedAdAudioStarted;
	public static Action OnIncentivizedAdAudioFinished;
	/// <summary>
	/// Forwarded from the network as is; no state of this controller changes on completed or
	/// incompleted.
	/// </summary>
	public static Action OnIncentivizedAdCompleted;
	public static Action OnIncentivizedAdIncompleted;
	
	public float autoShowIncentivizedAdInterval = 180; // in seconds
	public float autoShowIncentivizedAdDelay;
	private bool _autoShowIncentivizedAdRegularly;
	private float _nextAutoShowIncentivizedAdTime;
	
	public float timeToWaitBeforeRetryLoadIncentivizedAd = 60; // in seconds
	private bool _enableAutoRetryLoadIncentivizedAd;
	private float _nextAutoRetryLoadIncentivizedAdTime;
	
	private bool _isIncentivizedAdShowed;
	private bool _isTryingToShowIncentivizedAd;
	
	private bool _isIncentivizedAdBeingLoaded;
	private bool _showIncentivizedAdAfterLoaded;
	
	/// <summary>
	/// Set by initMediation and never reset here.
	/// </summary>
	public static bool IsInited { get; set; }

	/// <summary>
	/// Logs an error and returns null before Start has run or after the instance was destroyed, so
	/// callers must handle null.
	/// </summary>
	public static AdMediationController GetInstance() {
		if(_Instance == null) {
			Debug.LogError("! No AdMediationController is found.");
		}
		return _Instance;
	}

	void Start() {
		// The count includes this object, so more than one means another instance exists.
		// DestroyImmediate removes it at once, so with two in a scene the first to start is
		// destroyed and the second then counts only itself.
		if (FindObjectsOfType(typeof(AdMediationController)).Length > 1) {
			Debug.LogWarning("! More than 1 AdMediationController. Destroy. Return");
			DestroyImmediate(gameObject);
			return;
		}
		
		_Instance = this;
		
		// Persists across scene loads so timers, flags and the network binding survive.
		DontDestroyOnLoad(gameObject);

		// Subscribed before the fallback timer starts, so a config result arriving during the wait
		// cancels it.
		addAppConfigListeners();

		// Fallback if no config result arrives within 10 seconds; both config handlers cancel this
		// pending Invoke by name.
		Invoke("initMediation", 10.0f);
	}

	/// <summary>
	/// A duplicate destroyed in Start never added handlers and has no network; removing delegates
	/// that were not added does nothing.
	/// </summary>
	void OnDestroy() {
		removeNetworkListeners();
		removeAppConfigListeners();
	}

	void Update() {
		// Retry deadline passed with the load still pending. In the load-and-show case only the
		// loading flag is cleared and no request is sent; _showInterstitialAfterLoaded stays set
		// and the next loadAndShowInterstitial, from auto-show or a caller, starts over.
		if(_enableAutoRetryLoadInterstitial && _isInterstitialBeingLoaded && Time.realtimeSinceStartup >= _nextAutoRetryLoadInterstitialTime) {
			if(_showInterstitialAfterLoaded) {
				Debug.Log("- AMC - Auto Retry Load Interstitial time reached. Prepare to load & show again.");
				_isInterstitialBeingLoaded = false;
			}
			else {
				Debug.Log("- AMC - Auto Retry Load Interstitial time reached. Prepare to load again.");
				// Cleared first because loadInterstitial refuses while a load is pending; the new
				// request re-arms the deadline since enableAutoRetryLoad defaults to true.
				_isInterstitialBeingLoaded = false;
				loadInterstitial(0);
			}
		}

		if(_enableAutoRetryLoadVideo && _isVideoBeingLoaded && Time.realtimeSinceStartup >= _nextAutoRetryLoadVideoTime) {
            if (_showVideoAfterLoaded) {
				Debug.Log("- AMC - Auto Retry Load Video time reached. Prepare to load & show again.");
				_isVideoBeingLoaded = false;
            }
			else {
				Debug.Log("- AMC - Auto Retry Load Video time reached. Prepare to load again.");
				_isVideoBeingLoaded = false;
                // This plain-load branch calls loadAndShowVideo, so the retried video is shown
                // once loaded; it only starts if canLoadAndShowFullScreenAd passes, otherwise
                // nothing is requested this frame.
                loadAndShowVideo(0);
            }
		}

		if(_enableAutoRetryLoadIncentivizedAd && _isIncentivizedAdBeingLoaded && Time.realtimeSinceStartup >= _nextAutoRetryLoadIncentivizedAdTime) {
			if(_showIncentivizedAdAfterLoaded) {
				Debug.Log("- AMC - Auto Retry Load Incentivized Ad time reached. Prepare to load & show again.");
				_isIncentivizedAdBeingLoaded = false;
			}
			else {
				Debug.Log("- AMC - Auto Retry Load Incentivized Ad time reached. Prepare to load again.");
				_isIncentivizedAdBeingLoaded = false;
				loadIncentivizedAd(0);
			}
		}

		// Each frame past the due time calls loadAndShow again; repeats are refused by
		// canLoadAndShowFullScreenAd while the load is pending, and the due time only moves when a
		// show succeeds or fails or a load fails while auto-show is on.
		if(_adNetworkController != null) {
			if(_autoShowInterstitialRegularly && Time.realtimeSinceStartup >= _nextAutoShowInterstitialTime) {
				// Passes the current retry setting, so auto loads keep what
				// startAutoShowInterstitialRegularly set.
				loadAndShowInterstitial(autoShowInterstitialDelay, _enableAutoRetryLoadInterstitial);
			}

			if(_autoShowVideoRegularly && Time.realtimeSinceStartup >= _nextAutoShowVideoTime) {
				// No retry flag is passed, so it defaults to true and re-enables video retry on
				// each auto-show.
				loadAndShowVideo(autoShowVideoDelay);
			}

			if(_autoShowIncentivizedAdRegularly && Time.realtimeSinceStartup >= _nextAutoShowIncentivizedAdTime) {
				loadAndShowIncentivizedAd(autoShowIncentivizedAdDelay, _enableAutoRetryLoadIncentivizedAd);
			}
		}
	}

	/// <summary>
	/// These stay subscribed for the object's whole life; network listeners are rebound on every
	/// switch.
	/// </summary>
	void addAppConfigListeners() {
		RemoteServiceController.OnGetRemoteAppConfigFailed += onGetRemoteAppConfigFailed;
		RemoteServiceController.OnGetRemoteAppConfigCompleted += onGetRemoteAppConfigCompleted;
	}
	
	void removeAppConfigListeners() {
		RemoteServiceController.OnGetRemoteAppConfigFailed -= onGetRemoteAppConfigFailed;
		RemoteServiceController.OnGetRemoteAppConfigCompleted -= onGetRemoteAppConfigCompleted;
	}

	/// <summary>
	/// Requires _adNetworkController to be set. A handler added twice runs twice per callback, so
	/// switchAdNetwork always removes from the old controller before calling this.
	/// </summary>
	void addNetworkListeners() {
		_adNetworkController.onInterstitialShowed += onInterstitialShowed;
		_adNetworkController.onInterstitialClosed += onInterstitialClosed;
		_adNetworkController.onInterstitialLoaded += onInterstitialLoaded;
		_adNetworkController.onInterstitialFailedShowing += onInterstitialFailedShowing;
		_adNetworkController.onInterstitialFailedLoading += onInterstitialFailedLoading;
		_adNetworkController.onInterstitialClicked += onInterstitialClicked;
		_adNetworkController.onInterstitialAudioStarted += onInterstitialAudioStarted;
		_adNetworkController.onInterstitialAudioFinished += onInterstitialAudioFinished;

		_adNetworkController.onVideoShowed += onVideoShowed;
		_adNetworkController.onVideoClosed += onVideoClosed;
		_adNetworkController.onVideoLoaded += onVideoLoaded;
		_adNetworkController.onVideoFailedShowing += onVideoFailedShowing;
		_adNetworkController.onVideoFailedLoading += onVideoFailedLoading;
		_adNetworkController.onVideoClicked += onVideoClicked;
		_adNetworkController.onVideoAudioStarted += onVideoAudioStarted;
		_adNetworkController.onVideoAudioFinished += onVideoAudioFinished;

		_adNetworkController.onIncentivizedAdShowed += onIncentivizedAdShowed;
		_adNetworkController.onIncentivizedAdClosed += onIncentivizedAdClosed;
		_adNetworkController.onIncentivizedAdLoaded += onIncentivizedAdLoaded;
		_adNetworkController.onIncentivizedAdFailedShowing += onIncentivizedAdFailedShowing;
		_adNetworkController.onIncentivizedAdFailedLoading += onIncentivizedAdFailedLoading;
		_adNetworkController.onIncentivizedAdClicked += onIncentivizedAdClicked;
		_adNetworkController.onIncentivizedAdAudioStarted += onIncentivizedAdAudioStarted;
		_adNetworkController.onIncentivizedAdAudioFinished += onIncentivizedAdAudioFinished;
		_adNetworkController.onIncentivizedAdCompleted += onIncentivizedAdCompleted;
		_adNetworkController.onIncentivizedAdIncompleted += onIncentivizedAdIncompleted;
	}
	
	void removeNetworkListeners() {
		// Covers OnDestroy and switches that happen before any network was chosen.
		if(_adNetworkController != null) {
			_adNetworkController.onInterstitialShowed -= onInterstitialShowed;
			_adNetworkController.onInterstitialClosed -= onInterstitialClosed;
			_adNetworkController.onInterstitialLoaded -= onInterstitialLoaded;
			_adNetworkController.onInterstitialFailedShowing -= onInterstitialFailedShowing;
			_adNetworkController.onInterstitialFailedLoading -= onInterstitialFailedLoading;
			_adNetworkController.onInterstitialClicked -= onInterstitialClicked;
			_adNetworkController.onInterstitialAudioStarted -= onInterstitialAudioStarted;
			_adNetworkController.onInterstitialAudioFinished -= onInterstitialAudioFinished;
			
			_adNetworkController.onVideoShowed -= onVideoShowed;
			_adNetworkController.onVideoClosed -= onVideoClosed;
			_adNetworkController.onVideoLoaded -= onVideoLoaded;
			_adNetworkController.onVideoFailedShowing -= onVideoFailedShowing;
			_adNetworkController.onVideoFailedLoading -= onVideoFailedLoading;
			_adNetworkController.onVideoClicked -= onVideoClicked;
			_adNetworkController.onVideoAudioStarted -= onVideoAudioStarted;
			_adNetworkController.onVideoAudioFinished -= onVideoAudioFinished;

			_adNetworkController.onIncentivizedAdShowed -= onIncentivizedAdShowed;
			_adNetworkController.onIncentivizedAdClosed -= onIncentivizedAdClosed;
			_adNetworkController.onIncentivizedAdLoaded -= onIncentivizedAdLoaded;
			_adNetworkController.onIncentivizedAdFailedShowing -= onIncentivizedAdFailedShowing;
			_adNetworkController.onIncentivizedAdFailedLoading -= onIncentivizedAdFailedLoading;
			_adNetworkController.onIncentivizedAdClicked -= onIncentivizedAdClicked;
			_adNetworkController.onIncentivizedAdAudioStarted -= onIncentivizedAdAudioStarted;
			_adNetworkController.onIncentivizedAdAudioFinished -= onIncentivizedAdAudioFinished;
			_adNetworkController.onIncentivizedAdCompleted -= onIncentivizedAdCompleted;
			_adNetworkController.onIncentivizedAdIncompleted -= onIncentivizedAdIncompleted;
		}
	}

	/// <summary>
	/// The profile is read first because the weighted pick uses the lists populateInitData
	/// rebuilds. IsInited is set even when the switch was refused.
	/// </summary>
	void initMediation() {
		populateInitData();
		weightedRandomSwitchAdNetwork();

		IsInited = true;

		if(OnInited != null) {
			OnInited();
		}
	}

	/// <summary>
	/// Intervals in the profile that are zero or negative keep the current value: 0 leaves 180, 90
	/// sets 90. Weights are clamped to 0..999, so -5 becomes 0 and 1500 becomes 999.
	/// </summary>
	void populateInitData() {
		AdMediationProfile mediationProfile = AppConfigController.GetInstance().getAdMediationProfile();

		if(mediationProfile.autoShowInterstitialInterval > 0) {
			autoShowInterstitialInterval = mediationProfile.autoShowInterstitialInterval;
		}
		if(mediationProfile.autoShowVideoInterval > 0) {
			autoShowVideoInterval = mediationProfile.autoShowVideoInterval;
		}
		if(mediationProfile.autoShowIncentivizedAdInterval > 0) {
			autoShowIncentivizedAdInterval = mediationProfile.autoShowIncentivizedAdInterval;
		}

		List<AdNetworkProfile> adNetworks = mediationProfile.adNetworkProfiles;

		// Fresh lists each call, so a repeated init drops the previous profile's networks.
		_networkWeights = new List<int>();
		_networks = new List<AdNetworkType>();

		foreach(AdNetworkProfile adNetworkProfile in adNetworks) {
			_networks.Add(adNetworkProfile.network);
			_networkWeights.Add(Mathf.Clamp(adNetworkProfile.weight, 0, 999));
		}
	}
	
	void weightedRandomSwitchAdNetwork() {
		// The returned index is used directly into _networks.
		int index = MathUtils.RandomSelectWithWeight(_networkWeights);
		switchAdNetwork(_networks[index]);
	}
	
	/// <summary>
	/// Refused, with an error log, while any ad is loading, being shown or shown; the current
	/// network then stays bound.
	/// </summary>
	void switchAdNetwork(AdNetworkType type) {
		if(canSwitchAdNetwork()) {
			Debug.Log("- AMC - Switch adnetwork to: " + type);

			// Same network: returning here keeps its listeners attached instead of removing and
			// re-adding them.
			if(_adNetworkController != null && _adNetworkController.getAdNetworkType() == type) {
				Debug.Log("- AMC - Attempt to switch to same adnetwork, ignore.");
				return;
			}
			
			removeNetworkListeners();
			
			// Only these two types are mapped; for any other type the current controller stays
			// assigned and its listeners are added back.
			switch(type) {
			case AdNetworkType.Chartboost:
				_adNetworkController = ChartboostController.GetInstance();
				break;
			case AdNetworkType.Heyzap:
				_adNetworkController = HeyzapController.GetInstance();
				break;
			}
			
			addNetworkListeners();
		}
		else {
			Debug.LogError("- AMC - Cannot switch adnetwork currently.");
		}
	}

	/// <summary>
	/// Every flag must be clear, because switching removes the old network's listeners and any
	/// callback it still owed for a pending request would no longer reach this controller.
	/// </summary>
	public bool canSwitchAdNetwork() {
		return
			!_isInterstitialBeingLoaded &&
			!_isInterstitialShowed &&
			!_isTryingToShowInterstitial &&
			!_isVideoBeingLoaded &&
			!_isVideoShowed &&
			!_isTryingToShowVideo &&
			!_isIncentivizedAdBeingLoaded &&
			!_isIncentivizedAdShowed &&
			!_isTryingToShowIncentivizedAd;
	}
	
	/// <summary>
	/// Only types currently auto-showing are stopped; stopping also disables auto-retry for that
	/// type.
	/// </summary>
	public void stopAllAutoAds() {
		if(_autoShowInterstitialRegularly) {
			stopAutoShowInterstitialRegularly();
		}
		
		if(_autoShowVideoRegularly) {
			stopAutoShowVideoRegularly();
		}
		
		if(_autoShowIncentivizedAdRegularly) {
			stopAutoShowIncentivizedAdRegularly();
		}
	}
	
	/// <summary>
	/// Applies the same minimum quiet period to each auto-showing type; the others keep their due
	/// times.
	/// </summary>
	public void ensureAllAutoAdsNotShownFor(float guaranteedDelay) {
		if(_autoShowInterstitialRegularly) {
			ensureAutoShowIntersitialNotShowFor(guaranteedDelay);
		}
		
		if(_autoShowVideoRegularly) {
			ensureAutoShowVideoNotShowFor(guaranteedDelay);
		}
		
		if(_autoShowIncentivizedAdRegularly) {
			ensureAutoShowIncentivizedAdNotShowFor(guaranteedDelay);
		}
	}

	/// <summary>
	/// Always runs init, cancelling the fallback if still pending; a later completion re-reads the
	/// profile and may pick another network.
	/// </summary>
	private void onGetRemoteAppConfigCompleted() {
		CancelInvoke("initMediation");
		initMediation ();
	}

	/// <summary>
	/// Initializes only if no network was chosen yet; after a fallback or earlier success a failure
	/// changes nothing.
	/// </summary>
	private void onGetRemoteAppConfigFailed(string error) {
		if (_adNetworkController == null) {
			CancelInvoke("initMediation");
			initMediation ();
		}
	}

	void startForceClose() {
		// A new ID per show lets older force-close coroutines recognize they are stale.
		_interstitialID++;
		StartCoroutine("forceCloseInterstitial", _interstitialID);
	}
	
	/// <summary>
	/// Example: show #3 at t=100, closed at 105, show #4 at 107; coroutine #3 wakes at 110, sees ID
	/// 4, and does nothing.
	/// </summary>
	IEnumerator forceCloseInterstitial(int shownID) {
		yield return new WaitForSeconds(_forceCloseTimeAfterInterstitialShown);

		if(_isInterstitialShowed && shownID == _interstitialID) {
			Debug.Log("- AMC - forceCloseInterstitial: " + _interstitialID);
			// Passes a null tag, which the close handler does not read.
			onInterstitialClosed(null);
		}
	}

	#region Interstitial API

	/// <summary>
	/// Schedules the next auto-show from this moment even when auto-show is off, and arms the force
	/// close.
	/// </summary>
	private void onInterstitialShowed(string adTag) {
		Debug.Log("- AMC - onInterstitialShowed");
		
		_isTryingToShowInterstitial = false;
		_isInterstitialShowed = true;

		updateNextAutoShowInterstitialTime();
		startForceClose();

        if(OnInterstitialShowed != null) {
			OnInterstitialShowed();
		}
	}

	private void onInterstitialClicked(string adTag) {
		Debug.Log("- AMC - onInterstitialClicked");
		
		if(OnInterstitialClicked != null) {
			OnInterstitialClicked();
		}
	}

	/// <summary>
	/// Flag cleared before switching because canSwitchAdNetwork checks it; the switch is still
	/// refused if another type is loading or showing.
	/// </summary>
	private void onInterstitialFailedShowing(string adTag) {
		Debug.Log("- AMC - OnInterstitialFailedShowing");

		_isTryingToShowInterstitial = false;

		updateNextAutoShowInterstitialTime();

		if(OnInterstitialFailedShowing != null) {
			OnInterstitialFailedShowing();
		}

		weightedRandomSwitchAdNetwork();
	}

	/// <summary>
	/// Runs for the network's close or the force close; the shown flag must be cleared before the
	/// switch or canSwitchAdNetwork refuses it.
	/// </summary>
	private void onInterstitialClosed(string adTag) {
		Debug.Log("- AMC - onInterstitialClosed");

		_isInterstitialShowed = false;

		if(OnInterstitialClosed != null) {
			OnInterstitialClosed();
		}

		weightedRandomSwitchAdNetwork();
	}

	private void onInterstitialLoaded(string adTag) {
		// Loads under other tags are only logged and leave every flag unchanged.
		if(adTag.ToLower() == MANAGED_ADTAG_INTERSTITIAL.ToLower()) {
			Debug.Log("- AMC - onInterstitialLoaded: " + adTag);
			
			// A load callback with no load pending is only logged; handling continues.
			if(!_isInterstitialBeingLoaded) {
				Debug.LogWarning("- AMC - Should not be happening...");
			}
			
			_isInterstitialBeingLoaded = false;
			
			if(OnInterstitialLoaded != null) {
				OnInterstitialLoaded();
			}
			
			if(_showInterstitialAfterLoaded) {
				// Cleared before showing so it does not outlive this load; if showInterstitial
				// refuses because another full-screen ad is active, nothing retries the show here.
				_showInterstitialAfterLoaded = false;
				showInterstitial(MANAGED_ADTAG_INTERSTITIAL);
			}
		}
		else {
			Debug.Log("- AMC - onInterstitialLoaded (Server Auto Fetch): " + adTag + ". Ignore.");
		}
	}

	/// <summary>
	/// The auto-show time moves a full interval ahead only when auto-show is on, so Update waits
	/// instead of calling loadAndShow on the next frame.
	/// </summary>
	private void onInterstitialFailedLoading(string adTag) {
		Debug.Log("- AMC - onInterstitialFailedLoading");

		_isInterstitialBeingLoaded = false;

		if(_autoShowInterstitialRegularly) {
			updateNextAutoShowInterstitialTime();
		}

		if(OnInterstitialFailedLoading != null) {
			OnInterstitialFailedLoading();
		}

		weightedRandomSwitchAdNetwork();
	}

	private void onInterstitialAudioStarted(string adTag) {
		Debug.Log("- AMC - onInterstitialAudioStarted");

        if(OnInterstitialAudioStarted != null) {
			OnInterstitialAudioStarted();
		}
	}

	private void onInterstitialAudioFinished(string adTag) {
		Debug.Log("- AMC - onInterstitialAudioFinished");

		if(OnInterstitialAudioFinished != null) {
			OnInterstitialAudioFinished();
		}
	}

	/// <summary>
	/// The tag defaults to the managed one that loads use.
	/// </summary>
	public void showInterstitial(string adTag = MANAGED_ADTAG_INTERSTITIAL) {
		if(_adNetworkController == null) {
			Debug.LogError("- AMC - Cannot show the Interstitial: null adnetworkcontroller.");
			return;
		}
		
		if(canShowFullScreenAd()) {
			Debug.Log("- AMC - Start showing the Interstitial");

			// Set before the request so further shows are refused until the network reports shown
			// or failed showing.
			_isTryingToShowInterstitial = true;

			_adNetworkController.showInterstitial(adTag);
		}
		else {
			Debug.Log("- AMC - Cannot show the Interstitial: other full-screen ad showing or attempting to show.");
		}
	}

	/// <summary>
	/// Does not require canShowFullScreenAd, so a plain load may run while another ad is showing.
	/// </summary>
	public void loadInterstitial(float delay = 0, bool enableAutoRetryLoad = true) {
		if(canLoadInterstitial()) {
			Debug.Log("- AMC - Start cache Interstitial");

			StartCoroutine(loadInterstitial_routine(delay, enableAutoRetryLoad));
		}
	}
	
	/// <summary>
	/// StartCoroutine runs this synchronously up to the first yield, so the loading flag is set
	/// before a second call during the delay can pass canLoadInterstitial.
	/// </summary>
	private IEnumerator loadInterstitial_routine(float delay, bool enableAutoRetryLoad) {
		Debug.Log("- AMC - Start loading the Interstitial after " + delay + " seconds"); 

		_isInterstitialBeingLoaded = true;

		// Order matters: initAutoRetryLoadInterstitial sets a deadline only if retry is already
		// enabled.
		enableAutoRetryLoadInterstitial(enableAutoRetryLoad);
		initAutoRetryLoadInterstitial(delay);
		
		if(OnInterstitialLoadStarted != null) {
			OnInterstitialLoadStarted();
		}
		
		yield return new WaitForSeconds(delay);
		
		// WaitForSeconds counts scaled game time while the deadlines use realtimeSinceStartup, so
		// with timeScale 0 the request waits but the retry deadline still passes.
		_adNetworkController.loadInterstitial(MANAGED_ADTAG_INTERSTITIAL);
	}

	/// <summary>
	/// Sets retry before enabling auto-show; with guaranteedDelay 0 the due time is left as is,
	/// which fires at once if already passed.
	/// </summary>
	public void startAutoShowInterstitialRegularly(float guaranteedDelay = 0, bool enableAutoRetryLoad = true) {
		Debug.Log("- AMC - Start auto show Interstitial regularly, with guaranteedDelay: " + guaranteedDelay);

		enableAutoRetryLoadInterstitial(enableAutoRetryLoad);

		_autoShowInterstitialRegularly = true;
		ensureAutoShowIntersitialNotShowFor(guaranteedDelay);
	}
	
	/// <summary>
	/// Only pushes the due time later. Example: now 100, due 120, period 60: 20 is under 60, so due
	/// becomes 160. Due 200 leaves 100 seconds, so it is kept.
	/// </summary>
	public void ensureAutoShowIntersitialNotShowFor(float guaranteedNotShowPeriod) {
		if(guaranteedNotShowPeriod <= 0) {
			return;
		}
		
		if(_nextAutoShowInterstitialTime - Time.realtimeSinceStartup < guaranteedNotShowPeriod) {
			_nextAutoShowInterstitialTime = Time.realtimeSinceStartup + guaranteedNotShowPeriod;
			Debug.Log("- AMC - Adjusted nextAutoShowInterstitialTime to: " + _nextAutoShowInterstitialTime);
		}
	}

	/// <summary>
	/// Also disables retry, which cancels the deadline of any load already pending, including a
	/// manual one.
	/// </summary>
	public void stopAutoShowInterstitialRegularly() {
		Debug.Log("- AMC - STOP auto show Interstitial regularly");
		
		enableAutoRetryLoadInterstitial(false);

		_autoShowInterstitialRegularly = false;
	}

	/// <summary>
	/// Needs canLoadAndShowFullScreenAd: no load of any type pending and no full-screen ad shown or
	/// being shown.
	/// </summary>
	public void loadAndShowInterstitial(float delay = 0, bool enableAutoRetryLoad = true) {
		if(canLoadAndShowFullScreenAd()) {
			Debug.Log("- AMC - Start cache & show Interstitial"); 

			StartCoroutine(loadAndShowInterstitial_routine(delay, enableAutoRetryLoad));
		}
	}
	
	private IEnumerator loadAndShowInterstitial_routine(float delay, bool enableAutoRetryLoad) {
		Debug.Log("- AMC - Start loading the Interstitial after " + delay + " seconds"); 
		
		_isInterstitialBeingLoaded = true;
		
		_showInterstitialAfterLoaded = true;

		enableAutoRetryLoadInterstitial(enableAutoRetryLoad);
		initAutoRetryLoadInterstitial(delay);

		if(OnInterstitialLoadAndShowRoutineStarted != null) {
			OnInterstitialLoadAndShowRoutineStarted();
		}
		
		yield return new WaitForSeconds(delay);

		_adNetworkController.loadInterstitial(MANAGED_ADTAG_INTERSTITIAL);
	}

	/// <summary>
	/// Example: now 400, interval 180 gives 580.
	/// </summary>
	void updateNextAutoShowInterstitialTime() {
		float prev = _nextAutoShowInterstitialTime;
		_nextAutoShowInterstitialTime = Time.realtimeSinceStartup + autoShowInterstitialInterval;
		Debug.Log("- AMC - Update next auto show Interstitial time from " + prev + " to " + _nextAutoShowInterstitialTime);
	}

	/// <summary>
	/// Enabling sets no deadline; that is done by initAutoRetryLoadInterstitial when a load starts.
	/// </summary>
	public void enableAutoRetryLoadInterstitial(bool flag) {
		Debug.Log("- AMC - Set auto-retry-load Interstitial to: " + flag);

		_enableAutoRetryLoadInterstitial = flag;
		if(!_enableAutoRetryLoadInterstitial) {
			_nextAutoRetryLoadInterstitialTime = float.PositiveInfinity;
		}
	}

	/// <summary>
	/// Example: now 50, wait 60, delay 5 gives 115; adding the delay counts the wait from the
	/// actual network request.
	/// </summary>
	void initAutoRetryLoadInterstitial(float additionalOffset = 0) {
		if(_enableAutoRetryLoadInterstitial) {
			float prev = _nextAutoRetryLoadInterstitialTime;
			_nextAutoRetryLoadInterstitialTime = Time.realtimeSinceStartup + timeToWaitBeforeRetryLoadInterstitial + additionalOffset;
			Debug.Log("- AMC - Update next auto-retry-load Interstitial time from " + prev + " to " + _nextAutoRetryLoadInterstitialTime);
		}
	}

	/// <summary>
	/// Checked by loadInterstitial and, through canLoadAndShowFullScreenAd, by every load-and-show.
	/// </summary>
	public bool canLoadInterstitial() {
		return
			Application.internetReachability != NetworkReachability.NotReachable &&
			!_isInterstitialBeingLoaded &&
				_adNetworkController != null;
	}

	/// <summary>
	/// Dereferences the controller directly, so call only after a network is selected (IsInited or
	/// OnInited).
	/// </summary>
	public bool isInterstitialAvailable(string adTag) {
		return _adNetworkController.isInterstitialAvailable(adTag);
	}

	#endregion
	
	#region Video API

	/// <summary>
	/// Videos get no force close; the shown flag stays set until the network reports close.
	/// </summary>
	private void onVideoShowed(string adTag) {
		Debug.Log("- AMC - onVideoShowed");
		
		_isTryingToShowVideo = false;
		_isVideoShowed = true;
		
		updateNextAutoShowVideoTime();

        if(OnVideoShowed != null) {
			OnVideoShowed();
		}
	}
	
	private void onVideoClicked(string adTag) {
		Debug.Log("- AMC - onVideoClicked");
		
		if(OnVideoClicked != null) {
			OnVideoClicked();
		}
	}
	
	private void onVideoFailedShowing(string adTag) {
		Debug.Log("- AMC - OnVideoFailedShowing");

        _isTryingToShowVideo = false;
        
		updateNextAutoShowVideoTime();
		
		if(OnVideoFailedShowing != null) {
			OnVideoFailedShowing();
		}

		weightedRandomSwitchAdNetwork();
	}
	
	private void onVideoClosed(string adTag) {
		Debug.Log("- AMC - onVideoClosed");
		
		_isVideoShowed = false;

		if(OnVideoClosed != null) {
			OnVideoClosed();
		}

		weightedRandomSwitchAdNetwork();
	}
	
	/// <summary>
	/// Same tag rule as interstitials: only the managed video tag changes state.
	/// </summary>
	private void onVideoLoaded(string adTag) {
        if(adTag.ToLower() == MANAGED_ADTAG_VIDEO.ToLower()) {
			Debug.Log("- AMC - onVideoLoaded: " + adTag);

			if(!_isVideoBeingLoaded) {
				Debug.LogWarning("- AMC - Should not be happening...");
			}
			
			_isVideoBeingLoaded = false;

			if(OnVideoLoaded != null) {
				OnVideoLoaded();
			}

			if(_showVideoAfterLoaded) {
				_showVideoAfterLoaded = false;
				// Passes the received tag, which matches MANAGED_ADTAG_VIDEO ignoring case.
				showVideo(adTag);
			}
        } else {
			Debug.Log("- AMC - onVideoLoaded (Server Auto Fetch): " + adTag + ". Ignore.");
		}
	}

	/// <summary>
	/// Same pattern as interstitial load failure: clear, reschedule if auto-showing, notify, then
	/// try another network.
	/// </summary>
	private void onVideoFailedLoading(string adTag) {
		Debug.Log("- AMC - onVideoFailedLoading");

		_isVideoBeingLoaded = false;

		if(_autoShowVideoRegularly) {
			updateNextAutoShowVideoTime();
		}

		if(OnVideoFailedLoading != null) {
			OnVideoFailedLoading();
		}

		weightedRandomSwitchAdNetwork();
	}

	private void onVideoAudioStarted(string adTag) {
		Debug.Log("- AMC - onVideoAudioStarted");

        if(OnVideoAudioStarted != null) {
			OnVideoAudioStarted();
		}
	}

	private void onVideoAudioFinished(string adTag) {
		Debug.Log("- AMC - onVideoAudioFinished");

        if(OnVideoAudioFinished != null) {
			OnVideoAudioFinished();
		}
	}
	
	/// <summary>
	/// Refused while any full-screen ad is shown or being shown.
	/// </summary>
	public void showVideo(string adTag = MANAGED_ADTAG_VIDEO) {
		if(_adNetworkController == null) {
			Debug.LogError("- AMC - Cannot show the Video: null adnetworkcontroller.");
			return;
		}
		
		if(canShowFullScreenAd()) {
			Debug.Log("- AMC - Start showing the Video");

			_isTryingToShowVideo = true;

			_adNetworkController.showVideo(adTag);
		}
		else {
			Debug.Log("- AMC - Cannot show the Video: other full-screen ad showing or attempting to show.");
		}
	}

	/// <summary>
	/// Same flow as the interstitial version, for videos.
	/// </summary>
	public void startAutoShowVideoRegularly(float guaranteedDelay = 0, bool enableAutoRetry = true) {
		Debug.Log("- AMC - Start auto show Video regularly, with guaranteedDelay: " + guaranteedDelay);

		enableAutoRetryLoadVideo(enableAutoRetry);

		_autoShowVideoRegularly = true;
		ensureAutoShowVideoNotShowFor(guaranteedDelay);
	}
	
	public void ensureAutoShowVideoNotShowFor(float guaranteedNotShowPeriod) {
		if(guaranteedNotShowPeriod <= 0) {
			return;
		}
		
		if(_nextAutoShowVideoTime - Time.realtimeSinceStartup < guaranteedNotShowPeriod) {
			_nextAutoShowVideoTime = Time.realtimeSinceStartup + guaranteedNotShowPeriod;
			Debug.Log("- AMC - Adjusted nextAutoShowVideoTime to: " + _nextAutoShowVideoTime);
		}
	}

	public void stopAutoShowVideoRegularly() {
		Debug.Log("- AMC - STOP auto show Video regularly");

		enableAutoRetryLoadVideo(false);
		
		_autoShowVideoRegularly = false;
	}

	/// <summary>
	/// The only way a video load starts here, so every video load is followed by a show attempt.
	/// </summary>
	public void loadAndShowVideo(float delay = 0, bool enableAutoRetry = true) {
		if(canLoadAndShowFullScreenAd()) {
			Debug.Log("- AMC - Start cache & show Video"); 
			
			StartCoroutine(loadAndShowVideo_routine(delay, enableAutoRetry));
		}
	}
	
	/// <summary>
	/// Loading flag and show-after-load are set before the delay, so other requests are refused
	/// while waiting.
	/// </summary>
	private IEnumerator loadAndShowVideo_routine(float delay, bool enableAutoRetry) {
		Debug.Log("- AMC - Start loading the Video after " + delay + " seconds"); 
		
		_isVideoBeingLoaded = true;
		
		_showVideoAfterLoaded = true;
		
		enableAutoRetryLoadVideo(enableAutoRetry);
		initAutoRetryLoadVideo(delay);

		if(OnVideoLoadAndShowRoutineStarted != null) {
			OnVideoLoadAndShowRoutineStarted();
		}
		
		yield return new WaitForSeconds(delay);

		_adNetworkController.loadVideo(MANAGED_ADTAG_VIDEO);
	}
	
	void updateNextAutoShowVideoTime() {
		float prev = _nextAutoShowVideoTime;
		_nextAutoShowVideoTime = Time.realtimeSinceStartup + autoShowVideoInterval;
		Debug.Log("- AMC - Update next auto show Video time from " + prev + " to " + _nextAutoShowVideoTime);
	}

	public void enableAutoRetryLoadVideo(bool flag) {
		Debug.Log("- AMC - Set auto-retry-load Video to: " + flag);

		_enableAutoRetryLoadVideo = flag;
		if(!_enableAutoRetryLoadVideo) {
			_nextAutoRetryLoadVideoTime = float.PositiveInfinity;
		}
	}

	void initAutoRetryLoadVideo(float additionalOffset = 0) {
		if(_enableAutoRetryLoadVideo) {
			float prev = _nextAutoRetryLoadVideoTime;
			// Same computation as for interstitials: now plus wait plus load delay.
			_nextAutoRetryLoadVideoTime = Time.realtimeSinceStartup + timeToWaitBeforeRetryLoadVideo + additionalOffset;
			Debug.Log("- AMC - Update next auto-retry-load Video time from " + prev + " to " + _nextAutoRetryLoadVideoTime);
		}
	}

	/// <summary>
	/// Used only through canLoadAndShowFullScreenAd here, since videos have no plain load method.
	/// </summary>
	public bool canLoadVideo() {
		return
			Application.internetReachability != NetworkReachability.NotReachable &&
			!_isVideoBeingLoaded &&
				_adNetworkController != null;
	}

	/// <summary>
	/// Dereferences the controller directly; a network must be selected first.
	/// </summary>
	public bool isVideoAvailable(string adTag) {
		return _adNetworkController.isVideoAvailable(adTag);
	}

	#endregion

	#region IncentivizedAd API

	/// <summary>
	/// Reschedules the next auto-show from now whether or not auto-show is on; no force close for
	/// this type.
	/// </summary>
	private void onIncentivizedAdShowed(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdShowed");
		
		_isTryingToShowIncentivizedAd = false;
		_isIncentivizedAdShowed = true;
		
		updateNextAutoShowIncentivizedAdTime();
		
        if(OnIncentivizedAdShowed != null) {
			OnIncentivizedAdShowed();
		}
	}
	
	private void onIncentivizedAdClicked(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdClicked");
		
		if(OnIncentivizedAdClicked != null) {
			OnIncentivizedAdClicked();
		}
	}
	
	/// <summary>
	/// Trying flag cleared before the network switch, which checks it.
	/// </summary>
	private void onIncentivizedAdFailedShowing(string adTag) {
		Debug.Log("- AMC - OnIncentivizedAdFailedShowing");
		
		_isTryingToShowIncentivizedAd = false;
		updateNextAutoShowIncentivizedAdTime();
		
		if(OnIncentivizedAdFailedShowing != null) {
			OnIncentivizedAdFailedShowing();
		}
		
		weightedRandomSwitchAdNetwork();
	}
	
	/// <summary>
	/// Shown flag cleared first so the following network switch is not refused by it.
	/// </summary>
	private void onIncentivizedAdClosed(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdClosed");
		
		_isIncentivizedAdShowed = false;
		
		if(OnIncentivizedAdClosed != null) {
			OnIncentivizedAdClosed();
		}
		
		weightedRandomSwitchAdNetwork();
	}
	
	/// <summary>
	/// Only the managed incentivized tag changes state; the received tag is then used for the show.
	/// </summary>
	private void onIncentivizedAdLoaded(string adTag) {
		if(adTag.ToLower() == MANAGED_ADTAG_INCENTIVIZEDAD.ToLower()) {
			Debug.Log("- AMC - onIncentivizedAdLoaded: " + adTag);
			
			if(!_isIncentivizedAdBeingLoaded) {
				Debug.LogWarning("- AMC - Should not be happening...");
			}
			
			_isIncentivizedAdBeingLoaded = false;
			
			if(OnIncentivizedAdLoaded != null) {
				OnIncentivizedAdLoaded();
			}
			
			if(_showIncentivizedAdAfterLoaded) {
				// Cleared before showing so the request does not carry over to a later load.
				_showIncentivizedAdAfterLoaded = false;
				showIncentivizedAd(adTag);
			}
			
        } else {
			Debug.Log("- AMC - onIncentivizedAdLoaded (Server Auto Fetch): " + adTag + ". Ignore.");
		}
	}
	
	/// <summary>
	/// The auto-show time moves ahead only while auto-showing, so Update waits a full interval
	/// before retrying.
	/// </summary>
	private void onIncentivizedAdFailedLoading(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdFailedLoading");
		
		_isIncentivizedAdBeingLoaded = false;
		
		if(_autoShowIncentivizedAdRegularly) {
			updateNextAutoShowIncentivizedAdTime();
		}
		
		if(OnIncentivizedAdFailedLoading != null) {
			OnIncentivizedAdFailedLoading();
		}
		
		weightedRandomSwitchAdNetwork();
	}
	
	private void onIncentivizedAdAudioStarted(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdAudioStarted");
		
        if(OnIncentivizedAdAudioStarted != null) {
			OnIncentivizedAdAudioStarted();
		}
	}
	
	private void onIncentivizedAdAudioFinished(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdAudioFinished");
		
        if(OnIncentivizedAdAudioFinished != null) {
			OnIncentivizedAdAudioFinished();
		}
	}
	
	/// <summary>
	/// Forwarded only; no flag or timer changes on completion or non-completion.
	/// </summary>
	private void onIncentivizedAdCompleted(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdCompleted");
		
		if(OnIncentivizedAdCompleted != null) {
			OnIncentivizedAdCompleted();
		}
	}
	
	private void onIncentivizedAdIncompleted(string adTag) {
		Debug.Log("- AMC - onIncentivizedAdIncompleted");
		
		if(OnIncentivizedAdIncompleted != null) {
			OnIncentivizedAdIncompleted();
		}
	}
	
	/// <summary>
	/// Sets the trying flag before the request; refused while any full-screen ad is active.
	/// </summary>
	public void showIncentivizedAd(string adTag = MANAGED_ADTAG_INCENTIVIZEDAD) {
		if(_adNetworkController == null) {
			Debug.LogError("- AMC - Cannot show the IncentivizedAd: null adnetworkcontroller.");
			return;
		}
		
		if(canShowFullScreenAd()) {
			Debug.Log("- AMC - Start showing the IncentivizedAd");
			
			_isTryingToShowIncentivizedAd = true;

			_adNetworkController.showIncentivizedAd(adTag);
		}
		else {
			Debug.Log("- AMC - Cannot show the IncentivizedAd: other full-screen ad showing or attempting to show.");
		}
	}

	/// <summary>
	/// Unlike load-and-show, this runs even while another full-screen ad is showing.
	/// </summary>
	public void loadIncentivizedAd(float delay = 0, bool enableAutoRetryLoad = true) {
		if(canLoadIncentivizedAd()) {
			Debug.Log("- AMC - Start cache IncentivizedAd");

			StartCoroutine(loadIncentivizedAd_routine(delay, enableAutoRetryLoad));
		}
	}
	
	/// <summary>
	/// Flag and deadline are set before the delay; the deadline includes the delay.
	/// </summary>
	private IEnumerator loadIncentivizedAd_routine(float delay, bool enableAutoRetryLoad) {
		Debug.Log("- AMC - Start loading the IncentivizedAd after " + delay + " seconds"); 

		_isIncentivizedAdBeingLoaded = true;

		enableAutoRetryLoadIncentivizedAd(enableAutoRetryLoad);
		initAutoRetryLoadIncentivizedAd(delay);
		
		if(OnIncentivizedAdLoadStarted != null) {
			OnIncentivizedAdLoadStarted();
		}
		
		yield return new WaitForSeconds(delay);
		
		_adNetworkController.loadIncentivizedAd(MANAGED_ADTAG_INCENTIVIZEDAD);
	}
	
	/// <summary>
	/// Retry setting applied before auto-show is turned on, matching the other types.
	/// </summary>
	public void startAutoShowIncentivizedAdRegularly(float guaranteedDelay = 0, bool enableAutoRetryLoad = true) {
		Debug.Log("- AMC - Start auto show IncentivizedAd regularly, with guaranteedDelay: " + guaranteedDelay);
		
		enableAutoRetryLoadIncentivizedAd(enableAutoRetryLoad);
		
		_autoShowIncentivizedAdRegularly = true;
		ensureAutoShowIncentivizedAdNotShowFor(guaranteedDelay);
	}
	
	/// <summary>
	/// Example: now 10, due 0, period 30: due becomes 40.
	/// </summary>
	public void ensureAutoShowIncentivizedAdNotShowFor(float guaranteedNotShowPeriod) {
		if(guaranteedNotShowPeriod <= 0) {
			return;
		}
		
		if(_nextAutoShowIncentivizedAdTime - Time.realtimeSinceStartup < guaranteedNotShowPeriod) {
			_nextAutoShowIncentivizedAdTime = Time.realtimeSinceStartup + guaranteedNotShowPeriod;
			Debug.Log("- AMC - Adjusted nextAutoShowIncentivizedAdTime to: " + _nextAutoShowIncentivizedAdTime);
		}
	}
	
	/// <summary>
	/// Always disables retry, whatever value is passed.
	/// </summary>
	public void stopAutoShowIncentivizedAdRegularly(bool enableAutoRetryLoad = true) {
		Debug.Log("- AMC - STOP auto show IncentivizedAd regularly");
		
		enableAutoRetryLoadIncentivizedAd(false);
		
		_autoShowIncentivizedAdRegularly = false;
	}
	
	/// <summary>
	/// Blocked by any pending load of any type, not only incentivized ones.
	/// </summary>
	public void loadAndShowIncentivizedAd(float delay = 0, bool enableAutoRetryLoad = true) {
		if(canLoadAndShowFullScreenAd()) {
			Debug.Log("- AMC - Start cache & show IncentivizedAd"); 

			StartCoroutine(loadAndShowIncentivizedAd_routine(delay, enableAutoRetryLoad));
		}
	}
	
	/// <summary>
	/// Sets show-after-load so onIncentivizedAdLoaded shows the ad as soon as it arrives.
	/// </summary>
	private IEnumerator loadAndShowIncentivizedAd_routine(float delay, bool enableAutoRetryLoad) {
		Debug.Log("- AMC - Start loading the IncentivizedAd after " + delay + " seconds"); 
		
		_isIncentivizedAdBeingLoaded = true;
		
		_showIncentivizedAdAfterLoaded = true;

		enableAutoRetryLoadIncentivizedAd(enableAutoRetryLoad);
		initAutoRetryLoadIncentivizedAd(delay);
		
		if(OnIncentivizedAdLoadAndShowRoutineStarted != null) {
			OnIncentivizedAdLoadAndShowRoutineStarted();
		}
		
		yield return new WaitForSeconds(delay);

		_adNetworkController.loadIncentivizedAd(MANAGED_ADTAG_INCENTIVIZEDAD);
	}
	
	/// <summary>
	/// Example: now 1000, interval 180 gives 1180.
	/// </summary>
	void updateNextAutoShowIncentivizedAdTime() {
		float prev = _nextAutoShowIncentivizedAdTime;
		_nextAutoShowIncentivizedAdTime = Time.realtimeSinceStartup + autoShowIncentivizedAdInterval;
		Debug.Log("- AMC - Update next auto show IncentivizedAd time from " + prev + " to " + _nextAutoShowIncentivizedAdTime);
	}
	
	/// <summary>
	/// Disabling moves the deadline to PositiveInfinity so Update never acts on it.
	/// </summary>
	public void enableAutoRetryLoadIncentivizedAd(bool flag) {
		Debug.Log("- AMC - Set auto-retry-load IncentivizedAd to: " + flag);
		
		_enableAutoRetryLoadIncentivizedAd = flag;
		if(!_enableAutoRetryLoadIncentivizedAd) {
			_nextAutoRetryLoadIncentivizedAdTime = float.PositiveInfinity;
		}
	}
	
	/// <summary>
	/// Does nothing when retry is disabled, leaving the deadline at PositiveInfinity.
	/// </summary>
	void initAutoRetryLoadIncentivizedAd(float additionalOffset = 0) {
		if(_enableAutoRetryLoadIncentivizedAd) {
			float prev = _nextAutoRetryLoadIncentivizedAdTime;
			_nextAutoRetryLoadIncentivizedAdTime = Time.realtimeSinceStartup + timeToWaitBeforeRetryLoadIncentivizedAd + additionalOffset;
			Debug.Log("- AMC - Update next auto-retry-load IncentivizedAd time from " + prev + " to " + _nextAutoRetryLoadIncentivizedAdTime);
		}
	}
	
	/// <summary>
	/// A pending load of this type blocks new loads and every load-and-show.
	/// </summary>
	public bool canLoadIncentivizedAd() {
		return
			Application.internetReachability != NetworkReachability.NotReachable &&
			!_isIncentivizedAdBeingLoaded &&
				_adNetworkController != null;
	}
	
	/// <summary>
	/// Dereferences the controller directly; call only after initialization.
	/// </summary>
	public bool isIncentivizedAdAvailable(string adTag) {
		return _adNetworkController.isIncentivizedAdAvailable(adTag);
	}

	#endregion

	#region Other API

	/// <summary>
	/// All three types must be loadable, so a pending load of any type blocks load-and-show of
	/// every type; only one load-and-show runs at a time.
	/// </summary>
	public bool canLoadAndShowFullScreenAd() {
		return
			canLoadIncentivizedAd() &&
			canLoadVideo() &&
			canLoadInterstitial() &&
			canShowFullScreenAd();
	}

	/// <summary>
	/// One full-screen ad at a time: any type shown or being shown blocks every show, as does no
	/// network or no connection.
	/// </summary>
	public bool canShowFullScreenAd() {
		return
			Application.internetReachability != NetworkReachability.NotReachable &&
			!_isIncentivizedAdShowed &&
			!_isTryingToShowIncentivizedAd &&
			!_isVideoShowed &&
			!_isTryingToShowVideo &&
			!_isInterstitialShowed &&
			!_isTryingToShowInterstitial &&
			_adNetworkController != null;
	}
	
	/// <summary>
	/// Counts only ads reported shown, not ones still being requested.
	/// </summary>
	public bool isFullScreenAdShowing() {
		return _isInterstitialShowed || _isVideoShowed || _isIncentivizedAdShowed;
	}

	#endregion
}
