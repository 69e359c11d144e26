/*
 * A category tab forwards its own type to the view controller when clicked, and shows the on or
 * off sprite depending on that category.
 */
using UnityEngine;

public class CrossPromotionCategoryBtn : MonoBehaviour {

    public CrossPromotionViewController crossPromotionViewController;
    public CrossPromotionCategoryType type;
    public UISprite uis_categoryIcon;
    public string s_on;
    public string s_off;

    private void OnClick() {
        clicked();
    }

    private void clicked() {
        crossPromotionViewController.clickedCategory(type);
    }

    public void updateIcon() {
        // Only the button whose type equals the controller's current category shows s_on; every
        // other one shows s_off.
        uis_categoryIcon.spriteName = (crossPromotionViewController.getCurrentCategory() == type) ? s_on : s_off;
    }
}
