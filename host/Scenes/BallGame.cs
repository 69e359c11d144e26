// Scene parts for the ball mini-game: the ball game scene (the round's controllers, the launcher and the seven holes in
// world units, the start, tutorial and reward views, the animations' templates, the book in selection mode, the coin
// bar, a back button to the main scene), and the main view's BallGameBtn that loads it.
using System.Collections.Generic;
using UnityEngine;
using Elixis;

public static class BallGame {
	// Hole i is centred at (i - 3) x HoleWidth on the floor; the launcher hangs above the middle and fires downward.
	const float HoleWidth = 1.8f;
	const float HoleY = -3.5f;

	[Scene("CapsuleToy_Main")]
	static void Main() {
		GameObject buttonGroup = GameObject.Find("ButtonGroupPanel/Root");
		// Like the machine view's back button, it leaves only while the machine waits for a coin.
		Kit.OnClick(Kit.Sprite("BallGameBtn", buttonGroup, "btn_ballGame").gameObject, () => {
			if (GameViewController.GetInstance().collider_back.enabled) Load("ballGame");
		});
	}

	static void Load(string key) {
		SceneLoader.LoadScene(SwitchProjectController.GetInstance().getProjectTitle(PlatformSettings.GetCurrentPlatformInfo().bundleID, key));
	}

	/// <summary>
	/// The book is built first so it starts (and reads the collection) before the round's controller hides it.
	/// </summary>
	[Scene("CapsuleToy_BallGame")]
	static void Build() {
		UnvierseViewController uvc = Kit.Add<UnvierseViewController>("UnvierseViewController");
		uvc.unvierseViewClass = new UnvierseViewClass[] { View(UnvierseView.MainView), View(UnvierseView.Gallary) };
		GameObject bookPanel = Kit.Obj("BookPanel");
		CollectionViewController cvc = Collection.Book(bookPanel);
		Kit.OnClick(cvc.transform.Find("BookCloseBtn").gameObject, () => bookPanel.SetActive(false));

		Coins.CoinBar();
		Kit.Add<BallInfoController>("BallInfo");

		BallGameViewController vc = Kit.Add<BallGameViewController>("BallGameView");
		vc.go_book = bookPanel;
		vc.l_rewardSprNames = new List<string> { "", "ball_reward_1000", "ball_reward_500", "ball_reward_new" };

		BallGameController bgc = Kit.Add<BallGameController>("BallGameController");
		bgc.l_normalRewardSet = Rewards(1, 2, 1, 3);
		bgc.l_extraRewardSet1 = Rewards(2, 2, 1, 2);
		bgc.l_extraRewardSet2 = Rewards(1, 3, 1, 2);
		bgc.l_extraRewardSet3 = Rewards(1, 2, 2, 2);
		bgc.l_extraRewardSet4 = Rewards(0, 3, 2, 2);
		vc.ballGameController = bgc;
		// No way back while a round is under way: from OK until the confirm ends it.
		Kit.OnClick(Kit.Sprite("BallGameBackBtn", null, "btn_back").gameObject, () => {
			if (bgc.state == BallGameController.State.Begin) Load("main");
		});

		GameObject world = Kit.Obj("BallWorld");
		PhysicsMaterial2D material = new PhysicsMaterial2D("ballGame");
		material.bounciness = 0.2f;
		vc.ballLauncher = Launcher(world);
		vc.go_ball = BallPrefab(world, material);
		vc.ballSlot = Holes(world, material, out vc.ballTriggers);

		vc.ballStartView = StartView(vc);
		vc.ballTutorialView = TutorialView();
		vc.ballRewardView = RewardView(vc);

		GameObject startAnim = Kit.Obj("StartAnim");
		startAnim.transform.position = new Vector3(0, 2, 0);
		vc.tex_char = Kit.Add<UITexture>("StartChar", startAnim);
		vc.tex_char.transform.localPosition = new Vector3(-0.8f, 0, 0);
		vc.spr_ball = Kit.Sprite("StartBall", startAnim, "ball");
		vc.spr_ball.transform.localPosition = new Vector3(0.8f, 0, 0);
		vc.tex_char.gameObject.SetActive(false);
		vc.spr_ball.gameObject.SetActive(false);
		vc.ballAnimations = Animations(vc);
	}

	static UnvierseViewClass View(UnvierseView view) {
		UnvierseViewClass uvc = new UnvierseViewClass();
		uvc.unvierseView = view;
		uvc.component = new List<UnvierseViewComponentType>();
		return uvc;
	}

