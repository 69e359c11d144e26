// Scene parts for the menus: the kept CrossPromotionManager (init); the UI root, the view panels, the banner, the
// cross-promotion buttons and the cross-promotion panel (main).
using System.Collections.Generic;
using UnityEngine;

public static class Menus {
	[Scene("init")]
	static void Init() {
		CrossPromotionManager manager = Kit.Add<CrossPromotionManager>("CrossPromotionManager");
		manager.list_CrossPromotionClass_Android = new List<CrossPromotionClass>();
		manager.list_CrossPromotionClass_iPhone = new List<CrossPromotionClass>();
		foreach (string[] f in Rows("CrossPromotion/promotionBtns")) {
			CrossPromotionClass cpc = new CrossPromotionClass();
			cpc.crossPromotionBtnType = (CrossPromotionBtnType)System.Enum.Parse(typeof(CrossPromotionBtnType), f[1]);
			cpc.linkpath = f[2];
			cpc.urlScheme = f[3];
			cpc.iconSpriteName = f[4];
			(f[0] == "Android" ? manager.list_CrossPromotionClass_Android : manager.list_CrossPromotionClass_iPhone).Add(cpc);
		}
	}

	/// <summary>
	/// Built before the other main-scene parts: the panel controller wakes before UnvierseViewController, and the view
	/// panels start (and register) before it shows MainView. Views: MainView shows ButtonGroupPanel and
	/// SoundControlPanel with the cross-promotion panel; Gallary shows SoundControlPanel; CharInfo shows neither.
	/// </summary>
	[Scene("CapsuleToy_Main", -1)]
	static void MainScene() {
		// As NGUI sets it up: the root scales pixels by 2/screen height, so its camera of size 1 spans the screen; the
		// panels sit under the rescale below it.
		GameObject root = Kit.Obj("UIRoot");
		root.transform.localScale = Vector3.one * (2f / Screen.height);
		Camera uiCamera = Kit.Add<Camera>("UICamera", root);
		uiCamera.orthographicSize = 1;
		GameObject uiRoot = Kit.Add<RescaleWithResolution>("Rescale", root).gameObject;

		CrossPromotionPanel(uiRoot, uiCamera);

		UnvierseViewComponent buttonGroup = Panel("ButtonGroupPanel", UnvierseViewComponentType.ButtonGroup, uiRoot);
		Panel("SoundControlPanel", UnvierseViewComponentType.SoundControl, uiRoot);

		BannerSystemController banner = Banner(uiRoot);
		Kit.OnClick(Kit.Obj("BannerOpenBtn", buttonGroup.go_root), () => banner.openBanner(true));
		CrossPromotionBtns(buttonGroup.go_root);

		UnvierseViewController uvc = Kit.Add<UnvierseViewController>("UnvierseViewController", uiRoot);
		uvc.unvierseViewClass = new UnvierseViewClass[] {
			View(UnvierseView.MainView, true, UnvierseViewComponentType.ButtonGroup, UnvierseViewComponentType.SoundControl),
			View(UnvierseView.Gallary, false, UnvierseViewComponentType.SoundControl),
			View(UnvierseView.CharInfo, false),
		};
	}

	static UnvierseViewClass View(UnvierseView view, bool cp, params UnvierseViewComponentType[] components) {
		UnvierseViewClass uvc = new UnvierseViewClass();
		uvc.unvierseView = view;
		uvc.enableCrossPromotion = cp;
		uvc.component = new List<UnvierseViewComponentType>(components);
		return uvc;
	}

