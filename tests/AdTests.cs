/*
 * Drives the ad mediation through the game's boot and frame loop, with stub ad SDKs whose fill and
 * on-screen time the tests set, and checks which mediation events fire and in what order. Boot
 * must come first in each test: it sets the SDK switches, starts the game, hooks every public
 * static Action of AdMediationController through reflection and waits while the boot's config
 * starts the mediation. UseNetworks then changes the network weights and fetches the config again.
 * Of reads back the recorded events of one ad kind. Dispose unhooks the handlers and restores the
 * SDK defaults for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using Heyzap;
using Ixnonia;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so got and subs hold only that test's events and
/// handlers.
/// </summary>
public class AdTests : IDisposable {
	readonly List<string> got = new List<string>();
	/// <summary>
	/// Pairs each hooked static field with the exact delegate added to it, so Dispose can take off
	/// that one handler and leave any others on the field.
	/// </summary>
	readonly List<KeyValuePair<FieldInfo, Delegate>> subs = new List<KeyValuePair<FieldInfo, Delegate>>();

	/// <summary>
	/// Starts the game with the ad networks serving or not, records every static event of the mediation
	/// (name without "On") and lets the boot's config start it.
	/// </summary>
	AdMediationController Boot(bool noFill = false, float showSeconds = 1) {
		Chartboost.NoFill = HeyzapAds.NoFill = noFill;
		Chartboost.ShowSeconds = HeyzapAds.ShowSeconds = showSeconds;
		Player.Start();
		foreach (FieldInfo f in typeof(AdMediationController).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Action))) {
			// Drops the first two characters, so a field named OnInterstitialLoaded is recorded as
			// InterstitialLoaded.
			string name = f.Name.Substring(2);
			Action a = () => got.Add(name);
			// Combining with the field's current value keeps handlers already on it; a plain
			// assignment would replace them.
			f.SetValue(null, Delegate.Combine((Delegate)f.GetValue(null), a));
			subs.Add(new KeyValuePair<FieldInfo, Delegate>(f, a));
		}
		// Eleven seconds is the time the tests give the boot to fetch the config and start the
		// mediation; the Inited event checked in the first test arrives within it.
		Player.Run("wait 11");
		return AdMediationController.GetInstance();
	}

	/// <summary>
	/// Puts the weights in the app config and has the config fetched again, which restarts the mediation.
	/// </summary>
	static string UseNetworks(int chartboost, int heyzap) {
		AppConfigController.GetInstance().getAdMediationProfile().adNetworkProfiles = new List<AdNetworkProfile> {
			new AdNetworkProfile { network = AdNetworkType.Chartboost, weight = chartboost },
			new AdNetworkProfile { network = AdNetworkType.Heyzap, weight = heyzap } };
		RemoteServiceController.GetRemoteAppConfig();
		// Returns the log of that one second, where the mediation says whether it switched
		// network.
		return Player.Run("wait 1");
	}

	List<string> Of(string kind) {
		// With got = [InterstitialLoaded, VideoShowed], Of("Interstitial") gives [Loaded].
		return got.Where(e => e.StartsWith(kind)).Select(e => e.Substring(kind.Length)).ToList();
	}

	public void Dispose() {
		// The statics outlive the test, so a handler left on a field would keep adding events to
		// this test's list during later tests.
		foreach (var s in subs) s.Key.SetValue(null, Delegate.Remove((Delegate)s.Key.GetValue(null), s.Value));
		Chartboost.NoFill = HeyzapAds.NoFill = false;
		Chartboost.ShowSeconds = HeyzapAds.ShowSeconds = 1;
	}

	[Fact]
	public void MediationStartsOnConfigAndDrawsAgainOnlyWhenIdle() {
		AdMediationController amc = Boot();
		Assert.Contains("Inited", got);
		Assert.True(amc.canLoadAndShowFullScreenAd());

		Assert.Contains("Switch adnetwork to: Heyzap", UseNetworks(0, 1));
		// While this load is pending the switch is refused. The Chartboost weights asked for take
		// effect only after the ad has been shown and closed, which takes about 1 s with
		// ShowSeconds at 1.
		amc.loadInterstitial(3);
		Assert.Contains("Cannot switch adnetwork currently.", UseNetworks(1, 0));
		string output = Player.Run("wait 3");
		Assert.Contains("Heyzap: fetch interstitial Interstitial_Main", output);
		Assert.DoesNotContain("Switch adnetwork", output);

		amc.showInterstitial();
		output = Player.Run("wait 1.5");
		Assert.Contains("Switch adnetwork to: Chartboost", output);
		Assert.Equal(new[] { "LoadStarted", "Loaded", "Showed", "Closed" }, Of("Interstitial"));
	}

	[Theory]
	[InlineData(1, 0, "Chartboost: cacheRewardedVideo")]
	[InlineData(0, 1, "Heyzap: fetch incentivized")]
	public void LoadAndShowRaisesEventsInOrderAndRefusesASecondAd(int chartboost, int heyzap, string load) {
		AdMediationController amc = Boot();
		UseNetworks(chartboost, heyzap);

		// The interstitial asked for right after the incentivized ad is dropped, as is the one
		// asked for while that ad shows: no Interstitial event appears until the first ad has
		// closed.
		amc.loadAndShowIncentivizedAd();
		amc.loadAndShowInterstitial();
		Assert.Contains(load + " IncentivizedAd_Main", Player.Run("wait 0.1"));
		Assert.True(amc.isFullScreenAdShowing());
		amc.loadAndShowInterstitial();
		Player.Run("wait 1.5");
		Assert.Equal(new[] { "LoadAndShowRoutineStarted", "Loaded", "Showed", "Completed", "Closed" }, Of("IncentivizedAd"));
		Assert.Empty(Of("Interstitial"));

		// With the screen free again the same call goes through. The interstitial has no Completed
		// event, unlike the incentivized ad.
		amc.loadAndShowInterstitial();
		Player.Run("wait 1.5");
		Assert.Equal(new[] { "LoadAndShowRoutineStarted", "Loaded", "Showed", "Closed" }, Of("Interstitial"));
	}

	[Fact]
	public void VideoLoadsShowsAndClosesOnHeyzap() {
		AdMediationController amc = Boot();
		UseNetworks(0, 1);
		amc.loadAndShowVideo();
		Player.Run("wait 1.5");
		Assert.Equal(new[] { "LoadAndShowRoutineStarted", "Loaded", "Showed", "Closed" }, Of("Video"));
	}

	[Fact]
	public void NoFillFailsMovesAutoShowOnAndUnansweredLoadIsRetried() {
		AdMediationController amc = Boot(noFill: true);
		UseNetworks(1, 1);
		// With no fill on either network every attempt fails, and the next attempt waits for the
		// 20 s interval: there are still two events at 19 s and four by 21 s, so no attempt
		// follows straight after the failure.
		amc.autoShowInterstitialInterval = 20;
		amc.startAutoShowInterstitialRegularly();
		Assert.Contains("Switch adnetwork to", Player.Run("wait 1"));
		Assert.Equal(new[] { "LoadAndShowRoutineStarted", "FailedLoading" }, Of("Interstitial"));
		Player.Run("wait 18");
		Assert.Equal(2, Of("Interstitial").Count);
		Player.Run("wait 2");
		Assert.Equal(new[] { "LoadAndShowRoutineStarted", "FailedLoading", "LoadAndShowRoutineStarted", "FailedLoading" }, Of("Interstitial"));
		amc.stopAllAutoAds();

		// Chartboost serves no video and never answers: the load is retried after its wait.
		Chartboost.NoFill = false;
		UseNetworks(1, 0);
		amc.timeToWaitBeforeRetryLoadVideo = 5;
		amc.startAutoShowVideoRegularly();
		Assert.Contains("Chartboost doesn't support video direct call", Player.Run("wait 1"));
		// canLoadVideo stays false while the unanswered load waits for its retry.
		Assert.False(amc.canLoadVideo());
		string output = Player.Run("wait 5");
		Assert.Contains("Auto Retry Load Video time reached", output);
		Assert.Contains("Chartboost doesn't support video direct call", output.Substring(output.IndexOf("Auto Retry")));
	}

	[Fact]
	public void ACacheNotAnsweredInTimeIsRetriedAsACacheAndNotShown() {
		AdMediationController amc = Boot();
		// With a zero wait the load is tried again as soon as the cache goes unanswered. The
		// interstitial then loads but is only kept, not shown, since this was a plain load.
		amc.timeToWaitBeforeRetryLoadInterstitial = 0;
		amc.loadInterstitial();
		Assert.Contains("Prepare to load again.", Player.Run("wait 1.5"));
		Assert.Contains("Loaded", Of("Interstitial"));
		Assert.DoesNotContain("Showed", Of("Interstitial"));
	}

	[Fact]
	public void AutoShowEveryIntervalAndOnlyEverPushedLater() {
		AdMediationController amc = Boot();
		UseNetworks(1, 1);
		amc.autoShowInterstitialInterval = 20;
		amc.startAutoShowInterstitialRegularly();
		// 41 s at a 20 s interval holds exactly three shows.
		Player.Run("wait 41");
		Assert.Equal(3, Of("Interstitial").Count(e => e == "Showed"));

		// Next due in about 19 s: a shorter guarantee leaves it, a longer one moves it.
		amc.ensureAutoShowIntersitialNotShowFor(5);
		Player.Run("wait 6");
		Assert.Equal(3, Of("Interstitial").Count(e => e == "Showed"));
		// 30 s from now lies past the next due show, so that show moves: none comes in the next 29
		// s and one comes in the 1.5 s after.
		amc.ensureAutoShowIntersitialNotShowFor(30);
		Player.Run("wait 29");
		Assert.Equal(3, Of("Interstitial").Count(e => e == "Showed"));
		Player.Run("wait 1.5");
		Assert.Equal(4, Of("Interstitial").Count(e => e == "Showed"));
	}

	[Fact]
	public void ShownInterstitialWithNoCloseIsForceClosed() {
		// Here the network never reports a close, as the test's name and its checks show.
		AdMediationController amc = Boot(showSeconds: -1);
		amc.loadAndShowInterstitial();
		Player.Run("wait 9.5");
		Assert.Equal(new[] { "LoadAndShowRoutineStarted", "Loaded", "Showed" }, Of("Interstitial"));
		// The force close falls between 9.5 and 10.5 s after the load-and-show call, and it frees
		// the screen for the next full-screen ad.
		Assert.Contains("forceCloseInterstitial", Player.Run("wait 1"));
		Assert.Equal("Closed", Of("Interstitial").Last());
		Assert.True(amc.canLoadAndShowFullScreenAd());
	}

	[Fact]
	public void WeightedSelectionIsProportionalAndNeverDrawsZero() {
		var weights = new List<int> { 3, 0, 1 };
		int[] counts = new int[3];
		// Weights 3:0:1 give an expected 6000 draws of index 0 out of 8000; the range allows 300
		// either way.
		for (int i = 0; i < 8000; i++) counts[MathUtils.RandomSelectWithWeight(weights)]++;
		Assert.Equal(0, counts[1]);
		Assert.InRange(counts[0], 5700, 6300);
		// When every weight is zero nothing can be drawn, and -1 comes back.
		Assert.Equal(-1, MathUtils.RandomSelectWithWeight(new List<int> { 0, 0 }));
	}
}
