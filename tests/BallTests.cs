/*
 * Plays the capsule-toy ball game through the scene player: enter from the main scene, bet an
 * owned character, pay, let the launcher swing, tap and confirm the reward, while checking coins,
 * owned characters, the slots and the result view. The static helpers run in order: Enter boots
 * and opens the scene, Choose picks the bet, and PlayUntilLanded plays one round up to the shown
 * result and returns the slot hit. Several tests force the outcome through the game's
 * d_b_testReward and d_testReward fields. One test builds the scene on its own, and one drives the
 * editor context menus and the tween setup directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BallTests {
	static GameController GC { get { return GameController.GetInstance(); } }

	static BallGameController Game { get { return BallGameController.Instance; } }

	static BallGameViewController View { get { return BallGameViewController.Instance; } }

	static int Coins { get { return GC.currentPlayerData.coin; } }

	/// <summary>
	/// Boots with the given copies of c01 owned, then opens the ball game from the main view's button.
	/// </summary>
	static void Enter(int owned = 1) {
		Player.Start();
		Player.Run("wait 0.2");
		// Each call gives one more copy of c01; the tests later count the copies with
		// checkOwnedCachpon.
		for (int i = 0; i < owned; i++) GC.getCachapon("c01");
		Player.Run("click BallGameBtn");
		// Half a second covers the scene load, and the scene name check fails at once if the
		// button did not change scenes.
		Player.Run("wait 0.5");
		Assert.Equal("CapsuleToy_BallGame", Application.loadedLevelName);
	}

	static void Choose() {
		Player.Run("click BetChar");
		// Slot0 is the first bet slot; the tests expect c01 there, the only character owned.
		Player.Run("click Slot0");
		Player.Run("wait 0.1");
	}

	/// <summary>
	/// OK, the opening until the launcher swings, a tap, and the flight to the frame the ball enters a hole, then the
	/// result's light and fade-in; returns the slot.
	/// </summary>
	static int PlayUntilLanded() {
		Player.Run("click OkBtn");
		// Four seconds cover the opening, and by then the launcher must be swinging.
		Player.Run("wait 4");
		Assert.Equal(BallGameController.State.MovingLauncher, Game.state);
		// Two readings 0.3 s apart must differ, which shows the launcher moves before the tap.
		float before = View.ballLauncher.trans_body.eulerAngles.z;
		Player.Run("wait 0.3");
		float angle = View.ballLauncher.trans_body.eulerAngles.z;
		Assert.NotEqual(before, angle);
		// Euler z comes back in 0 to 360, so 350 becomes -10 and the sign gives the side the
		// launcher points to.
		if (angle > 180) angle -= 360;

		string run = Player.Run("tap");
		// Steps of 0.017 s, about one frame at 60 fps, for at most 300 steps (about 5.1 s); the
		// log of every step is kept so the slot line is caught.
		for (int i = 0; i < 300 && Game.state != BallGameController.State.End; i++) run += Player.Run("wait 0.017");
		Assert.Equal(BallGameController.State.End, Game.state);
		// The extra 0.4 s lets the slot light and the result's fade-in start.
		Player.Run("wait 0.4");
		// The slot is the digit after "- BALL - slot " in the flight's log, so "- BALL - slot 5"
		// gives 5.
		int slot = int.Parse(Regex.Match(run, @"- BALL - slot (\d)").Groups[1].Value);
		// The ball really lies in the hole whose trigger reported.
		GameObject ball = Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<Ball>() != null);
		// 0.9 is the allowed x distance between the ball and the trigger of its hole.
		Assert.True(Mathf.Abs(ball.transform.position.x - View.ballTriggers[slot].transform.position.x) < 0.9f);
		// Fired along the launcher: turned to the left (negative angle) it lands left of the middle hole.
		Assert.Equal(angle > 0, slot > 3);
		return slot;
	}

	static void Confirm() {
		Player.Run("wait 1.1");
		Player.Run("click ConfirmBtn");
		Player.Run("wait 1");
	}

	[Fact]
	public void ARoundPaysFillsTheSlotsAndGivesTheRewardOfTheSlotHit() {
		Enter();
		BallStartView start = View.ballStartView;
		// OK stays off until a character is bet, and clicking it now leaves the state at Begin.
		Assert.False(start.col_ok.enabled);
		Player.Run("click OkBtn");
		Assert.Equal(BallGameController.State.Begin, Game.state);

		Choose();
		Assert.Equal("icon_unlocked_c01", start.spr_char.spriteName);
		Assert.True(start.col_ok.enabled);
		Assert.False(View.go_book.activeSelf);
		// One coin short of the price, OK is off until the balance changes back.
		GC.usedCoin(Coins - GC.eachBallPrice + 1);
		Assert.False(start.col_ok.enabled);
		GC.addCoin(1, true, false);
		Assert.True(start.col_ok.enabled);

		int coins = Coins;
		Player.Run("click OkBtn");
		// Paying takes exactly the ball price.
		Assert.Equal(coins - GC.eachBallPrice, Coins);
		// No way back while the round is under way.
		Player.Run("click BallGameBackBtn");
		// The back click is ignored, and the seven slots hold the normal reward set in some order.
		Assert.Equal(Game.l_normalRewardSet.OrderBy(r => r), Game.l_rewards.OrderBy(r => r));

		int slot = PlayUntilLanded();
		// Loss slots have their icon hidden, and every other slot but the one hit shows the sprite
		// named for its reward. The hit slot is skipped because its icon moves to the result view.
		for (int i = 0; i < 7; i++) {
			UISprite icon = View.ballSlot.spr_slots[i];
			if (Game.l_rewards[i] == BallGameReward.Loss) Assert.False(icon.gameObject.activeSelf);
			else if (i != slot) Assert.Equal(View.l_rewardSprNames[(int)Game.l_rewards[i]], icon.spriteName);
		}
		BallGameReward reward = Game.l_rewards[slot];
		Assert.Equal(reward, Game.currentReward);
		Assert.True(View.ballSlot.spr_lights[slot].gameObject.activeSelf);
		Assert.True(View.ballRewardView.parent.activeSelf);

		coins = Coins;
		// Confirm responds only after the lock that follows the fade-in, tested on its own below.
		Player.Run("wait 1.1");
		Player.Run("click ConfirmBtn");
		int gain = reward == BallGameReward.Gain_1000 ? 1000 : reward == BallGameReward.Gain_500 ? 500 : 0;
		Assert.Equal(coins + gain, Coins);
		// The bet character is used up whatever the reward.
		Assert.Equal(0, GC.checkOwnedCachpon("c01"));

		// The next round opens with no character left to bet.
		Player.Run("wait 1");
		// A second later the game is back at Begin, and with no c01 left OK stays off.
		Assert.Equal(BallGameController.State.Begin, Game.state);
		Assert.True(start.parent.activeSelf);
		Assert.False(View.ballRewardView.parent.activeSelf);
		Assert.False(start.col_ok.enabled);
		Player.Run("click BallGameBackBtn");
		Player.Run("wait 0.1");
		Assert.Equal("CapsuleToy_Main", Application.loadedLevelName);
	}

	[Fact]
	public void EachRewardIsAppliedAndTheBetCharacterRemoved() {
		// Four copies pay for the four rounds; Choose runs once, and the bet it sets has to hold
		// for every round.
		Enter(4);
		Choose();
		foreach (BallGameReward reward in new[] { BallGameReward.Gain_1000, BallGameReward.Gain_500, BallGameReward.New, BallGameReward.Loss }) {
			// Set before each round's OK, so that round ends on the chosen reward.
			Game.d_b_testReward = true;
			Game.d_testReward = reward;
			int owned = GC.checkOwnedCachpon("c01");
			PlayUntilLanded();
			BallRewardView rv = View.ballRewardView;
			// Exactly one of the loss, gain and new parts of the result view is on.
			Assert.Equal(reward == BallGameReward.Loss, rv.go_loss.activeSelf);
			Assert.Equal(reward == BallGameReward.Gain_1000 || reward == BallGameReward.Gain_500, rv.go_gain.activeSelf);
			Assert.Equal(reward == BallGameReward.New, rv.go_new.activeSelf);
			string newChar = Game.s_rewardChar;
			if (reward == BallGameReward.New) {
				// A new character is only announced at this point; it becomes owned once the
				// reward is confirmed.
				Assert.Equal(0, GC.checkOwnedCachpon(newChar));
				Assert.Equal("icon_unlocked_" + newChar, rv.spr_new.spriteName);
				Assert.Equal(Localization.Get(GC.getCachaponName(newChar)) + "!", rv.lbl_new.text);
			} else if (reward != BallGameReward.Loss) {
				Assert.Equal(reward == BallGameReward.Gain_1000 ? "1000" : "500", rv.lbl_gainValue.text);
			}

			Player.Run("wait 1.1");
			// The slot's icon has flown to the result's spot.
			if (reward != BallGameReward.Loss) Assert.Equal(rv.parent.transform.Find("RewardSpot").position, rv.spr_reward.transform.position);
			int coins = Coins;
			Player.Run("click ConfirmBtn");
			// Coins rise by 1000, 500 or nothing, and each round takes one copy of c01.
			Assert.Equal(coins + (reward == BallGameReward.Gain_1000 ? 1000 : reward == BallGameReward.Gain_500 ? 500 : 0), Coins);
			Assert.Equal(owned - 1, GC.checkOwnedCachpon("c01"));
			if (reward == BallGameReward.New) Assert.Equal(1, GC.checkOwnedCachpon(newChar));
			Player.Run("wait 1");
		}
	}

	[Fact]
	public void TheSceneAloneRunsInTestModeAndFinishesANewReward() {
		// As if the scene were opened alone: no GameController was ever made.
		Player.Start();
		Engine.Reset();
		// The boot's GameController singleton is cleared through reflection before the scene is
		// built by itself.
		typeof(GameController).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Player.Build("CapsuleToy_BallGame");
		Game.d_b_testReward = true;
		Game.d_testReward = BallGameReward.New;
		PlayUntilLanded();
		Assert.True(View.ballRewardView.go_new.activeSelf);
		Player.Run("wait 1.1");
		Player.Run("click ConfirmBtn");
		// Confirming reaches GotReward even though no boot made a GameController.
		Assert.Equal(BallGameController.State.GotReward, Game.state);
	}

	[Fact]
	public void ConfirmStaysLockedForTheWaitAfterTheFadeInStarts() {
		Enter();
		Choose();
		Game.d_b_testReward = true;
		Game.d_testReward = BallGameReward.Loss;
		// The fade-in starts 0.3 to 0.4 s after the ball lands, where PlayUntilLanded stops.
		PlayUntilLanded();
		// Right after PlayUntilLanded the confirm collider is off.
		Assert.False(View.ballRewardView.btn_confirm.collider.enabled);

		// A click 0.8 s later is still ignored: the state stays End and c01 is kept. By 1.05 s the
		// lock is over, and the click takes the bet.
		Player.Run("wait 0.8");
		Player.Run("click ConfirmBtn");
		Assert.Equal(BallGameController.State.End, Game.state);
		Assert.Equal(1, GC.checkOwnedCachpon("c01"));

		Player.Run("wait 0.25");
		Assert.True(View.ballRewardView.btn_confirm.collider.enabled);
		Player.Run("click ConfirmBtn");
		Assert.Equal(BallGameController.State.GotReward, Game.state);
		Assert.Equal(0, GC.checkOwnedCachpon("c01"));
	}

	[Fact]
	public void RepeatedExtraRewardsNeverTakeTheLastSetAgain() {
		Enter();
		List<List<BallGameReward>> sets = new List<List<BallGameReward>> { Game.l_extraRewardSet1, Game.l_extraRewardSet2, Game.l_extraRewardSet3, Game.l_extraRewardSet4 };
		// setOf compares a list with each set, ignoring order, and gives the index of the set it
		// matches, or -1 if it matches none.
		System.Func<List<BallGameReward>, int> setOf = l => sets.FindIndex(s => s.OrderBy(r => r).SequenceEqual(l.OrderBy(r => r)));
		// The first draw passes false and only sets the starting value of last; the 60 draws after
		// it pass true.
		int last = setOf(Game.GenerateExtraRewards(false));
		HashSet<int> seen = new HashSet<int>();
		HashSet<string> orders = new HashSet<string>();
		for (int i = 0; i < 60; i++) {
			List<BallGameReward> rewards = Game.GenerateExtraRewards(true);
			int set = setOf(rewards);
			// No draw may repeat the set drawn just before it, and across 60 draws all four sets
			// must appear.
			Assert.NotEqual(last, set);
			seen.Add(set);
			orders.Add(string.Join(",", rewards));
			last = set;
		}
		Assert.Equal(4, seen.Count);
		// Each draw is shuffled, so a set comes in more than one order.
		Assert.True(orders.Count > seen.Count);
	}

	[Fact]
	public void ContextMenusOfLauncherAndAnimationsRun() {
		Enter();
		Transform body = View.ballLauncher.trans_body;
		// Activate swings the body, Deactivate freezes it at its current angle and Reset brings it
		// back to 0.
		Player.Run("menu BallLauncher Activate");
		Player.Run("wait 0.5");
		float swung = body.eulerAngles.z;
		Assert.NotEqual(0f, swung);
		Player.Run("menu BallLauncher Deactivate");
		Player.Run("wait 0.5");
		Assert.Equal(swung, body.eulerAngles.z);
		Player.Run("menu BallLauncher Reset");
		Assert.Equal(0f, body.eulerAngles.z);

		UISprite[] icons = View.ballSlot.spr_slots;
		Player.Run("menu BallAnimations 2. Play Icon Fade In (delay 2 secs)");
		// The fade-in keeps its 2 s delay: the icons are hidden at 1.9 s and fully shown, at alpha
		// 1 and scale 1, by 3.4 s.
		Player.Run("wait 1.9");
		Assert.All(icons, s => Assert.False(s.gameObject.activeSelf));
		Player.Run("wait 1.5");
		Assert.All(icons, s => Assert.True(s.gameObject.activeSelf && s.alpha == 1 && s.transform.localScale == Vector3.one));

		// A prompt of two tweens: each icon gets both, and both go with their clone.
		Kit.Tween(View.ballAnimations.twn_prompt_icon.target.gameObject.AddComponent<TweenAlpha>(), 0.5f);
		Player.Run("menu BallAnimations 6. Add Prompt Icons");
		Player.Run("wait 2.1");
		Assert.All(icons, s => Assert.Equal(UITweener.Style.Loop, s.GetComponent<TweenScale>().style));
		// trans_parent_runningTweens holds one child per icon while the prompt runs, and none
		// after it is removed.
		Assert.Equal(icons.Length, View.ballAnimations.trans_parent_runningTweens.childCount);
		Player.Run("menu BallAnimations 7. Remove Prompt Icons");
		Player.Run("wait 2.6");
		Assert.All(icons, s => Assert.Null(s.GetComponent<TweenScale>()));
		Assert.All(icons, s => Assert.Null(s.GetComponent<TweenAlpha>()));
		Assert.Equal(0, View.ballAnimations.trans_parent_runningTweens.childCount);

		Player.Run("menu BallAnimations 3. Play Starting (delay 2 secs)");
		Player.Run("wait 2.2");
		// The character shows by 2.2 s, and by 4.7 s it is gone along with the ball.
		Assert.True(View.tex_char.gameObject.activeSelf);
		Player.Run("wait 2.5");
		Assert.False(View.tex_char.gameObject.activeSelf);
		Assert.False(View.spr_ball.gameObject.activeSelf);

		Player.Run("menu BallAnimations 4. Play Get Reward");
		UISprite reward = View.ballRewardView.spr_reward;
		// Get Reward copies the first icon's sprite to the reward sprite and hides that icon.
		Assert.Equal(icons[0].spriteName, reward.spriteName);
		Assert.False(icons[0].gameObject.activeSelf);
		Player.Run("wait 3");

		Player.Run("menu BallAnimations 5. Play Icon Fade Out (delay 2 secs)");
		Player.Run("wait 2.6");
		// The fade-out leaves every icon hidden within 2.6 s.
		Assert.All(icons, s => Assert.False(s.gameObject.activeSelf));
	}
}
