// Scene parts for the collection (main): the book with its slots, arrows, category and close buttons, the prize
// page with Sell and Close, and the main view's CollectionBtn that opens the book.
using UnityEngine;

public static class Collection {
	[Scene("CapsuleToy_Main")]
	static void Main() {
		CollectionViewController cvc = Book(null);
		// The book's buttons answer only while it is open.
		cvc.gameObject.AddComponent<TitleViewController>().collectionViewController = cvc;
		GameObject buttonGroup = GameObject.Find("ButtonGroupPanel/Root");
		GameObject btn = Kit.Obj("CollectionBtn", buttonGroup);
		btn.AddComponent<UISprite>().spriteName = "btn_collection";
		// The book is on screen only while it is open.
		System.Action follow = () => Show(cvc.gameObject, cvc.IsInCollectionBook());
		Kit.OnClick(btn, () => { cvc.enableCollectionView(true); follow(); });
		Kit.OnClick(cvc.transform.Find("BookCloseBtn").gameObject, follow);
		follow();
	}

	/// <summary>
	/// The book (CollectionView: Slot0..Slot11 in its Pool, PageLabel, PrevBtn, NextBtn, NormalBtn, SpecialBtn,
	/// BookCloseBtn) and the prize page (CollectionObjView: SellBtn, ObjCloseBtn) under the parent. Another scene may
	/// set b_selectionMode on the book to have a click on an owned prize raise OnSelectedChar.
	/// </summary>
	public static CollectionViewController Book(GameObject parent) {
		CollectionViewController cvc = Kit.Add<CollectionViewController>("CollectionView", parent);
		cvc.c_enable = Color.white;
		cvc.c_disable = Color.gray;
		cvc.uiLabel_Page = Kit.Add<UILabel>("PageLabel", cvc.gameObject);
		cvc.go_pool = Kit.Obj("Pool", cvc.gameObject);
		for (int i = 0; i < 12; i++) Kit.Fill(Kit.Add<CollectionPageBtn>("Slot" + i, cvc.go_pool)).uis_ownedBg.spriteName = "owned_bg";
		cvc.getRef();
		cvc.uis_preivousPage = ViewBtn("PrevBtn", cvc, CollectionBtnType.Preiveous);
		cvc.uis_nextPage = ViewBtn("NextBtn", cvc, CollectionBtnType.Next);
		cvc.uis_preivousPage.spriteName = "arrow_previous";
		cvc.uis_nextPage.spriteName = "arrow_next";
		ViewBtn("NormalBtn", cvc, CollectionBtnType.Normal).spriteName = "btn_normal";
		ViewBtn("SpecialBtn", cvc, CollectionBtnType.Special).spriteName = "btn_special";
		ViewBtn("BookCloseBtn", cvc, CollectionBtnType.Close).spriteName = "btn_close";

		CollectionObjViewController covc = Kit.Fill(Kit.Add<CollectionObjViewController>("CollectionObjView", parent));
		// The prize page is on screen only while a prize is open: each button that opens or closes it shows or hides its
		// parts after its own click.
		System.Action follow = () => Show(covc.gameObject, covc.isInCollectionObj());
		foreach (CollectionPageBtn b in cvc.list_CollectionPageBtn) Kit.OnClick(b.gameObject, follow);
		foreach (CollectionObjBtnType type in new[] { CollectionObjBtnType.Sell, CollectionObjBtnType.Close }) {
			CollectionObjBtn btn = Kit.Add<CollectionObjBtn>(type == CollectionObjBtnType.Sell ? "SellBtn" : "ObjCloseBtn", covc.gameObject);
			btn.collectionObjViewController = covc;
			btn.collectionObjBtnType = type;
			Kit.OnClick(btn.gameObject, follow);
		}
		follow();
		return cvc;
	}

	static void Show(GameObject view, bool b) {
		for (int i = 0; i < view.transform.childCount; i++) view.transform.GetChild(i).gameObject.SetActive(b);
	}

	static UISprite ViewBtn(string name, CollectionViewController cvc, CollectionBtnType type) {
		CollectionViewBtn btn = Kit.Add<CollectionViewBtn>(name, cvc.gameObject);
		btn.collectionViewController = cvc;
		btn.collectionBtnType = type;
		return btn.gameObject.AddComponent<UISprite>();
	}
}