	/// <summary>
	/// A panel whose Root slides from the Hidden marker to the Shown one while its background fades in.
	/// </summary>
	static UnvierseViewComponent Panel(string name, UnvierseViewComponentType type, GameObject parent) {
		UnvierseViewComponent uvc = Kit.Add<UnvierseViewComponent>(name, parent);
		uvc.gameViewComponentType = type;
		uvc.go_root = Kit.Obj("Root", uvc.gameObject);
		TweenTransform tt = Kit.Tween(uvc.go_root.AddComponent<TweenTransform>(), 0.25f);
		tt.from = Kit.Obj("Hidden", uvc.gameObject).transform;
		tt.from.localPosition = new Vector3(0, -200, 0);
		tt.to = Kit.Obj("Shown", uvc.gameObject).transform;
		TweenColor tc = Kit.Tween(Kit.Add<UISprite>("BG", uvc.go_root).gameObject.AddComponent<TweenColor>(), 0.25f);
		tc.from = new Color(1, 1, 1, 0);
		uvc.tt_root = new TweenTransform[] { tt };
		uvc.tc_root = new TweenColor[] { tc };
		uvc.go_afterTweenEnable = new GameObject[0];
		return uvc;
	}

	/// <summary>
	/// The promotion banner (kept closed) with its art, its Close and Link buttons.
	/// </summary>
	static BannerSystemController Banner(GameObject parent) {
		BannerSystemController banner = Kit.Add<BannerSystemController>("Banner", parent);
		banner.crossPormotionType = CrossPromotionBtnType.Penny;
		banner.go_banner = Kit.Obj("BannerRoot", banner.gameObject);
		banner.ts_banner = Kit.Tween(banner.go_banner.AddComponent<TweenScale>(), 0.25f);
		banner.ts_banner.from = new Vector3(0.5f, 0.5f, 1);
		banner.tc_bannerBG = Kit.Tween(Kit.Add<UISprite>("BannerBG", banner.go_banner).gameObject.AddComponent<TweenColor>(), 0.25f);
		banner.tc_bannerBG.from = new Color(0, 0, 0, 0);
		banner.tc_bannerBG.to = new Color(0, 0, 0, 0.5f);
		banner.uiTexture_banner = Kit.Add<UITexture>("BannerTexture", banner.go_banner);
		banner.uiTexture_banner.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		banner.t_banner = new Texture[] { Resources.Load("Banner/banner_01") as Texture, Resources.Load("Banner/banner_02") as Texture };
		foreach (BannerBtnType type in new[] { BannerBtnType.Close, BannerBtnType.Link }) {
			BannerBtn btn = Kit.Add<BannerBtn>("Banner" + type, banner.go_banner);
			btn.bannerSystemController = banner;
			btn.bannerBtnType = type;
		}
		banner.go_banner.SetActive(false);
		return banner;
	}

	/// <summary>
	/// One button a promotion type in a grid; a type with no link on the platform hides itself.
	/// </summary>
	static void CrossPromotionBtns(GameObject parent) {
		UIGrid grid = Kit.Add<UIGrid>("CPBtnGrid", parent);
		grid.cellWidth = 120;
		grid.gameObject.AddComponent<CrossPromotionGridUpdate>().uiGrid = grid;
		CrossPromotionBtnType[] types = { CrossPromotionBtnType.Penny, CrossPromotionBtnType.Puzzle, CrossPromotionBtnType.Runner };
		for (int i = 0; i < types.Length; i++) {
			CrossPromotionBtn btn = Kit.Add<CrossPromotionBtn>("CPBtn_" + types[i], grid.gameObject);
			btn.crossPromotionBtnType = types[i];
			btn.btnSlot = i;
			Kit.Fill(btn);
			Kit.Tween(btn.tp_root, 0.25f);
			btn.uis_installed.spriteName = "cp_installed";
			CrossPromotionManager manager = CrossPromotionManager.GetInstance();
			Dictionary<CrossPromotionBtnType, CrossPromotionClass> maps = Application.platform == RuntimePlatform.Android ? manager.CrossPromotionMaps_Android : manager.CrossPromotionMaps_iPhone;
			if (maps.ContainsKey(types[i])) btn.uis_root.spriteName = maps[types[i]].iconSpriteName;
		}
	}

