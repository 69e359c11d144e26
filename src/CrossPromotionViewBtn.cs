/*
 * A view button sends its view type to the view controller when clicked, and enableBtn turns its
 * collider on or off and tints its sprites.
 */
using UnityEngine;

public class CrossPromotionViewBtn : MonoBehaviour {

    public CrossPromotionViewController crossPromotionViewController;
    public CrossPromotionViewBtnType crossPromotionViewBtnType;
    public UISprite uis_bg;
    public UISprite uis_icon;

    public Color enableColor, disableColor;

    private void OnClick() {
        clicked();
    }

    private void clicked() {
        crossPromotionViewController.clickedViewBtn(crossPromotionViewBtnType);
    }

    public void enableBtn(bool b) {
        // Turning off the collider stops clicks from reaching OnClick; the color change only shows
        // the state.
        collider.enabled = b;
        if (uis_bg != null) {
            uis_bg.color = b ? enableColor : disableColor;
        }
        if (uis_icon != null) {
            uis_icon.color = b ? enableColor : disableColor;
        }
    }
}
