/*
 * One gallery slot: a click sends its ID to CollectionViewController, and setOwned shows the owned
 * badge with its count only when the count is above zero.
 */
using UnityEngine;

public class CollectionPageBtn : MonoBehaviour
{
    public UILabel uiLabel_owned;
    public UISprite uis_ownedBg;
    public UISprite uis_icon;
    /// <summary>
    /// Empty for locked slots, which clickedObj ignores.
    /// </summary>
    public string ID;

    void OnClick()
    {
        clicked();
    }

    void clicked()
    {
        CollectionViewController.GetInstance().clickedObj(ID);
    }

    public void setOwned(int owned)
    {
        if (owned > 0)
        {
            uis_ownedBg.gameObject.SetActive(true);
            uiLabel_owned.gameObject.SetActive(true);
            uiLabel_owned.text = owned.ToString();
        }
        else
        {
            uis_ownedBg.gameObject.SetActive(false);
            uiLabel_owned.gameObject.SetActive(false);
        }
    }
}
