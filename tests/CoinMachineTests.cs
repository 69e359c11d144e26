/*
 * Tests the coin-generating machine scene, entered from the main scene through Enter. Enter can
 * first push the balance to the limit or cut the network, and both must leave the fever video
 * refused. Other tests cover taps that bring the next regenerated coin sooner and the ad-driven
 * fever mode. In fever mode the countdown starts on the first tap and the back button is refused,
 * while leaving outside fever returns to the main scene.
 */
using UnityEngine;
using Xunit;

public class CoinMachineTests {
	static GameController GC { get { return GameController.GetInstance(); } }

	static GenCoinMachineController GCM { get { return GenCoinMachineController.GetInstance(); } }

	/// <summary>
	/// The shared pop-up that asks before an ad; its root being active means it is showing.
	/// </summary>
	static GameObject Pop { get { return PopUpViewController.GetInstance().go_root; } }

	/// <summary>
	/// Boots, lets the ad mediation start on the main scene, then opens the coin machine through its button there.
	/// </summary>
	static void Enter(bool limited = false, bool offline = false) {
		Player.Start();
		// The 2 s wait gives ad mediation time to start, which the video tests depend on.
		Player.Run("wait 2");
		// Adding limitCoin on top of the starting balance leaves it above the limit.
		if (limited) GC.addCoin(GC.limitCoin, true, false);
		// Reachability is set before the scene loads, and the fever controls are checked in their
		// refused look straight after Enter.
		if (offline) Application.internetReachability = NetworkReachability.NotReachable;
		Player.Run("click CoinMachineBtn");
		Player.Run("wait 0.1");
		Assert.Equal("CapsuleToy_CoinMachine", Application.loadedLevelName);
	}

	[Fact]
	public void GenCoinTapsBringTheNextCoinSooner() {
		Enter();
		int coin = GC.currentPlayerData.coin;
		Assert.False(GCM.ps_coin.isPlaying);

		// The next coin is under 10 s away: ten taps of 1 s bring it now, and only it.
		for (int i = 0; i < 10; i++) Assert.Contains("Sound: fillBar", Player.Run("click GenCoinBtn"));
		// Exactly one coin arrives, and its particle effect and the coin bar label follow it.
		Assert.Equal(coin + 1, GC.currentPlayerData.coin);
		Assert.True(GCM.ps_coin.isPlaying);
		Assert.Equal((coin + 1).ToString(), CoinBarViewController.GetInstance().uiLabel_coin.text);
		// A new regeneration period has begun, so the next coin is due in the future again.
		Assert.True((GC.currentPlayerData.nextGetCoinTime - System.DateTime.Now).TotalSeconds > 0);
	}