	/// <summary>
	/// The cross-promotion panel (hidden until MainView shows it): tiles, category and view buttons, its camera.
	/// </summary>
	static void CrossPromotionPanel(GameObject parent, Camera uiCamera) {
		GameObject go = Kit.Obj("CrossPromotion", parent);
		go.AddComponent<CPController>();
		CrossPromotionViewController cpvc = go.AddComponent<CrossPromotionViewController>();
		cpvc.go_root = Kit.Obj("CPPanel", go);
		cpvc.go_root.transform.localPosition = new Vector3(0, -600, 0);
		cpvc.tp_show = Kit.Tween(cpvc.go_root.AddComponent<TweenPosition>(), 0.25f);
		cpvc.tp_show.from = new Vector3(0, -600, 0);
		cpvc.tp_show.to = new Vector3(0, -400, 0);
		GameObject frame = Kit.Obj("CPFrame", cpvc.go_root);
		cpvc.tp_expand = Kit.Tween(frame.AddComponent<TweenPosition>(), 0.25f);
		cpvc.tp_expand.to = new Vector3(0, 300, 0);

		UIGrid tiles = Kit.Add<UIGrid>("CPTiles", frame);
		for (int i = 0; i < 4; i++) {
			CrossPromotionGenericBtn tile = Kit.Add<CrossPromotionGenericBtn>("CPTile" + i, tiles.gameObject);
			tile.crossPromotionViewController = cpvc;
			Kit.Fill(tile);
			tile.crossPromotionExtendBtn.crossPromotionGenericBtn = tile;
			tile.rotate.gameObject.AddComponent<AutoRotateGameObject>();
			tile.uis_installedIcon.spriteName = "cp_installed";
			cpvc.list_genericBtn.Add(tile);
		}

		foreach (CrossPromotionCategoryType type in new[] { CrossPromotionCategoryType.Game, CrossPromotionCategoryType.App }) {
			CrossPromotionCategoryBtn btn = Kit.Add<CrossPromotionCategoryBtn>("CPCategory_" + type, frame);
			btn.crossPromotionViewController = cpvc;
			btn.type = type;
			btn.s_on = "cp_cat_" + type.ToString().ToLower() + "_on";
			btn.s_off = "cp_cat_" + type.ToString().ToLower() + "_off";
			Kit.Fill(btn);
			cpvc.list_categoryBtn.Add(btn);
		}

		foreach (CrossPromotionViewBtnType type in new[] { CrossPromotionViewBtnType.Expand, CrossPromotionViewBtnType.Shrink }) {
			CrossPromotionViewBtn btn = Kit.Add<CrossPromotionViewBtn>("CPView_" + type, frame);
			btn.crossPromotionViewController = cpvc;
			btn.crossPromotionViewBtnType = type;
			btn.enableColor = Color.white;
			btn.disableColor = Color.gray;
			btn.gameObject.AddComponent<BoxCollider>();
			Kit.Fill(btn);
			btn.uis_icon.spriteName = "cp_view_" + type.ToString().ToLower();
			cpvc.list_viewBtn.Add(btn);
		}

		// The tiles are drawn by their own camera, cut to the panel's corners.
		UIViewport viewport = Kit.Add<UIViewport>("CPCamera", go);
		viewport.sourceCamera = uiCamera;
		viewport.topLeft = Kit.Obj("TopLeft", frame).transform;
		viewport.topLeft.localPosition = new Vector3(-300, 100, 0);
		viewport.bottomRight = Kit.Obj("BottomRight", frame).transform;
		viewport.bottomRight.localPosition = new Vector3(300, -100, 0);

		cpvc.go_root.SetActive(false);
	}


	/// <summary>
	/// The data lines of a Resources text file split at '|', comment lines left out.
	/// </summary>
	static IEnumerable<string[]> Rows(string path) {
		foreach (string line in (Resources.Load(path) as TextAsset).text.Split('\n'))
			if (line.Trim().Length > 0 && !line.StartsWith("#"))
				yield return line.Trim().Split('|');
	}
}
