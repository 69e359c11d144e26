using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CoinTests {
	static GameController GC { get { return GameController.GetInstance(); } }

	static int Coin { get { return GC.currentPlayerData.coin; } }

	static CoinBarViewController Bar { get { return CoinBarViewController.GetInstance(); } }

	static void Boot(string saveDir = null) {
		Player.Start(saveDir);
		Player.Run("wait 0.1");
	}

	[Fact]
	public void DefaultsLoadAndDebugButtonsAddAndReduce() {
		Boot();
		Assert.Equal(300, Coin);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "currencySetting.xml")));

		Player.Find("CurrencySystem").GetComponent<CurrencySystem>().useDebugMode = true;
		int changes = 0;
		Action count = () => changes++;
		GameController.OnCoinGened += count;
		try {
			// Short of 500: refused, nothing changes and no event.
			Player.Run("gui -B.Coin");
			Player.Run("wait 0.1");
			Assert.Equal(300, Coin);
			Assert.Equal(0, changes);

			Player.Run("gui +B.Coin");
			Player.Run("wait 0.1");
			Assert.Equal(800, Coin);
			Player.Run("gui -B.Coin");
			Player.Run("wait 0.1");
			Assert.Equal(300, Coin);
			Assert.Equal(2, changes);
			Assert.False(GC.usedCoin(301));
			Assert.Equal(300, Coin);
		} finally {
			GameController.OnCoinGened -= count;
		}
	}

	[Fact]
	public void BalanceAndTimeAwaySurviveRestart() {
		string dir = Path.Combine(Path.GetTempPath(), "coins-" + Guid.NewGuid().ToString("N"));
		Boot(dir);
		GC.usedCoin(100);
		Assert.False(GC.removeCachapon("c02"));
		GC.sellCachapon("c02");
		Assert.Equal(200, Coin);

		Boot(dir);
		Assert.Equal(200, Coin);

		// 25 s away with a 10 s period: the due coin and two more.
		GC.currentPlayerData.nextGetCoinTime = DateTime.Now.AddSeconds(-25);
		GameData.GetInstance().save();
		Boot(dir);
		Assert.Equal(203, Coin);

		// Away long enough for thousands of coins: regeneration stops at the limit.
		GC.currentPlayerData.nextGetCoinTime = DateTime.Now.AddDays(-1);
		GameData.GetInstance().save();
		Boot(dir);
		Assert.Equal(GC.limitCoin, Coin);

		// A day spent at the limit (the due time saved before it), then a spend: no coin comes for that day.
		GC.currentPlayerData.nextGetCoinTime = DateTime.Now.AddDays(-1);
		GameData.GetInstance().save();
		Player.Run("wait 0.1");
		GC.usedCoin(100);
		Boot(dir);
		Assert.Equal(GC.limitCoin - 100, Coin);

		// A saved balance that lacks the coin currency starts it at 0.
		File.WriteAllText(Path.Combine(dir, "currencySetting.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<dictionary>\n</dictionary>\n");
		Boot(dir);
		Assert.Equal(0, Coin);
		GC.addCoin(5, true, false);
		Assert.Equal(5, Coin);
	}

	[Fact]
	public void CoinBarShowsBalanceRefillAndMax() {
		Boot();
		Player.Run("wait 2.4");
		Assert.Equal("300", Bar.uiLabel_coin.text);
		Assert.InRange(Bar.uiSlider_Progress.value, 0.2f, 0.3f);
		Assert.False(Bar.uiLabel_max.enabled);

		GC.usedCoin(300);
		Player.Run("wait 1");
		Assert.Equal("0", Bar.uiLabel_coin.text);

		GC.addCoin(1234, true, false);
		Player.Run("wait 1");
		Assert.Equal("1,234", Bar.uiLabel_coin.text);
		Assert.True(Bar.uiLabel_max.enabled);
		Assert.Equal(1f, Bar.uiSlider_Progress.value);
		Assert.Contains("CoinBar/uiLabel_coin: label \"1,234\"", Player.Run("show"));
	}

	[Fact]
	public void CoinsRegenerateUnderTheLimitOnly() {
		Player.Start();
		Player.Run("wait " + GC.regenerateCoinSec);
		Assert.Equal(301, Coin);
		Assert.Equal("301", Bar.uiLabel_coin.text);

		// Regeneration caps at the limit; rewards go past it.
		GC.addCoin(GC.limitCoin, true, true);
		Assert.Equal(GC.limitCoin, Coin);
		GC.addCoin(1, true, false);
		Player.Run("wait " + GC.regenerateCoinSec * 2);
		Assert.Equal(GC.limitCoin + 1, Coin);
		Assert.Equal(1f, Bar.uiSlider_Progress.value);
	}
}
