// Scene parts for the coins: the kept CurrencySystem, GameData and GameController (init), and the coin bar (main).
using UnityEngine;

public static class Coins {
	[Scene("init")]
	static void Init() {
		Kit.Add<CurrencySystem>("CurrencySystem").useDebugMode = PlatformSettings.GetInstance().isDebug;
		GameObject go = Kit.Obj("GameController");
		go.AddComponent<GameData>();
		go.AddComponent<GameController>();
		go.AddComponent<DontDestroy>();
	}

	[Scene("CapsuleToy_Main")]
	static void MainScene() {
		CoinBar();
	}

	/// <summary>
	/// The coin bar with its label, max label, refill slider and tweens; any scene that shows the balance can add it.
	/// </summary>
	public static CoinBarViewController CoinBar(GameObject parent = null) {
		CoinBarViewController bar = Kit.Fill(Kit.Add<CoinBarViewController>("CoinBar", parent));
		bar.uiLabel_max.text = "MAX";
		Kit.Wire(bar.tt_coinIcon.onFinished, bar, "finishedCoinAnimation");
		return bar;
	}
}
