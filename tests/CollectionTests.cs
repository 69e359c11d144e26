/*
 * Tests the collection book on the main scene, after OpenBook grants two copies of c01 and one of
 * c13. The book reuses its slot buttons on every page and category. An owned prize opens a detail
 * page that blocks the book's own buttons and can sell copies back for coins. In selection mode a
 * click reports an owned prize's id through a static event instead.
 */
using System;
using UnityEngine;
using Xunit;

public class CollectionTests {
	static GameController GC { get { return GameController.GetInstance(); } }

	static CollectionViewController Book { get { return CollectionViewController.GetInstance(); } }

	static CollectionObjViewController Page { get { return CollectionObjViewController.GetInstance(); } }

	/// <summary>
	/// Slot indices are positions on the current page, not prize indices.
	/// </summary>
	static CollectionPageBtn Slot(int i) { return Book.list_CollectionPageBtn[i]; }

	/// <summary>
	/// The main scene with two copies of c01 and one of c13 owned, the book open.
	/// </summary>
	static void OpenBook() {
		Player.Start();
		Player.Run("wait 0.2");
		GC.getCachapon("c01");
		GC.getCachapon("c01");
		GC.getCachapon("c13");
		Player.Run("click CollectionBtn");
		Player.Run("wait 0.5");
	}

	[Fact]
	public void BookPagesCategoriesAndClose() {
		OpenBook();
		Assert.True(Book.IsInCollectionBook());
		// While the book is open the universe view is not in its checking state.
		Assert.False(UnvierseViewController.GetInstance().checkingState());
		// 15 normal prizes on 12 slots need 2 pages.
		Assert.Equal("1/2", Book.uiLabel_Page.text);
		Assert.Equal("icon_unlocked_c01", Slot(0).uis_icon.spriteName);
		Assert.Equal("2", Slot(0).uiLabel_owned.text);
		Assert.True(Slot(0).uiLabel_owned.gameObject.activeSelf);
		// An unowned prize shows a locked icon and no count.
		Assert.Equal("icon_locked_a", Slot(1).uis_icon.spriteName);
		Assert.False(Slot(1).uiLabel_owned.gameObject.activeSelf);
		Assert.Equal(Book.c_disable, Book.uis_preivousPage.color);
		Assert.Equal(Book.c_enable, Book.uis_nextPage.color);

		// 15 prizes on 12 slots: page 2 holds three, and paging stops at either end.
		Player.Run("click NextBtn");
		// The second Next on the last page changes nothing.
		Player.Run("click NextBtn");
		Assert.Equal("2/2", Book.uiLabel_Page.text);
		// c13 is the 13th prize, index 12, so it lands on page 2, slot 12 − 12 = 0; indices 12 to
		// 14 fill slots 0 to 2.
		Assert.Equal("icon_unlocked_c13", Slot(0).uis_icon.spriteName);
		Assert.True(Slot(2).gameObject.activeSelf);
		Assert.False(Slot(3).gameObject.activeSelf);
		Assert.Equal(Book.c_enable, Book.uis_preivousPage.color);
		Assert.Equal(Book.c_disable, Book.uis_nextPage.color);
		Player.Run("click PrevBtn");
		Player.Run("click PrevBtn");
		Assert.Equal("1/2", Book.uiLabel_Page.text);

		Player.Run("click SpecialBtn");
		// The special category fits on one page with fewer than six entries, none of them owned.
		Assert.Equal("1/1", Book.uiLabel_Page.text);
		Assert.Equal("icon_locked_b", Slot(0).uis_icon.spriteName);
		Assert.False(Slot(5).gameObject.activeSelf);
		Player.Run("click NormalBtn");
		Assert.Equal("icon_unlocked_c01", Slot(0).uis_icon.spriteName);

		Player.Run("click BookCloseBtn");
		Assert.False(Book.IsInCollectionBook());
		Assert.False(Book.uis_nextPage.gameObject.activeInHierarchy);
		Assert.True(UnvierseViewController.GetInstance().checkingState());
		// A closed book ignores its buttons.
		Player.Run("click NextBtn");
		// It stays on 1/2, the page it was left on after the return to Normal.
		Assert.Equal("1/2", Book.uiLabel_Page.text);
	}

	[Fact]
	public void PrizePageOpensForOwnedAndBlocksTheBook() {
		OpenBook();
		Player.Run("click Slot1");
		// A locked prize opens no detail page.
		Assert.False(Page.isInCollectionObj());

		Player.Run("click Slot0");
		Assert.True(Page.isInCollectionObj());
		Assert.Equal("ui_item_c01", Page.uitexture_obj.mainTexture.name);
		Assert.Equal("Cat", Page.uiLabel_name.text);
		Assert.Equal(Localization.Get("cacha_desc_c01"), Page.uiLabel_desc.text);
		Assert.Equal("2", Page.uiLabel_Owned.text);
		// The price label matches the 10 coins each sale adds in the next test.
		Assert.Equal("X10", Page.uiLabel_sellPrice.text);

		Player.Run("click NextBtn");
		// The book's paging is blocked while the detail page is open.
		Assert.Equal("1/2", Book.uiLabel_Page.text);
		Assert.True(Page.uiLabel_Owned.gameObject.activeInHierarchy);
		Player.Run("click ObjCloseBtn");
		Assert.False(Page.isInCollectionObj());
		// A closed page is off screen: its Sell button takes no click.
		int coin = GC.currentPlayerData.coin;
		Player.Run("click SellBtn");
		Assert.Equal(coin, GC.currentPlayerData.coin);
		Assert.False(Page.uiLabel_Owned.gameObject.activeInHierarchy);
		Player.Run("click NextBtn");
		// Once the page is closed, the book's buttons work again.
		Assert.Equal("2/2", Book.uiLabel_Page.text);
	}

	[Fact]
	public void SellingTheLastCopyReturnsToTheBookShowingItLocked() {
		OpenBook();
		int coin = GC.currentPlayerData.coin;
		Player.Run("click Slot0");
		Player.Run("click SellBtn");
		Assert.Equal(coin + 10, GC.currentPlayerData.coin);
		// With a copy left, the page stays open and both counts drop to 1.
		Assert.Equal("1", Page.uiLabel_Owned.text);
		Assert.True(Page.isInCollectionObj());
		Assert.Equal("1", Slot(0).uiLabel_owned.text);

		Player.Run("click SellBtn");
		Assert.Equal(coin + 20, GC.currentPlayerData.coin);
		Assert.Equal(0, GC.checkOwnedCachpon("c01"));
		// Selling the last copy closes the page and relocks the slot.
		Assert.False(Page.isInCollectionObj());
		Assert.False(Page.uiLabel_Owned.gameObject.activeInHierarchy);
		Assert.Equal("icon_locked_a", Slot(0).uis_icon.spriteName);
		Assert.False(Slot(0).uiLabel_owned.gameObject.activeSelf);
	}

	[Fact]
	public void SelectionModeReportsTheOwnedPrize() {
		OpenBook();
		Book.b_selectionMode = true;
		string selected = null;
		Action<string> select = id => selected = id;
		CollectionViewController.OnSelectedChar += select;
		try {
			Player.Run("click Slot1");
			// A locked slot reports nothing.
			Assert.Null(selected);
			Player.Run("click Slot0");
			Assert.Equal("c01", selected);
			// In selection mode no detail page opens.
			Assert.False(Page.isInCollectionObj());
		} finally {
			// The event is static, so the handler is removed even when an assertion fails, keeping
			// it out of later tests.
			CollectionViewController.OnSelectedChar -= select;
		}
	}
}
