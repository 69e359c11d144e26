/*
 * showPopUp stores the dialog and fills the labels, and PopUpBtn sends clicks to clickedBtn, which
 * reads the button from the stored dialog. Closing happens before the action runs, so an action
 * that opens another pop-up is not hidden by this click.
 */
using UnityEngine;

/// <summary>
/// Singleton pop-up: shows a dialog's message and its buttons' labels; a button runs its action and
/// closes the pop-up.
/// </summary>
public class PopUpViewController : MonoBehaviour {

    public GameObject go_root;
    public UILabel uiLabel_message;
    public UILabel[] uiLabel_btns;

    private TwoBtnDialog currentDialog;

    private static PopUpViewController _Instance;

    void Awake()
    {
        if (FindObjectsOfType(typeof(PopUpViewController)).Length > 1)
        {
            Debug.LogWarning("Duplicated PopUpViewController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;
        // The pop-up starts closed until showPopUp is called.
        go_root.SetActive(false);
    }

    public static PopUpViewController GetInstance()
    {
        return _Instance;
    }

    public void showPopUp(bool b, TwoBtnDialog dialog)
    {
        currentDialog = dialog;
        go_root.SetActive(b);
        if (!b)
        {
            return;
        }

        uiLabel_message.text = dialog.message;
        // Bounded by both counts: with 3 labels and 2 dialog buttons, the third label keeps its
        // earlier text.
        for (int i = 0; i < uiLabel_btns.Length && i < dialog.buttons.Count; i++)
        {
            // An empty label keeps the button's own text.
            if (!string.IsNullOrEmpty(dialog.buttons[i].label))
            {
                uiLabel_btns[i].text = dialog.buttons[i].label;
            }
        }
    }

    public void clickedBtn(int index)
    {
        AudioSet.PlayOneShot("click");
        // The index must be within the stored dialog's buttons; the button is read before closing
        // replaces nothing but the view.
        ButtonAction button = currentDialog.buttons[index];
        showPopUp(false, currentDialog);

        if (button.action != null)
        {
            button.action();
        }
    }
}