	static List<BallGameReward> Rewards(int gain1000, int gain500, int news, int losses) {
		List<BallGameReward> l = new List<BallGameReward>();
		for (int i = 0; i < gain1000; i++) l.Add(BallGameReward.Gain_1000);
		for (int i = 0; i < gain500; i++) l.Add(BallGameReward.Gain_500);
		for (int i = 0; i < news; i++) l.Add(BallGameReward.New);
		for (int i = 0; i < losses; i++) l.Add(BallGameReward.Loss);
		return l;
	}

	/// <summary>
	/// The launcher's body swings about (0, 6); the ball appears one unit down its axis and is pushed along it.
	/// </summary>
	static BallLauncher Launcher(GameObject world) {
		BallLauncher launcher = Kit.Fill(Kit.Add<BallLauncher>("BallLauncher", world));
		launcher.transform.position = new Vector3(0, 6, 0);
		launcher.curve_move = AnimationCurve.Linear(0, 0, 1, 1);
		launcher.f_impulse = 6;
		Kit.Sprite("LauncherBody", launcher.trans_body.gameObject, "ball_launcher");
		launcher.trans_force.parent = launcher.trans_body;
		launcher.trans_force.localPosition = Vector3.zero;
		launcher.trans_genBall.parent = launcher.trans_body;
		launcher.trans_genBall.localPosition = new Vector3(0, -1, 0);
		launcher.trans_left.localRotation = Quaternion.Euler(0, 0, -60);
		launcher.trans_right.localRotation = Quaternion.Euler(0, 0, 60);
		return launcher;
	}

	static GameObject BallPrefab(GameObject world, PhysicsMaterial2D material) {
		GameObject ball = Kit.Obj("Ball", world);
		ball.layer = LayerMask.NameToLayer("ball");
		ball.AddComponent<Ball>();
		ball.AddComponent<Rigidbody2D>();
		CircleCollider2D col = ball.AddComponent<CircleCollider2D>();
		col.radius = 0.3f;
		col.sharedMaterial = material;
		ball.AddComponent<UISprite>().spriteName = "ball";
		ball.SetActive(false);
		return ball;
	}

	/// <summary>
	/// Seven holes (Hole0..Hole6, left to right), each a trigger box with its icon and light, walled apart; side walls
	/// and a floor keep the ball in.
	/// </summary>
	static BallSlot Holes(GameObject world, PhysicsMaterial2D material, out BallTrigger[] triggers) {
		BallSlot slot = Kit.Add<BallSlot>("BallSlot", world);
		slot.spr_slots = new UISprite[7];
		slot.spr_lights = new UISprite[7];
		slot.trans_slots = new Transform[7];
		triggers = new BallTrigger[7];
		for (int i = 0; i < 7; i++) {
			BallTrigger trigger = Kit.Add<BallTrigger>("Hole" + i, slot.gameObject);
			trigger.i_slot = i;
			trigger.transform.position = new Vector3((i - 3) * HoleWidth, HoleY, 0);
			BoxCollider2D box = trigger.gameObject.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(HoleWidth - 0.2f, 1);
			triggers[i] = trigger;
			slot.trans_slots[i] = trigger.transform;
			slot.spr_slots[i] = Kit.Sprite("HoleIcon" + i, trigger.gameObject, "ball_reward_new");
			slot.spr_lights[i] = Kit.Sprite("HoleLight" + i, trigger.gameObject, "ball_light");
		}
		for (int i = 0; i < 6; i++) Wall("Divider" + i, world, material, new Vector3((i - 2.5f) * HoleWidth, HoleY + 0.25f, 0), new Vector2(0.2f, 1.5f));
		Wall("WallLeft", world, material, new Vector3(-3.5f * HoleWidth - 0.1f, 1, 0), new Vector2(0.2f, 12));
		Wall("WallRight", world, material, new Vector3(3.5f * HoleWidth + 0.1f, 1, 0), new Vector2(0.2f, 12));
		Wall("Floor", world, material, new Vector3(0, HoleY - 0.75f, 0), new Vector2(7 * HoleWidth + 0.4f, 0.5f));
		return slot;
	}

	static void Wall(string name, GameObject world, PhysicsMaterial2D material, Vector3 position, Vector2 size) {
		BoxCollider2D box = Kit.Add<BoxCollider2D>(name, world);
		box.transform.position = position;
		box.size = size;
		box.sharedMaterial = material;
	}

