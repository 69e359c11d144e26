using UnityEngine;

/// <summary>
/// The video button of a cross-promotion tile; shown by the tile only when its entry has a video.
/// </summary>
public class CrossPromotionExtendBtn : MonoBehaviour {
    public CrossPromotionGenericBtn crossPromotionGenericBtn;

    private void OnClick() {
        crossPromotionGenericBtn.clickedVideo();
    }
}
