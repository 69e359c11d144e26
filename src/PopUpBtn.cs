using UnityEngine;

/// <summary>
/// Forwards an NGUI click on a pop-up button to PopUpViewController.
/// </summary>
public class PopUpBtn : MonoBehaviour {

    public PopUpViewController popUpViewController;
    public int index;

    void OnClick()
    {
        clicked();
    }

    void clicked()
    {
        popUpViewController.clickedBtn(index);
    }
}