	/// <summary>
	/// StartPanel: the bet character (BetChar, clicked to choose), the price and OkBtn.
	/// </summary>
	static BallStartView StartView(BallGameViewController vc) {
		BallStartView view = Kit.Add<BallStartView>("BallStartView");
		view.parent = Panel("StartPanel", view.gameObject, out view.twn_open);
		view.s_defaultCharSprName = "icon_char_select";
		view.spr_char = Kit.Sprite("BetChar", view.parent, view.s_defaultCharSprName);
		view.spr_char.gameObject.AddComponent<BoxCollider>();
		Kit.OnClick(view.spr_char.gameObject, vc.ClickedChar);
		TweenScale prompt = Kit.Tween(view.spr_char.gameObject.AddComponent<TweenScale>(), 0.5f);
		prompt.to = new Vector3(1.1f, 1.1f, 1);
		prompt.style = UITweener.Style.PingPong;
		view.twn_charSelectPrompt = prompt;
		view.lbl_coins = Kit.Add<UILabel>("Price", view.parent);
		view.spr_coins = Kit.Sprite("PriceCoin", view.parent, "icon_coin");
		UISprite ok = Kit.Sprite("OkBtn", view.parent, "btn_ok");
		view.col_ok = ok.gameObject.AddComponent<BoxCollider>();
		view.btn_ok = Kit.OnClick(ok.gameObject, vc.ClickedOk);
		return view;
	}

	static BallTutorialView TutorialView() {
		BallTutorialView view = Kit.Add<BallTutorialView>("BallTutorialView");
		view.parent = Panel("TutorialPanel", view.gameObject, out view.twn_open);
		Kit.Add<UILabel>("TutorialLabel", view.parent).text = "Tap to launch the ball!";
		view.parent.SetActive(false);
		return view;
	}

	/// <summary>
	/// RewardPanel: the flying reward icon and its landing spot, the Loss, Gain and New groups, ConfirmBtn.
	/// </summary>
	static BallRewardView RewardView(BallGameViewController vc) {
		BallRewardView view = Kit.Add<BallRewardView>("BallRewardView");
		view.parent = Panel("RewardPanel", view.gameObject, out view.twn_fadeIn);
		view.spr_reward = Kit.Sprite("RewardIcon", view.parent, "");
		Kit.Obj("RewardSpot", view.parent).transform.localPosition = new Vector3(0, 1, 0);
		view.go_loss = Kit.Obj("Loss", view.parent);
		Kit.Add<UILabel>("LossLabel", view.go_loss).text = "No luck this time";
		view.go_gain = Kit.Obj("Gain", view.parent);
		Kit.Sprite("GainCoin", view.go_gain, "icon_coin");
		view.lbl_gainValue = Kit.Add<UILabel>("GainValue", view.go_gain);
		view.go_new = Kit.Obj("New", view.parent);
		view.spr_new = Kit.Sprite("NewIcon", view.go_new, "");
		view.lbl_new = Kit.Add<UILabel>("NewName", view.go_new);
		UISprite confirm = Kit.Sprite("ConfirmBtn", view.parent, "btn_ok");
		confirm.gameObject.AddComponent<BoxCollider>();
		view.btn_confirm = Kit.OnClick(confirm.gameObject, vc.ClickedConfirm);
		return view;
	}

	/// <summary>
	/// A panel (with its background) that a UIPlayTween on the view fades and scales in.
	/// </summary>
	static GameObject Panel(string name, GameObject view, out UIPlayTween tp) {
		GameObject panel = Kit.Sprite(name, view, "ball_panel_bg").gameObject;
		Kit.Tween(panel.AddComponent<TweenAlpha>(), 0.25f).from = 0;
		Kit.Tween(panel.AddComponent<TweenScale>(), 0.25f).from = new Vector3(0.8f, 0.8f, 1);
		tp = view.AddComponent<UIPlayTween>();
		tp.tweenTarget = panel;
		return panel;
	}

