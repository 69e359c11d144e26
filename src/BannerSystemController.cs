/*
 * Shows and hides one cross-promotion banner. Opening it picks a random texture and replays its
 * scale and background-colour tweens, and closing it just hides it. The link action opens the
 * promotion URL, closes the banner and logs an analytics event. Button clicks reach it through
 * clicked.
 */
using UnityEngine;

public class BannerSystemController : MonoBehaviour {
    public GameObject go_banner;
    public UITexture uiTexture_banner;
    public Texture[] t_banner;
    public CrossPromotionBtnType crossPormotionType;

    public TweenScale ts_banner;
    public TweenColor tc_bannerBG;

    private static BannerSystemController _Instance;
    private bool _isInBanner;

    private void Awake() {
        // If another instance exists, only this component is removed, not its GameObject, and
        // _Instance is left unchanged.
        if (FindObjectsOfType(typeof(BannerSystemController)).Length > 1) {
            DestroyImmediate(this);
            Debug.LogWarning("More than 1 BannerSystemController");
            return;
        }

        _Instance = this;
    }

    public static BannerSystemController GetInstance() {
        return _Instance;
    }

    public void clicked(BannerBtnType bbt) {
        switch (bbt) {
            case BannerBtnType.Close:
                openBanner(false);
                break;
            case BannerBtnType.Link:
                goBannerLink();
                break;
        }
    }

    public void goBannerLink() {
        string url = CrossPromotionManager.GetInstance().getPromotionURL(crossPormotionType);
        Debug.Log("- Open banner: " + url);
        Application.OpenURL(url);
        openBanner(false);

        FlurryController.logEventWithParameters("Banner Btn", "Cross Promotion App", crossPormotionType.ToString());
    }

    public void openBanner(bool b) {
        _isInBanner = b;

        // The tweens are rewound on both open and close, so each opening replays them from the
        // start.
        ts_banner.ResetToBeginning();
        tc_bannerBG.ResetToBeginning();

        go_banner.SetActive(b);
        if (b) {
            updateBanner();
            tc_bannerBG.Play(true);
            ts_banner.Play(true);
        }
        
    }

    private void updateBanner() {
        // The int overload of Random.Range excludes the maximum, so every index is reachable; an
        // empty t_banner makes the indexing throw.
        uiTexture_banner.material.mainTexture = t_banner[Random.Range(0, t_banner.Length)];
    }

    public bool isInBanner() {
        return _isInBanner;
    }
}
