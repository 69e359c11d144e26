/*
 * Pages through the collection gallery in two categories, normal and special, whose profile lists
 * come from GameController at Start. The number of slots per page equals the number of
 * CollectionPageBtn entries, which the Get Ref context menu collects in the editor. updatePage
 * maps each slot to a profile on the current page, showing an unlocked icon and ID for owned items
 * or a locked icon otherwise. Navigation is blocked while the detail page is open or outside the
 * title view. Clicking an owned slot opens CollectionObjViewController, or raises OnSelectedChar
 * in selection mode, and a sale on the detail page refreshes the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionViewController : MonoBehaviour {

    private static CollectionViewController _Instance;

    public UILabel uiLabel_Page;
    public GameObject go_pool;
    public UISprite uis_preivousPage;
    public UISprite uis_nextPage;

    public Color c_enable;
    public Color c_disable;

    public List<CollectionPageBtn> list_CollectionPageBtn = new List<CollectionPageBtn>();
    public List<CachaProfile> list_cachaProfile = new List<CachaProfile>();
    public List<CachaProfile> list_spCachaProfile = new List<CachaProfile>();

    /// <summary>
    /// Equals the button count and is set in init; every page index calculation depends on it.
    /// </summary>
    private int slotsPerPage; 

    /// <summary>
    /// One-based page index.
    /// </summary>
    private int currentPage = 1;
    private int totalPage;
    private int spTotalPage;
    private bool _isInCollectionBook = false;
    private CollectionType currentCollectionType = CollectionType.Normal;
    /// <summary>
    /// When true, clicking an owned slot raises OnSelectedChar with its ID instead of opening the
    /// detail page.
    /// </summary>
    public bool b_selectionMode = false;

    public static Action<string> OnSelectedChar;

    void Awake()
    {
        if (FindObjectsOfType(typeof(CollectionViewController)).Length > 1)
        {
            // Only this component is destroyed; the duplicate registers no listener.
            DestroyImmediate(this);
            Debug.LogWarning("Double CollectionViewController");
            return;
        }

        _Instance = this;

        addListener();
    }

    #region EventListener
    void addListener()
    {
        CollectionObjViewController.OnSoldCachapon += onSoldCachapon;
    }

    void removeListener()
    {
        CollectionObjViewController.OnSoldCachapon -= onSoldCachapon;
    }

    void OnDestroy()
    {
        removeListener();
    }

    void onSoldCachapon()
    {
        updatePage();
    }
    #endregion

    public static CollectionViewController GetInstance()
    {
        return _Instance;
    }

	// Use this for initialization
	void Start () {
        init();
	}


    void init()
    {
        slotsPerPage = list_CollectionPageBtn.Count;
        getCollectionList();
        // Example: 23 profiles and 10 slots give Ceil(2.3) = 3 pages.
        totalPage = (int)Mathf.Ceil((float)list_cachaProfile.Count / slotsPerPage);
        spTotalPage = (int)Mathf.Ceil((float)list_spCachaProfile.Count / slotsPerPage);
    }

    public void enableCollectionView( bool b)
    {
        this._isInCollectionBook = b;
        if  ( b)
        {
            UnvierseViewController.GetInstance().showView(UnvierseView.Gallary);

            // Opening always returns to the normal category, page 1.
            currentCollectionType = CollectionType.Normal;
            currentPage = 1;
            updatePage();

            updateBtn();
        } else
        {
            UnvierseViewController.GetInstance().showView(UnvierseView.MainView);
        }
        
    }

    public void updatePage()
    {
        List<CachaProfile> list_targetProfile = ( currentCollectionType == CollectionType.Normal ) ? list_cachaProfile : list_spCachaProfile;
        for ( int a = 0; a < list_CollectionPageBtn.Count; a++ )
        {
            // Slot a on page p shows profile a + (p - 1) * slotsPerPage. With 10 slots and 23
            // profiles, page 3 fills slots 0 to 2 with profiles 20 to 22 and hides slots 3 to 9.
            if ( list_targetProfile.Count > ( a + ( currentPage - 1)*slotsPerPage ) )
            {
                int targetCachaProfileIndex = (a + (currentPage - 1) * slotsPerPage);
                string currentID = list_targetProfile[targetCachaProfileIndex].ID;
                int owned = checkOwned(currentID);

                list_CollectionPageBtn[a].gameObject.SetActive(true);
                if ( owned > 0 )
                {
                    list_CollectionPageBtn[a].uis_icon.spriteName = "icon_unlocked_" + currentID;
                    list_CollectionPageBtn[a].ID = currentID;
                } else
                {
                    list_CollectionPageBtn[a].uis_icon.spriteName = (currentCollectionType == CollectionType.Normal) ? "icon_locked_a" : "icon_locked_b";
                    // Locked slots keep an empty ID, so clickedObj ignores them.
                    list_CollectionPageBtn[a].ID = string.Empty;
                } 
                    list_CollectionPageBtn[a].setOwned(owned);

            }
            else
            {
                list_CollectionPageBtn[a].gameObject.SetActive(false);
            }
        }
        
        updatePageLabel();
    }

    public int checkOwned(string ID)
    {
        return GameController.GetInstance().checkOwnedCachpon(ID);
    }

    public void updatePageLabel()
    {
        // For example, page 2 of 3 shows "2/3"; the total follows the current category.
        uiLabel_Page.text = currentPage + "/" + ((currentCollectionType == CollectionType.Normal ) ? totalPage : spTotalPage);
    }

    public void getCollectionList()
    {
        // init computes both page totals from these lists right after this call.
        list_cachaProfile = GameController.GetInstance().getCachaProfile();
        list_spCachaProfile = GameController.GetInstance().getSPCachaProfile();
    }

    public bool IsInCollectionBook()
    {
        return _isInCollectionBook;
    }

    public bool isNotInCollectionBook()
    {
        return !IsInCollectionBook();
    }

    public void clicked(CollectionBtnType cbt)
    {
        // Gate for the navigation buttons. Slot clicks go through clickedObj, whose check ignores
        // the title view.
        if (!canClick())
        {
            return;
        }

        AudioSet.PlayOneShot("click");

        switch (cbt ) 
        {
            case CollectionBtnType.Close:
                {
                    enableCollectionView(false);
                    break;
                }
            case CollectionBtnType.Next:
                {
                    nextPage();
                    break;
                }
            case CollectionBtnType.Preiveous:
                {
                    previousPage();
                    break;
                }
            case CollectionBtnType.Special:
                {
                    changeCategory(CollectionType.Special);
                    break;
                }
            case CollectionBtnType.Normal:
                {
                    changeCategory(CollectionType.Normal);
                    break;
                }
        }
    }

    bool canClick()
    {
        TitleViewController tvc  = TitleViewController.GetInstance();

        // Blocked while the detail page is open. When a TitleViewController exists, clicks also
        // require it to report the title view; without one, that part passes.
        return !CollectionObjViewController.GetInstance().isInCollectionObj() &&
            ((tvc != null) ? tvc.isInTitleView() : true);
    }

    void nextPage()
    {
        currentPage++;
        // Clamping keeps the page within 1 to the category total, so Next on the last page stays
        // there and only refreshes.
        currentPage = Mathf.Clamp( currentPage , 1 , ( currentCollectionType == CollectionType.Normal ) ? totalPage : spTotalPage );
        updateBtn();
        updatePage();
    }

    void previousPage()
    {
        currentPage--;
        currentPage = Mathf.Clamp(currentPage, 1, (currentCollectionType == CollectionType.Normal) ? totalPage : spTotalPage);
        updateBtn();
        updatePage();
    }

    void updateBtn()
    {
        // Only the colours change; the buttons still respond, and the clamp in nextPage and
        // previousPage holds the range.
        uis_preivousPage.color = ( currentPage == 1  ) ? c_disable : c_enable;
        uis_nextPage.color = ( currentPage == (( currentCollectionType == CollectionType.Normal ) ? totalPage : spTotalPage )  ) ? c_disable : c_enable;
    }

    void changeCategory(CollectionType ct)
    {
        // Choosing the current category again is ignored, so the page is not reset to 1.
        if ( currentCollectionType == ct )
        {
            return;
        }

        currentPage = 1;
        currentCollectionType = ct;
        updatePage();
        updateBtn();
    }

    public void clickedObj(string ID)
    {
        if (!canClickInObj())
        {
            return;
        }

        AudioSet.PlayOneShot("click");

        if (ID != string.Empty)
        {
            if (b_selectionMode)
            {
                if ( OnSelectedChar != null)
                {
                    OnSelectedChar(ID);
                }
            }
            else
            {
                CollectionObjViewController.GetInstance().openCollectionObjPage(ID);
            }
        }
    }

    bool canClickInObj()
    {
        return !CollectionObjViewController.GetInstance().isInCollectionObj();
    }

    /// <summary>
    /// Editor context menu command that rebuilds the slot list from the CollectionPageBtn
    /// components under go_pool. GetComponentsInChildren order sets the slot order, and inactive
    /// children are left out by default.
    /// </summary>
    [ContextMenu("Get Ref")]
    public void getRef()
    {
        list_CollectionPageBtn = new List<CollectionPageBtn>();
        CollectionPageBtn[] ref_collectionOwnedBtns = go_pool.GetComponentsInChildren<CollectionPageBtn>();
        for (int a = 0; a < ref_collectionOwnedBtns.Length; a++)
        {
            list_CollectionPageBtn.Add(ref_collectionOwnedBtns[a]);
        }
    }
	
}
