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
		Kit.OnClick(Kit.Obj("CollectionBtn", buttonGroup), () => cvc.enableCollectionView(true));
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
		for (int i = 0; i < 12; i++) Kit.Fill(Kit.Add<CollectionPageBtn>("Slot" + i, cvc.go_pool));
		cvc.getRef();
		cvc.uis_preivousPage = ViewBtn("PrevBtn", cvc, CollectionBtnType.Preiveous);
		cvc.uis_nextPage = ViewBtn("NextBtn", cvc, CollectionBtnType.Next);
		ViewBtn("NormalBtn", cvc, CollectionBtnType.Normal);
		ViewBtn("SpecialBtn", cvc, CollectionBtnType.Special);
		ViewBtn("BookCloseBtn", cvc, CollectionBtnType.Close);

		CollectionObjViewController covc = Kit.Fill(Kit.Add<CollectionObjViewController>("CollectionObjView", parent));
		foreach (CollectionObjBtnType type in new[] { CollectionObjBtnType.Sell, CollectionObjBtnType.Close }) {
			CollectionObjBtn btn = Kit.Add<CollectionObjBtn>(type == CollectionObjBtnType.Sell ? "SellBtn" : "ObjCloseBtn", covc.gameObject);
			btn.collectionObjViewController = covc;
			btn.collectionObjBtnType = type;
		}
		return cvc;
	}

	static UISprite ViewBtn(string name, CollectionViewController cvc, CollectionBtnType type) {
		CollectionViewBtn btn = Kit.Add<CollectionViewBtn>(name, cvc.gameObject);
		btn.collectionViewController = cvc;
		btn.collectionBtnType = type;
		return btn.gameObject.AddComponent<UISprite>();
	}
}