	[Fact]
	public void WatchedAdRunsFeverWithCountDownAndRefusesBack() {
		Enter();
		CountDownController cd = GCM.countDownController;
		Assert.Equal(GC.c_enable, GCM.uis_fever.color);
		Assert.True(GCM.ts_fever.enabled);

		// No only closes the pop-up.
		Player.Run("click VideoBtn");
		Assert.True(Pop.activeSelf);
		Assert.Equal(Localization.Get("watchAdsToFever"), PopUpViewController.GetInstance().uiLabel_message.text);
		// Choosing No starts no ad, and no fever follows after 1.5 s.
		Assert.DoesNotContain("IncentivizedAd", Player.Run("click NoBtn"));
		Assert.False(Pop.activeSelf);
		Player.Run("wait 1.5");
		Assert.False(GC.isInFeverMode());

		Player.Run("click VideoBtn");
		Assert.Contains("Start cache & show IncentivizedAd", Player.Run("click YesBtn"));
		Assert.False(Pop.activeSelf);
		// The ad result arrives within 1.5 s and starts a 30 s fever, which waits for a first tap.
		Assert.Contains("Fever set for 30 seconds", Player.Run("wait 1.5"));
		Assert.True(GC.isInFeverMode());
		Assert.True(cd.go_clickToStart.activeSelf);
		Assert.Equal("30", cd.uiLabel_coundDown.text);
		Assert.Equal(GC.c_disable, GCM.uis_back.color);

		// Back is refused with the error sound during fever, and the scene stays.
		Assert.Contains("Sound: error", Player.Run("click BackBtn"));
		Player.Run("wait 0.1");
		Assert.Equal("CapsuleToy_CoinMachine", Application.loadedLevelName);

		// Waiting does not start the countdown; the first GenCoin tap does.
		Player.Run("wait 1");
		// A second without taps leaves all 30 s of fever.
		Assert.Equal(30f, GC.getTotalSeconds());
		int coin = GC.currentPlayerData.coin;
		double due = (GC.currentPlayerData.nextGetCoinTime - System.DateTime.Now).TotalSeconds;
		Player.Run("click GenCoinBtn");
		// In fever a tap takes the fever's seconds off the wait, not the normal one.
		double dueAfter = (GC.currentPlayerData.nextGetCoinTime - System.DateTime.Now).TotalSeconds;
		// If the tap pushes past the due time, a coin is added and the due time moves one
		// regenerateCoinSec period later. Each coin gained is added back here, with a 0.5 s
		// tolerance.
		Assert.Equal(due - GC.feverDecreaseGenSec + GC.regenerateCoinSec * (GC.currentPlayerData.coin - coin), dueAfter, 0.5);
		Player.Run("wait 0.5");
		Assert.False(cd.go_clickToStart.activeSelf);
		Assert.True(cd.ps_eff.isPlaying);
		// At 29.5 s left the label shows the whole seconds (29) and the slider the fraction (about
		// 0.5); after 20.25 s more, 9.25 s left gives "9" and about 0.25.
		Assert.Equal("29", cd.uiLabel_coundDown.text);
		Assert.InRange(cd.uiSlider_progress.value, 0.45f, 0.55f);
		Player.Run("wait 20.25");
		Assert.Equal("9", cd.uiLabel_coundDown.text);
		Assert.InRange(cd.uiSlider_progress.value, 0.2f, 0.3f);

		Player.Run("wait 9.35");
		// At 30.1 s after the tap fever is over: finished shows, the slider and effect stop and
		// back is enabled again.
		Assert.False(GC.isInFeverMode());
		Assert.True(cd.go_finished.activeSelf);
		Assert.Equal(0f, cd.uiSlider_progress.value);
		Assert.False(cd.ps_eff.isPlaying);
		Assert.Equal(GC.c_enable, GCM.uis_back.color);
		Player.Run("wait 1.1");
		Assert.True(cd.go_finished.activeSelf);
		Player.Run("wait 0.6");
		// The finished badge hides between about 1.1 and 1.8 s after the end, and the countdown
		// tween is rewound to 0.
		Assert.False(cd.go_finished.activeSelf);
		Assert.Equal(0f, cd.tt_countDown.tweenFactor);
	}

	/// <summary>
	/// One case is online at the coin limit and the other is below the limit offline.
	/// </summary>
	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void VideoAtTheLimitOrWithoutAdIsRefused(bool limited, bool offline) {
		Enter(limited, offline);
		Assert.Equal(GC.c_disable, GCM.uis_fever.color);
		Assert.False(GCM.ts_fever.enabled);

		string output = Player.Run("click VideoBtn");
		Assert.Contains("Sound: error", output);
		Assert.False(Pop.activeSelf);
		Player.Run("wait 1.5");
		Assert.False(GC.isInFeverMode());
	}

	[Fact]
	public void BackOutsideFeverLoadsTheMainScene() {
		Enter();
		Assert.Contains("Sound: click", Player.Run("click BackBtn"));
		Player.Run("wait 0.1");
		Assert.Equal("CapsuleToy_Main", Application.loadedLevelName);
		// Nothing from the machine scene survives the load.
		Assert.Null(Object.FindObjectOfType(typeof(GenCoinMachineController)));
	}
}
