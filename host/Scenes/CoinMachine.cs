// Scene parts for the coin machine: its Back, GenCoin and Video buttons, the coin views, the fever countdown, the coin
// bar and the pop-up (CapsuleToy_CoinMachine); the button on the main scene that opens it.
using UnityEngine;

public static class CoinMachine {
	[Scene("CapsuleToy_Main")]
	static void MainScene() {
		// Like the machine view's back button, it leaves only while the machine waits for a coin.
		Kit.OnClick(Kit.Add<UISprite>("CoinMachineBtn").gameObject, () => {
			if (GameViewController.GetInstance().collider_back.enabled)
				SceneLoader.LoadScene(SwitchProjectController.GetInstance().getProjectTitle(PlatformSettings.currentPlatform.bundleID, "genCoin"));
		});
	}

	/// <summary>
	/// BackBtn, GenCoinBtn (whose click also closes the ready prompt) and VideoBtn (pulsing while fever can be asked),
	/// the CoinEffect particle, the coin views in CoinPool, the CountDown, the CoinBar and the PopUp.
	/// </summary>
	[Scene("CapsuleToy_CoinMachine")]
	static void Build() {
		GenCoinMachineController gcm = Kit.Add<GenCoinMachineController>("GenCoinMachine");
		GameObject go = gcm.gameObject;
		gcm.countDownController = CountDown(go);
		gcm.uis_back = Btn("BackBtn", gcm, GenCoinMachineBtnType.Back);
		UISprite genCoin = Btn("GenCoinBtn", gcm, GenCoinMachineBtnType.GenCoin);
		Kit.Wire(genCoin.gameObject.AddComponent<UIButton>().onClick, gcm.countDownController, "startCountDown");
		gcm.uis_fever = Btn("VideoBtn", gcm, GenCoinMachineBtnType.Video);
		gcm.ts_fever = Kit.Tween(gcm.uis_fever.gameObject.AddComponent<TweenScale>(), 0.5f);
		gcm.ts_fever.style = UITweener.Style.PingPong;
		gcm.ts_fever.to = new Vector3(1.1f, 1.1f, 1f);
		gcm.ps_coin = Kit.Add<ParticleSystem>("CoinEffect", go);
		gcm.ps_coin.playOnAwake = false;
		gcm.ps_coin.loop = false;

		gcm.go_pool = Kit.Obj("CoinPool", go);
		Transform to = Kit.Obj("CoinTo", gcm.go_pool).transform;
		to.localPosition = new Vector3(0, 100, 0);
		for (int i = 0; i < 3; i++) {
			GenedCoinView view = Kit.Add<GenedCoinView>("Coin" + i, gcm.go_pool);
			view.controller = gcm;
			view.gameObject.AddComponent<UISprite>().spriteName = "coin";
			view.tt_coin = Kit.Tween(view.gameObject.AddComponent<TweenTransform>(), 0.5f);
			view.tt_coin.to = to;
			view.ta_coin = Kit.Tween(view.gameObject.AddComponent<TweenAlpha>(), 0.5f);
			view.ta_coin.to = 0;
			Kit.Wire(view.tt_coin.onFinished, view, "finished");
		}

		Coins.CoinBar(go);
		PopUp(go);
	}

	static UISprite Btn(string name, GenCoinMachineController gcm, GenCoinMachineBtnType type) {
		UISprite sprite = Kit.Add<UISprite>(name, gcm.gameObject);
		sprite.spriteName = "btn_" + type;
		GenCoinMachineBtn btn = sprite.gameObject.AddComponent<GenCoinMachineBtn>();
		btn.genCoinMachineController = gcm;
		btn.genCoinMachineBtnType = type;
		return sprite;
	}

	/// <summary>
	/// The CountDownPanel (slides from Hidden to Shown) with its CountDownLabel, CountDownSlider and FeverEffect; the
	/// ReadyLabel and FinishLabel grow in and shrink out.
	/// </summary>
	static CountDownController CountDown(GameObject parent) {
		CountDownController cd = Kit.Add<CountDownController>("CountDown", parent);
		cd.go_countDown = Kit.Obj("CountDownPanel", cd.gameObject);
		cd.tt_countDown = Kit.Tween(cd.go_countDown.AddComponent<TweenTransform>(), 0.3f);
		cd.tt_countDown.from = Kit.Obj("Hidden", cd.gameObject).transform;
		cd.tt_countDown.from.localPosition = new Vector3(0, 300, 0);
		cd.tt_countDown.to = Kit.Obj("Shown", cd.gameObject).transform;
		cd.uiLabel_coundDown = Kit.Add<UILabel>("CountDownLabel", cd.go_countDown);
		cd.tp_label = Kit.Tween(cd.uiLabel_coundDown.gameObject.AddComponent<TweenPosition>(), 0.2f);
		cd.tp_label.from = new Vector3(0, 10, 0);
		cd.uiSlider_progress = Kit.Add<UISlider>("CountDownSlider", cd.go_countDown);
		cd.ps_eff = Kit.Add<ParticleSystem>("FeverEffect", cd.go_countDown);
		cd.ps_eff.playOnAwake = false;

		cd.ts_clickToStart = Prompt("ReadyLabel", "Tap to start!", cd);
		cd.go_clickToStart = cd.ts_clickToStart.gameObject;
		Kit.Wire(cd.ts_clickToStart.onFinished, cd, "finishedReadyLabelAnimation");
		cd.ts_finished = Prompt("FinishLabel", "Finish!", cd);
		cd.go_finished = cd.ts_finished.gameObject;
		Kit.Wire(cd.ts_finished.onFinished, cd, "finishedFinishLabelAnimation");
		return cd;
	}

	static TweenScale Prompt(string name, string text, CountDownController cd) {
		UILabel label = Kit.Add<UILabel>(name, cd.gameObject);
		label.text = text;
		TweenScale ts = Kit.Tween(label.gameObject.AddComponent<TweenScale>(), 0.3f);
		ts.from = Vector3.zero;
		return ts;
	}

	/// <summary>
	/// The pop-up (closed) with its Message and the YesBtn and NoBtn, each with a Label.
	/// </summary>
	static void PopUp(GameObject parent) {
		PopUpViewController pop = Kit.Add<PopUpViewController>("PopUp", parent);
		pop.go_root = Kit.Obj("PopUpRoot", pop.gameObject);
		pop.uiLabel_message = Kit.Add<UILabel>("Message", pop.go_root);
		string[] names = { "Yes", "No" };
		pop.uiLabel_btns = new UILabel[names.Length];
		for (int i = 0; i < names.Length; i++) {
			PopUpBtn btn = Kit.Add<PopUpBtn>(names[i] + "Btn", pop.go_root);
			btn.popUpViewController = pop;
			btn.index = i;
			pop.uiLabel_btns[i] = Kit.Add<UILabel>("Label", btn.gameObject);
			pop.uiLabel_btns[i].text = names[i];
		}
	}
}
