/*
 * Shows the detail page of one collectible and lets the player sell it. openCollectionObjPage
 * switches to the CharInfo view and loads the texture from Resources under path plus the ID. It
 * then fills the owned count, localized name and description, and sell price from GameController.
 * A sale goes through GameController, then either refreshes the count or closes back to the
 * gallery, and finally raises OnSoldCachapon, which CollectionViewController uses to refresh its
 * page. CollectionViewController also reads the open flag to block its own buttons.
 */
using System;
using UnityEngine;

public class CollectionObjViewController : MonoBehaviour
{
    public static Action OnSoldCachapon;

    private static CollectionObjViewController _Instance;

    public UILabel uiLabel_sellPrice;
    public UILabel uiLabel_Owned;
    public UILabel uiLabel_name;
    public UILabel uiLabel_desc;
    public UITexture uitexture_obj;

    public string path = "Collection/ui_item_";
    private bool _isInCollectionObj = false;
    private string currentID;


    void Awake()
    {
        if (FindObjectsOfType(typeof(CollectionObjViewController)).Length > 1)
        {
            Debug.LogWarning("Duplicated CollectionObjViewController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;
    }

    public static CollectionObjViewController GetInstance()
    {
        return _Instance;
    }

    public void openCollectionObjPage( string ID)
    {
        enableCollectionObj(true);
        loadObj(ID);
        updateOwned();
        updateInfo();
        updateSellPrice();
    }

    void loadObj(string ID)
    {
        currentID = ID;

        // With the default path, ID 7 loads the Resources asset "Collection/ui_item_7".
        uitexture_obj.mainTexture = (Texture2D) Resources.Load(path + ID);
        uitexture_obj.MakePixelPerfect();
    }

    void updateInfo()
    {
        // An empty name or description key leaves the label's previous text in place.
        if (!string.IsNullOrEmpty(GameController.GetInstance().getCachaponDesc(currentID)))
        {
            uiLabel_desc.text = Localization.Get(GameController.GetInstance().getCachaponDesc(currentID));
        }

        if (!string.IsNullOrEmpty(GameController.GetInstance().getCachaponName(currentID)))
        {
            uiLabel_name.text = Localization.Get(GameController.GetInstance().getCachaponName(currentID));
        }
    }

    void updateOwned()
    {
        uiLabel_Owned.text = GameController.GetInstance().checkOwnedCachpon(currentID).ToString();
    }

    void updateSellPrice()
    {
        if ( uiLabel_sellPrice != null)
        {
            // The price gets an "X" prefix, so 50 shows as "X50".
            uiLabel_sellPrice.text = "X" + GameController.GetInstance().getSellingPrice(currentID).ToString();
        }
    }

    public void enableCollectionObj(bool b)
    {
        if (b)
        {
            UnvierseViewController.GetInstance().showView(UnvierseView.CharInfo);
        } else
        {
            UnvierseViewController.GetInstance().showView(UnvierseView.Gallary);
        }

        _isInCollectionObj = b;
    }

    public void clicked(CollectionObjBtnType cobt)
    {
        switch (cobt)
        {
            case CollectionObjBtnType.Close:
                {
                    AudioSet.PlayOneShot("click");
                    enableCollectionObj(false);
                    break;
                }
            case CollectionObjBtnType.Sell:
                {
                    sellCachapon();
                    break;
                }
        }
    }

    public bool isInCollectionObj()
    {
        return this._isInCollectionObj;
    }

    public void sellCachapon()
    {
        GameController.GetInstance().sellCachapon(currentID);

        // The owned count is read after the sale: selling the last copy drops it to 0 and closes
        // the page back to the gallery.
        if (GameController.GetInstance().checkOwnedCachpon(currentID) > 0)
        {
            updateOwned();
        } else
        {
            enableCollectionObj(false);
        }

        // Raised after the page updates, whether or not the page closed.
        if (OnSoldCachapon != null)
        {
            OnSoldCachapon();
        }
    }
}
