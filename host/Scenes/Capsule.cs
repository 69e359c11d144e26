// Scene parts for the capsule draw: the kept AudioSet (init); the main view's back button, the machine with its coin
// and debug buttons, and the result page (main).
using UnityEngine;

public static class Capsule {
	/// <summary>
	/// AudioSet with a clip for every sound in Resources/Audio, named after its file.
	/// </summary>
	[Scene("init")]
	static void Init() {
		AudioSet audioSet = Kit.Fill(Kit.Add<AudioSet>("AudioSet"));
		foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Audio")) {
			AudioProfile ap = new AudioProfile();
			ap.name = clip.name;
			ap.clip = clip;
			audioSet.list_audioProfile.Add(ap);
		}
		audioSet.gameObject.AddComponent<DontDestroy>();
	}

	[Scene("CapsuleToy_Main")]
	static void Main() {
		GameViewController gvc = Kit.Add<GameViewController>("GameView");
		gvc.uis_back = Kit.Add<UISprite>("BackBtn", gvc.gameObject);
		gvc.uis_back.spriteName = "btn_back";
		gvc.collider_back = gvc.uis_back.gameObject.AddComponent<BoxCollider>();

		CachaponController cc = Machine();
		DebugBtns(cc);
		ResultView();
	}

	/// <summary>
	/// The machine: CachaBtn (pressed to fill the bar, clicked to play the release), the Ball (pressed to collect),
	/// the coin buttons CoinBtn and SpCoinBtn, the bar and the price.
	/// </summary>
	static CachaponController Machine() {
		CachaponController cc = Kit.Add<CachaponController>("Cachapon");
		GameObject go = cc.gameObject;
		cc.uiSlider_cachaBar = new UISlider[] { Kit.Add<UISlider>("CachaBar", go) };
		cc.enableColor = Color.white;
		cc.disableColor = Color.gray;
		cc.ballColor = new string[] { "ball_red", "ball_blue", "ball_green", "ball_yellow" };
		cc.specialBall = "ball_gold";

		UISprite machine = Kit.Sprite("CachaBtn", go, "cacha_btn");
		cc.collider_cachapon = machine.gameObject.AddComponent<BoxCollider>();
		CachaponBtn btn = Btn(machine.gameObject, cc, CachaponBtnType.Cachapon);
		btn.uis_root = machine;
		btn.unpressedName = "cacha_btn";
		btn.pressedName = "cacha_btn_pressed";
		cc.ts_cacha = Kit.Tween(machine.gameObject.AddComponent<TweenScale>(), 0.1f);
		cc.tp_cachaBtn = Kit.Tween(machine.gameObject.AddComponent<TweenPosition>(), 1f);
		cc.tp_cachaBtn.to = new Vector3(0, 10, 0);
		cc.animationCurve_cacheBtn = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		cc.go_normalCachaBtn = Kit.Sprite("NormalCachaBtn", machine.gameObject, "cacha_btn_normal").gameObject;
		cc.go_specialCachaBtn = Kit.Sprite("SpecialCachaBtn", machine.gameObject, "cacha_btn_special").gameObject;
		// Shown by the inserted coin's type only, as after a release.
		cc.go_normalCachaBtn.SetActive(false);
		cc.go_specialCachaBtn.SetActive(false);

		cc.uis_cahcaBall = Kit.Add<UISprite>("Ball", go);
		Btn(cc.uis_cahcaBall.gameObject, cc, CachaponBtnType.GetCacha);
		cc.animationC_idle = Clip("idle", WrapMode.Loop);
		cc.animationC_release = Clip("release", WrapMode.Once);
		cc.animation_cachaBall = cc.uis_cahcaBall.gameObject.AddComponent<Animation>();
		cc.animation_cachaBall.clip = cc.animationC_idle;
		cc.uiBtnPlayAnimation_cacha = machine.gameObject.AddComponent<UIPlayAnimation>();
		cc.uiBtnPlayAnimation_cacha.target = cc.animation_cachaBall;
		cc.uiBtnPlayAnimation_cacha.enabled = false;
		Kit.Wire(cc.uiBtnPlayAnimation_cacha.onFinished, cc, "ballReleased");

		cc.uis_coinBtn = CoinBtn("CoinBtn", cc, CachaponCoinType.Normal, out cc.uis_coinIcon, out cc.tc_coin);
		cc.uis_spCoinBtn = CoinBtn("SpCoinBtn", cc, CachaponCoinType.Special, out cc.uis_spCoinIcon, out cc.tc_spCoin);
		cc.uiLabel_Price = Kit.Add<UILabel>("PriceLabel", go);
		cc.as_source = go.AddComponent<AudioSource>();
		return cc;
	}

	static CachaponBtn Btn(GameObject go, CachaponController cc, CachaponBtnType type) {
		CachaponBtn btn = go.AddComponent<CachaponBtn>();
		btn.cachaponController = cc;
		btn.cachaponBtnType = type;
		return btn;
	}

	static UISprite CoinBtn(string name, CachaponController cc, CachaponCoinType type, out UISprite icon, out TweenColor tc) {
		UISprite sprite = Kit.Sprite(name, cc.gameObject, name == "CoinBtn" ? "btn_coin" : "btn_spCoin");
		CachaponCoinBtn btn = sprite.gameObject.AddComponent<CachaponCoinBtn>();
		btn.cachaponController = cc;
		btn.cachaponCoinType = type;
		icon = Kit.Sprite("Icon", sprite.gameObject, name == "CoinBtn" ? "icon_coin" : "icon_spCoin");
		tc = Kit.Tween(sprite.gameObject.AddComponent<TweenColor>(), 1f);
		tc.style = UITweener.Style.PingPong;
		tc.to = new Color(1f, 1f, 0.6f, 1f);
		return sprite;
	}

	static AnimationClip Clip(string name, WrapMode mode) {
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = 1f;
		clip.wrapMode = mode;
		return clip;
	}

	/// <summary>
	/// Debug buttons tuning the bar's drain, with the MaxLabel and MinLabel showing it.
	/// </summary>
	static void DebugBtns(CachaponController cc) {
		GameObject go = Kit.Obj("Debug");
		foreach (DebugBtnType type in new[] { DebugBtnType.DecreaseMax, DebugBtnType.IncreaseMax, DebugBtnType.DecreaseMin, DebugBtnType.IncreaseMin }) {
			DebugBtn btn = Kit.Add<DebugBtn>("Debug" + type, go);
			btn.debugBtnType = type;
			btn.cc = cc;
		}
		cc.uiLabel_max = Kit.Add<UILabel>("MaxLabel", go);
		cc.uiLabel_min = Kit.Add<UILabel>("MinLabel", go);
	}

	/// <summary>
	/// The result page (closed): the ball moves in and opens on the prize's texture and name; ResultCloseBtn closes it.
	/// </summary>
	static void ResultView() {
		GetCachaponViewController gcvc = Kit.Add<GetCachaponViewController>("ResultView");
		gcvc.go_root = Kit.Obj("ResultRoot", gcvc.gameObject);
		gcvc.uit_cachaponBg = Kit.Add<UITexture>("ResultBG", gcvc.go_root);
		gcvc.ts_cachaponBg = Kit.Tween(gcvc.uit_cachaponBg.gameObject.AddComponent<TweenScale>(), 0.5f);
		gcvc.uis_cachapon = Kit.Add<UISprite>("ResultBall", gcvc.go_root);
		gcvc.tp_cachapon = Kit.Tween(gcvc.uis_cachapon.gameObject.AddComponent<TweenPosition>(), 1f);
		gcvc.tp_cachapon.from = new Vector3(0, -300, 0);
		Kit.Wire(gcvc.tp_cachapon.onFinished, gcvc, "finishCachaponAnimatio");
		gcvc.uit_cachaponResult = Kit.Add<UITexture>("ResultTexture", gcvc.go_root);
		gcvc.ts_cachaponResult = Kit.Tween(gcvc.uit_cachaponResult.gameObject.AddComponent<TweenScale>(), 0.5f);
		gcvc.ts_cachaponResult.from = Vector3.zero;
		Kit.Wire(gcvc.ts_cachaponResult.onFinished, gcvc, "finishResult");
		gcvc.uis_labelBG = Kit.Sprite("ResultLabelBG", gcvc.go_root, "result_label_bg");
		gcvc.uiLabel_cachaponName = Kit.Add<UILabel>("ResultName", gcvc.go_root);
		MatchWIdgetDepth nameDepth = gcvc.uiLabel_cachaponName.gameObject.AddComponent<MatchWIdgetDepth>();
		nameDepth.targetWidget = gcvc.uis_labelBG;
		nameDepth.selfWidget = gcvc.uiLabel_cachaponName;
		nameDepth.offset = 1;
		gcvc.ps_open = Kit.Add<ParticleSystem>("OpenEffect", gcvc.go_root);
		// The particles draw above the result's widgets.
		gcvc.ps_open.gameObject.AddComponent<SetRenderQueue>().renderQueue = 3100;
		gcvc.ps_open.playOnAwake = false;
		gcvc.ps_open.loop = false;
		Kit.Add<GetCachponViewBtn>("ResultCloseBtn", gcvc.go_root).getCachaponViewController = gcvc;

		// Shown by playResult, hidden again on close.
		gcvc.uit_cachaponBg.enabled = false;
		gcvc.uit_cachaponResult.enabled = false;
		gcvc.uis_labelBG.enabled = false;
		gcvc.uiLabel_cachaponName.enabled = false;
		gcvc.go_root.SetActive(false);
	}
}
