/*
 * Drives the capsule machine through the Player harness, which boots the game, runs text commands
 * (click, press, key, wait) and returns their output. State is read back through controller
 * singletons. Each test inserts a coin, fills the bar with Fill and, where it needs a prize,
 * finishes with ReleaseAndShow. Boot with the same save directory restarts the game and reloads
 * what the earlier run saved. The tests cover the normal draw, the free special coin, refusals,
 * the debug drain tuning and the review prompt on close.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CapsuleTests {
	/// <summary>
	/// Each access fetches the singleton again, so after a second Boot these read the new run's
	/// instances rather than stale ones.
	/// </summary>
	static GameController GC { get { return GameController.GetInstance(); } }

	static CachaponController CC { get { return CachaponController.GetInstance(); } }

	static int Coin { get { return GC.currentPlayerData.coin; } }

	/// <summary>
	/// The result view counts as open while its root object is active.
	/// </summary>
	static bool ResultOpen { get { return GetCachaponViewController.GetInstance().go_root.activeSelf; } }

	static void Boot(string saveDir = null) {
		// The 0.2 s wait lets start-up finish before any test reads state.
		Player.Start(saveDir);
		Player.Run("wait 0.2");
	}

	static void Fill() {
		// Fifteen presses outrun the bar's drain; every caller then expects ReleasingCachapon.
		for (int i = 0; i < 15; i++) Player.Run("press CachaBtn");
	}

	/// <summary>
	/// From a ball just released by a full bar: the machine's release animation, then the reveal after 3 s.
	/// </summary>
	static void ReleaseAndShow() {
		Player.Run("click CachaBtn");
		Player.Run("wait 1.1");
		// Checking the state before the 3 s wait separates a failed release from a failed reveal.
		Assert.Equal(CachaponState.ReleasedCachapon, CC.getCurrentState());
		Player.Run("wait 3");
	}

	[Fact]
	public void NormalDrawGivesSavedPrizeAndClosesBackToWaiting() {
		// A fresh directory per run means the second Boot below can only find the prize this test
		// saved.
		string dir = Path.Combine(Path.GetTempPath(), "capsule-" + Guid.NewGuid().ToString("N"));
		Boot(dir);
		GameViewController gvc = GameViewController.GetInstance();
		Assert.True(gvc.collider_back.enabled);

		Player.Run("click CoinBtn");
		// From the default 300, one coin costs 100, leaving 200.
		Assert.Equal(200, Coin);
		Assert.Equal(CachaponState.NormalCoin, CC.getCurrentState());
		// While a coin is in, the back collider is off and drawn in the disabled colour, so the
		// view cannot be left.
		Assert.False(gvc.collider_back.enabled);
		Assert.Equal(GC.c_disable, gvc.uis_back.color);

		// The bar drains between presses.
		for (int i = 0; i < 5; i++) Player.Run("press CachaBtn");
		float filled = CC.uiSlider_cachaBar[0].value;
		Assert.True(filled > 0.3f);
		Player.Run("wait 0.1");
		// The drain is 0.007 per frame at the default speeds and 0.1 s is six frames, so the bar
		// drops by 6 × 0.007 = 0.042, compared to four decimals.
		Assert.Equal(filled - 6 * 0.007f, CC.uiSlider_cachaBar[0].value, 4);

		Fill();
		Assert.Equal(CachaponState.ReleasingCachapon, CC.getCurrentState());
		string ball = CC.getCurrentBallColor();
		Assert.Contains(ball, CC.ballColor);
		string id = CC.getCurrentCachaponID();
		Assert.NotNull(GC.list_cachaProfile.Find(p => p.ID == id));

		ReleaseAndShow();
		GetCachaponViewController view = GetCachaponViewController.GetInstance();
		Assert.True(ResultOpen);
		Assert.Equal(CachaponState.ShowingCacha, CC.getCurrentState());
		Assert.Equal(ball, view.uis_cachapon.spriteName);
		// Ownership is already recorded when the reveal starts, before the prize art appears.
		Assert.Equal(1, GC.checkOwnedCachpon(id));

		Player.Run("wait 1.6");
		Assert.Equal("ui_item_" + id, view.uit_cachaponResult.mainTexture.name);
		Assert.Equal(Localization.Get(GC.getCachaponName(id)), view.uiLabel_cachaponName.text);
		// The label differs from the raw name key, which shows that the text went through
		// Localization.
		Assert.NotEqual(GC.getCachaponName(id), view.uiLabel_cachaponName.text);

		// Closing waits 2 s after the result tween; with one prize entry no review is asked.
		Player.Run("click ResultCloseBtn");
		// The first click comes before the result tween and the 2 s delay are over, so the view
		// stays open.
		Assert.True(ResultOpen);
		Player.Run("wait 2.5");
		Assert.DoesNotContain("ask for review", Player.Run("click ResultCloseBtn"));
		Assert.False(ResultOpen);
		Assert.Equal(CachaponState.WaitInsertCoin, CC.getCurrentState());
		Assert.True(gvc.collider_back.enabled);

		// Restarting on the same directory must find the prize in the saved data.
		Boot(dir);
		Assert.Equal(1, GC.checkOwnedCachpon(id));
	}

	[Fact]
	public void TheMachineViewIsLeftOnlyWhileItWaitsForACoin() {
		Boot();
		// With a coin in, the scene buttons do nothing: the scene stays, the state stays
		// NormalCoin and the 100 spent is not returned.
		Player.Run("click CoinBtn");
		Player.Run("click CoinMachineBtn");
		Player.Run("click BallGameBtn");
		Player.Run("wait 0.1");
		Assert.Equal("CapsuleToy_Main", Application.loadedLevelName);
		Assert.Equal(CachaponState.NormalCoin, CC.getCurrentState());
		Assert.Equal(200, Coin);
	}

	[Fact]
	public void GetCachaShowsAtOnceOnlyWhenReleasedAndGrantsOnce() {
		Boot();
		// Space taps the machine only once a coin is in.
		Player.Run("key Jump");
		// One frame (about 0.017 s) is enough for a tap to move the bar.
		Player.Run("wait 0.017");
		Assert.Equal(0f, CC.uiSlider_cachaBar[0].value);
		Player.Run("click CoinBtn");
		Player.Run("key Jump");
		Player.Run("wait 0.017");
		Assert.True(CC.uiSlider_cachaBar[0].value > 0.05f);
		// A press on the ball before it is released must neither show the result nor break the
		// fill that follows.
		Player.Run("press Ball");
		Fill();
		Player.Run("press Ball");
		Player.Run("click CachaBtn");
		Player.Run("wait 1.1");
		Assert.Equal(CachaponState.ReleasedCachapon, CC.getCurrentState());

		// In ReleasedCachapon a press on the ball opens the result at once, 0.1 s instead of the 3
		// s reveal.
		Player.Run("press Ball");
		Player.Run("wait 0.1");
		Assert.True(ResultOpen);
		Assert.Equal(CachaponState.ShowingCacha, CC.getCurrentState());
		// A second press while showing must not grant again: the single saved entry still has one
		// copy.
		Player.Run("press Ball");
		Player.Run("wait 3.5");
		Assert.Equal(1, Assert.Single(GameData.GetInstance().currentCachaponData).playerOwned);
	}

	[Fact]
	public void TooFewCoinsOnlyPlaysError() {
		Boot();
		// 300 − 250 leaves 50, below the 100 a coin costs, so the click only plays the error
		// sound.
		GC.usedCoin(250);
		Assert.Contains("Sound: error", Player.Run("click CoinBtn"));
		Assert.Equal(50, Coin);
		Assert.Equal(CachaponState.WaitInsertCoin, CC.getCurrentState());
	}

	[Fact]
	public void SpecialCoinIsFreeAndDrawsSpecialPrizeInSpecialBall() {
		Boot();
		// The special coin takes nothing from the 300 and swaps the normal machine button for the
		// special one.
		Player.Run("click SpCoinBtn");
		Assert.Equal(CachaponState.SpecialCoin, CC.getCurrentState());
		Assert.True(CC.go_specialCachaBtn.activeSelf);
		Assert.False(CC.go_normalCachaBtn.activeSelf);
		// No second coin while one is in.
		Player.Run("click CoinBtn");
		Assert.Equal(300, Coin);

		Fill();
		// A special draw always uses the special ball and picks from the special profile list, not
		// the normal one.
		Assert.Equal(CC.specialBall, CC.getCurrentBallColor());
		string id = CC.getCurrentCachaponID();
		Assert.NotNull(GC.list_spCachaProfile.Find(p => p.ID == id));
		ReleaseAndShow();
		Assert.Equal(1, GC.checkOwnedCachpon(id));
	}

	[Fact]
	public void DebugButtonsTuneDrainWithinBounds() {
		Boot();
		Player.Run("click DebugIncreaseMax");
		// One step is 0.001, so the default 0.007 becomes 0.008; the labels show three decimals.
		Assert.Equal(0.008f, CC.decreasingMaxSpeed, 5);
		Assert.Equal("0.008", CC.uiLabel_max.text);
		Assert.Equal("0.007", CC.uiLabel_min.text);

		// Min cannot pass max, max cannot go under min.
		for (int i = 0; i < 3; i++) Player.Run("click DebugIncreaseMin");
		// Three increases from 0.007 stop at 0.008 because min is clamped to max.
		Assert.Equal(0.008f, CC.decreasingMinSpeed, 5);
		Player.Run("click DebugDecreaseMax");
		// Max cannot drop below the current min of 0.008.
		Assert.Equal(0.008f, CC.decreasingMaxSpeed, 5);
		for (int i = 0; i < 10; i++) Player.Run("click DebugDecreaseMin");
		// Ten decreases from 0.008 stop at zero, and the label then reads "0".
		Assert.Equal(0f, CC.decreasingMinSpeed, 5);
		Assert.Equal("0", CC.uiLabel_min.text);
	}

	[Fact]
	public void ClosingWithFiveEntriesAsksForReview() {
		Boot();
		// Five distinct owned prizes before the draw, against one in the first test, are what turn
		// the review prompt on.
		foreach (string id in new[] { "c01", "c02", "c03", "c04", "c05" }) GC.getCachapon(id);
		Player.Run("click CoinBtn");
		Fill();
		ReleaseAndShow();
		// Four seconds covers the result tween and the 2 s close delay, so this single click
		// closes.
		Player.Run("wait 4");
		Assert.Contains("ask for review", Player.Run("click ResultCloseBtn"));
	}
}