	/// <summary>
	/// The templates (inactive, under Templates) whose tweens the animations copy onto the real sprites, the opening's
	/// and the light's particles, and the preview objects of the ContextMenu items.
	/// </summary>
	static BallAnimations Animations(BallGameViewController vc) {
		BallAnimations anim = Kit.Add<BallAnimations>("BallAnimations");
		anim.trans_parent_runningTweens = Kit.Obj("RunningTweens", anim.gameObject).transform;
		GameObject templates = Kit.Obj("Templates", anim.gameObject);

		anim.twn_generate_icon = new BallAnimations.TWN_GENERATE_ICON();
		anim.twn_generate_icon.target = Template("GenerateIcon", templates, 0.3f, new Vector3(0, 0, 1), Vector3.one, 0, 1);
		anim.twn_generate_icon.f_intervalBetweenEachIcon = 0.1f;
		anim.twn_ungenerate_icon = new BallAnimations.TWN_UNGENERATE_ICON();
		anim.twn_ungenerate_icon.target = Template("UngenerateIcon", templates, 0.25f, Vector3.one, new Vector3(0, 0, 1), 1, 0);
		anim.twn_prompt_icon = new BallAnimations.TWN_PROMPT_ICON();
		anim.twn_prompt_icon.target = Kit.Obj("PromptIcon", templates).transform;
		Kit.Tween(anim.twn_prompt_icon.target.gameObject.AddComponent<TweenScale>(), 0.5f).to = new Vector3(1.2f, 1.2f, 1);

		// The character rises in, slides into the ball and shrinks; the ball drops in, bounces, and flies to the launcher.
		anim.twn_start = new BallAnimations.TWN_START();
		anim.twn_start.twn_start_fadeInChar = Template("FadeInChar", templates, 0.3f, new Vector3(0.6f, 0.6f, 1), Vector3.one, 0, 1);
		Move(anim.twn_start.twn_start_fadeInChar, 0.3f, new Vector3(-0.8f, -0.5f, 0), new Vector3(-0.8f, 0, 0));
		anim.twn_start.twn_start_fadeInBall = Template("FadeInBall", templates, 0.3f, Vector3.one, Vector3.one, 0, 1);
		Move(anim.twn_start.twn_start_fadeInBall, 0.3f, new Vector3(0.8f, 1, 0), new Vector3(0.8f, 0, 0));
		anim.twn_start.twn_start_MoveCharInBall = Template("MoveCharInBall", templates, 0.3f, Vector3.one, new Vector3(0.2f, 0.2f, 1), 1, 1);
		Move(anim.twn_start.twn_start_MoveCharInBall, 0.3f, new Vector3(-0.8f, 0, 0), new Vector3(0.8f, 0, 0));
		anim.twn_start.ps_start_MoveCharInBall = Particles("CharInBallParticles", vc.spr_ball.gameObject);
		anim.twn_start.twn_start_BallBounce = Template("BallBounce", templates, 0.4f, new Vector3(1.3f, 1.3f, 1), Vector3.one, 1, 1);
		anim.twn_start.twn_start_BallBounce.GetComponent<TweenScale>().method = UITweener.Method.BounceOut;
		anim.twn_start.twn_start_MoveBallToLog = Template("MoveBallToLog", templates, 0.4f, Vector3.one, new Vector3(0.5f, 0.5f, 1), 1, 1);
		Move(anim.twn_start.twn_start_MoveBallToLog, 0.4f, new Vector3(0.8f, 0, 0), new Vector3(0, 3, 0));

		anim.twn_light = new BallAnimations.TWN_LIGHT();
		anim.twn_light.trans_light = Template("Light", templates, 0.3f, new Vector3(1.5f, 1.5f, 1), Vector3.one, 0, 1);
		anim.twn_light.ps_light = Particles("LightParticles", anim.gameObject);

		anim.twn_reward = new BallAnimations.TWN_REWARD();
		anim.twn_reward.trans_target = Kit.Obj("Reward", templates).transform;
		anim.twn_reward.twn = Kit.Tween(anim.twn_reward.trans_target.gameObject.AddComponent<TweenTransformVariant>(), 0.5f);
		anim.twn_reward.twn.to = vc.ballRewardView.parent.transform.Find("RewardSpot");
		templates.SetActive(false);

		anim.d_sprs = vc.ballSlot.spr_slots;
		anim.d_trans = vc.ballSlot.trans_slots;
		anim.d_char = vc.tex_char;
		anim.d_ball = vc.spr_ball;
		anim.d_light = vc.ballSlot.spr_lights[0];
		anim.d_rewardSrc = vc.ballSlot.spr_slots[0];
		anim.d_reward = vc.ballRewardView.spr_reward;
		return anim;
	}

	static Transform Template(string name, GameObject parent, float duration, Vector3 scaleFrom, Vector3 scaleTo, float alphaFrom, float alphaTo) {
		GameObject go = Kit.Obj(name, parent);
		TweenScale ts = Kit.Tween(go.AddComponent<TweenScale>(), duration);
		ts.from = scaleFrom;
		ts.to = scaleTo;
		TweenAlpha ta = Kit.Tween(go.AddComponent<TweenAlpha>(), duration);
		ta.from = alphaFrom;
		ta.to = alphaTo;
		return go.transform;
	}

	static void Move(Transform template, float duration, Vector3 from, Vector3 to) {
		TweenPosition tp = Kit.Tween(template.gameObject.AddComponent<TweenPosition>(), duration);
		tp.from = from;
		tp.to = to;
	}

	static ParticleSystem Particles(string name, GameObject parent) {
		ParticleSystem ps = Kit.Add<ParticleSystem>(name, parent);
		ps.transform.localPosition = Vector3.zero;
		ps.playOnAwake = false;
		ps.loop = false;
		ps.duration = 0.5f;
		ps.startLifetime = 0.5f;
		return ps;
	}
}
