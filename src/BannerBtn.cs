/*
 * Forwards each click message to the assigned banner controller, passing this button's type.
 */
using UnityEngine;

public class BannerBtn : MonoBehaviour {
    public BannerSystemController bannerSystemController;
    public BannerBtnType bannerBtnType;

    private void OnClick(){
        clicked();
    }

    private void clicked() {
        bannerSystemController.clicked(bannerBtnType);
    }
}
