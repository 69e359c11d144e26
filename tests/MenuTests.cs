/*
 * Tests the main menu: switching views, the cross-promotion panel's states and camera, the banner,
 * and the cross-promotion buttons and tiles. StartMain sets the schemes the platform wrapper
 * reports as installed before the game boots. Clicks are checked through the harness output, which
 * logs opened URLs and analytics events. The test class implements IDisposable, so xUnit calls
 * Dispose after each test and the static scheme list is reset before the next one.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : IDisposable {
	/// <summary>
	/// The store target expected from both the banner link and the first panel tile.
	/// </summary>
	const string PennyStore = "https://play.google.com/store/apps/details?id=com.example.pennydrop";

	public void Dispose() {
		EtceteraController.installedSchemes = string.Empty;
	}

	static GameObject Obj(string path) {
		return Player.Find(path);
	}

	static void StartMain(string installed = "") {
		// Set before Start so the buttons find the installed apps when they are built.
		EtceteraController.installedSchemes = installed;
		Player.Start();
		Player.Run("wait 0.5");
	}

	[Fact]
	public void ShowViewShowsListedPanelsAndHidesTheOthersAfterTheirTweens() {
		StartMain();
		UnvierseViewController uvc = UnvierseViewController.GetInstance();
		Assert.True(Obj("ButtonGroupPanel/Root").activeSelf);
		Assert.Equal(CrossPromotionViewState.SmallCP, CrossPromotionViewController.GetInstance().currentState);

		uvc.showView(UnvierseView.Gallary);
		Player.Run("wait 0.1");
		// The button group stays active while its hide tween runs and is deactivated after it.
		Assert.True(Obj("ButtonGroupPanel/Root").activeSelf);
		Player.Run("wait 0.3");
		Assert.False(Obj("ButtonGroupPanel/Root").activeSelf);
		Assert.True(Obj("SoundControlPanel/Root").activeSelf);
		// Outside the main view the cross-promotion panel is off.
		Assert.False(Obj("CrossPromotion/CPPanel").activeSelf);

		uvc.showView(UnvierseView.CharInfo);
		Player.Run("wait 0.5");
		// The character-info view also hides the sound panel, which the gallery kept.
		Assert.False(Obj("SoundControlPanel/Root").activeSelf);

		uvc.showView(UnvierseView.MainView);
		// Returning to the main view activates the group at once, then tweens it onto the Shown
		// marker.
		Assert.True(Obj("ButtonGroupPanel/Root").activeSelf);
		Player.Run("wait 0.5");
		Assert.True(Vector3.Distance(Obj("ButtonGroupPanel/Shown").transform.position, Obj("ButtonGroupPanel/Root").transform.position) < 0.01f);
		Assert.True(Obj("SoundControlPanel/Root").activeSelf);
		Assert.Equal(CrossPromotionViewState.SmallCP, CrossPromotionViewController.GetInstance().currentState);
		Assert.True(Obj("CrossPromotion/CPPanel").activeSelf);
	}

	[Fact]
	public void CrossPromotionPanelShowsOnlyOnMainView() {
		StartMain();
		CrossPromotionViewController cpvc = CrossPromotionViewController.GetInstance();
		UnvierseViewController.GetInstance().showView(UnvierseView.Gallary);
		Player.Run("wait 0.5");
		cpvc.StartCoroutine(cpvc.setCPState(CrossPromotionViewState.HideToShowCP, false));
		Player.Run("wait 0.5");
		// A request to show the panel while not on the main view ends hidden.
		Assert.Equal(CrossPromotionViewState.HideCP, cpvc.currentState);
		Assert.False(Obj("CrossPromotion/CPPanel").activeSelf);

		// A hide then a show within the hide's tween keeps the panel.
		UnvierseViewController.GetInstance().showView(UnvierseView.MainView);
		Player.Run("wait 0.1");
		UnvierseViewController.GetInstance().showView(UnvierseView.Gallary);
		UnvierseViewController.GetInstance().showView(UnvierseView.MainView);
		Player.Run("wait 1");
		Assert.Equal(CrossPromotionViewState.SmallCP, cpvc.currentState);
		Assert.True(Obj("CrossPromotion/CPPanel").activeSelf);
		// Its camera covers the panel's corners, 600 by 200 pixels centred 400 below the screen's middle.
		Rect rect = Obj("CPCamera").GetComponent<Camera>().rect;
		Assert.Equal(20f / 640, rect.x, 2);
		// In a 640 × 1136 reference, x = (640 − 600) / 2 = 20 and y = 568 − 400 − 100 = 68.
		Assert.Equal(68f / 1136, rect.y, 2);
		Assert.Equal(600f / 640, rect.width, 2);
		Assert.Equal(200f / 1136, rect.height, 2);
	}

	[Fact]
	public void BannerOpensClosesAndLinks() {
		StartMain();
		Player.Run("click BannerOpenBtn");
		Assert.True(Obj("Banner/BannerRoot").activeSelf);
		Player.Run("wait 0.5");
		Assert.Equal(1f, Obj("Banner/BannerRoot").transform.localScale.x, 2);
		// The banner scales to full size within 0.5 s and shows one of its banner textures.
		Assert.StartsWith("banner_0", Obj("BannerTexture").GetComponent<UITexture>().mainTexture.name);

		Player.Run("click BannerClose");
		Assert.False(Obj("Banner/BannerRoot").activeSelf);

		Player.Run("click BannerOpenBtn");
		string output = Player.Run("click BannerLink");
		Assert.Contains("OpenURL: " + PennyStore, output);
		Assert.Contains("- Flurry - event \"Banner Btn\" Cross Promotion App: Penny", output);
		// The link opens the store, logs a banner event and closes the banner.
		Assert.False(Obj("Banner/BannerRoot").activeSelf);
	}

	[Fact]
	public void CrossPromotionButtonsHideWithoutLinkAndOpenAppOrStore() {
		StartMain("pennydrop");
		// The runner button has no link, so it is hidden, and the rest are laid out from x = 0 in
		// steps of 120.
		Assert.False(Obj("CPBtn_Runner").activeSelf);
		Assert.Equal(0f, Obj("CPBtn_Penny").transform.localPosition.x);
		Assert.Equal(120f, Obj("CPBtn_Puzzle").transform.localPosition.x);
		Assert.True(Obj("CPBtn_Penny/uis_installed").GetComponent<UISprite>().enabled);
		Assert.False(Obj("CPBtn_Puzzle/uis_installed").GetComponent<UISprite>().enabled);

		string output = Player.Run("click CPBtn_Penny");
		// An installed app opens through its scheme; one that is not installed opens its store
		// page.
		Assert.Contains("OpenURL: pennydrop://", output);
		Assert.Contains("- Flurry - event \"Cross Promotion Btn\" Cross Promotion App: Penny", output);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.puzzleblocks", Player.Run("click CPBtn_Puzzle"));

		// A second manager, as a scene holding one brings, removes itself and leaves the kept one.
		CrossPromotionManager manager = CrossPromotionManager.GetInstance();
		// The copy must remove itself; GetInstance keeps returning the first manager.
		UnityEngine.Object.Instantiate(manager.gameObject);
		Assert.Same(manager, CrossPromotionManager.GetInstance());
	}

	static CrossPromotionGenericBtn Tile(int i) {
		return Obj("CPTile" + i).GetComponent<CrossPromotionGenericBtn>();
	}

	[Fact]
	public void PanelTilesShowTheCategoryWithBadgesAndIconsOneByOne() {
		StartMain("skyrunner");
		// Game: a featured Hot entry (no badge), Hot, New, None.
		Assert.False(Tile(0).uis_notification.enabled);
		Assert.Equal("cp_badge_hot", Tile(1).uis_notification.spriteName);
		Assert.True(Tile(1).uis_notification.enabled);
		Assert.Equal("cp_badge_new", Tile(2).uis_notification.spriteName);
		Assert.False(Tile(3).uis_notification.enabled);
		Assert.Equal("cp_skyrunner", Tile(2).uit_icon.mainTexture.name);
		// The installed mark follows the scheme list given to StartMain.
		Assert.True(Tile(2).uis_installedIcon.enabled);
		Assert.False(Tile(1).uis_installedIcon.enabled);
		Assert.True(Tile(0).crossPromotionExtendBtn.gameObject.activeSelf);
		Assert.False(Tile(1).crossPromotionExtendBtn.gameObject.activeSelf);

		Player.Run("click CPCategory_App");
		Assert.Equal("cp_cat_app_on", Obj("CPCategory_App/uis_categoryIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("cp_cat_game_off", Obj("CPCategory_Game/uis_categoryIcon").GetComponent<UISprite>().spriteName);
		// The app category has fewer entries, so the third tile is hidden.
		Assert.False(Tile(2).gameObject.activeSelf);
		Assert.False(Tile(0).uit_icon.gameObject.activeSelf);
		Player.Run("wait 0.017");
		// Icons load one per frame: after one frame tile 0 has its icon while tile 1 still shows
		// its spinner.
		Assert.Equal("cp_alarmcat", Tile(0).uit_icon.mainTexture.name);
		Assert.True(Tile(0).uit_icon.gameObject.activeSelf);
		Assert.False(Tile(1).uit_icon.gameObject.activeSelf);
		Assert.True(Tile(1).rotate.gameObject.activeSelf);
		Player.Run("wait 0.017");
		Assert.Equal("cp_stickerbook", Tile(1).uit_icon.mainTexture.name);
		Assert.False(Tile(1).rotate.gameObject.activeSelf);
		Assert.Equal("cp_badge_new", Tile(0).uis_notification.spriteName);

		// Tiles that go with the scene while their icons load leave the fetch event.
		Player.Run("click CPCategory_Game");
		Player.Run("click CoinMachineBtn");
		Player.Run("wait 0.1");
		Assert.Equal("CapsuleToy_CoinMachine", Application.loadedLevelName);
		// No handler is left on the static fetch event once the tiles are gone.
		Assert.Null(CPController.OnImageFetched);
	}

	[Fact]
	public void PanelClicksOpenAppStoreOrVideoAndViewButtonsResize() {
		StartMain("skyrunner");
		string output = Player.Run("click CPTile2");
		// The installed app opens by scheme and logs a panel event.
		Assert.Contains("OpenURL: skyrunner://", output);
		Assert.Contains("- Flurry - event \"Cross Promotion Panel\" Cross Promotion App: skyrunner", output);
		Assert.Contains("OpenURL: " + PennyStore, Player.Run("click CPTile0"));
		// A tile's extend button opens its video instead of the store.
		Assert.Contains("OpenURL: https://www.youtube.com/watch?v=pennydrop", Player.Run("click CPTile0/crossPromotionExtendBtn"));

		CrossPromotionViewController cpvc = CrossPromotionViewController.GetInstance();
		Player.Run("click CPView_Shrink");
		// Shrinking while already small changes nothing.
		Assert.Equal(CrossPromotionViewState.SmallCP, cpvc.currentState);
		Player.Run("click CPView_Expand");
		Player.Run("wait 0.5");
		Assert.Equal(CrossPromotionViewState.BigCP, cpvc.currentState);
		Assert.Equal(300f, Obj("CPFrame").transform.localPosition.y, 2);
		// While big, the expand button takes no clicks.
		Assert.False(Obj("CPView_Expand").GetComponent<Collider>().enabled);
		Player.Run("click CPView_Shrink");
		Player.Run("wait 0.5");
		Assert.Equal(CrossPromotionViewState.SmallCP, cpvc.currentState);
		Assert.Equal(0f, Obj("CPFrame").transform.localPosition.y, 2);
	}
}
