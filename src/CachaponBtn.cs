/*
 * Passes presses to the cachapon controller and swaps the root sprite between pressed and
 * unpressed names.
 */
using UnityEngine;

public class CachaponBtn : MonoBehaviour {
    public CachaponController cachaponController;
    public CachaponBtnType cachaponBtnType;
    public string pressedName;
    public string unpressedName;
    public UISprite uis_root;
    

    private void OnPress(bool b) {
        if (b) {
            // The controller is notified before the null check, so a press still works without a
            // sprite; a release notifies nothing.
            pressed();

            if (uis_root == null) return;
            uis_root.spriteName = pressedName;
        }
        else {
            if (uis_root == null) return;
            uis_root.spriteName = unpressedName;
        }
    }

    private void pressed() {
        cachaponController.pressBtn(cachaponBtnType);
    }
}
