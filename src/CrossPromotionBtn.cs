/*
 * At startup each button reads its own entry from the CrossPromotionManager singleton, shows its
 * installed marker when the target app's URL scheme can be opened, and hides itself when no store
 * link exists for the current platform. Hiding a button raises the static OnDisableBtn event,
 * which CrossPromotionGridUpdate uses to re-lay out its grid. A click opens the installed app
 * through its scheme, or else the store link, and then logs the button type. Awake calls into the
 * manager, so the manager's Awake must already have set its instance, or GetInstance returns null.
 */
using UnityEngine;
using System;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief パネルボタンのやつ
 */
public class CrossPromotionBtn : MonoBehaviour {

    /// <summary>
    /// Shared by every button; it is raised once for each button that hides itself.
    /// </summary>
    public static Action OnDisableBtn;

    public CrossPromotionBtnType crossPromotionBtnType;

    public UISprite uis_installed;

    public TweenPosition tp_root;
    public UISprite uis_root;

    public int btnSlot;

	// Use this for initialization

    private void Awake()
    {
        // updateBtn runs first, so the marker is set even when checkActiveBtn then hides the
        // object.
        updateBtn();
        checkActiveBtn();

    }

    private void addListener()
    {
        CrossPromotionManager.OnChangePromotionIcon += onChangePromotionIcon;
    }

    private void removeListener()
    {
        CrossPromotionManager.OnChangePromotionIcon -= onChangePromotionIcon;
    }

    private void OnEnable()
    {
    }

    private void checkActiveBtn()
    {

        if (crossPromotionBtnType == CrossPromotionBtnType.Penny)
        {
            Debug.Log(CrossPromotionManager.GetInstance().getPromotionURL(crossPromotionBtnType));
        }
        // getPromotionURL returns string.Empty when the type has no entry. An entry whose linkpath
        // is null does not equal string.Empty, so its button stays active.
        if (CrossPromotionManager.GetInstance().getPromotionURL(crossPromotionBtnType) == string.Empty)
        {
            gameObject.SetActive(false);

            if (OnDisableBtn != null)
            {
                OnDisableBtn();
            }
        }
    }

    private void OnDisable()
    {
    }

    private void onChangePromotionIcon()
    {
    }
    private void OnClick()
    {
        clicked();
    }

    private void clicked()
    {
        string urlScheme = CrossPromotionManager.GetInstance().getURLScheme(crossPromotionBtnType);
        // Without a scheme there is no way to check for the app, so the store link is opened.
        if (string.IsNullOrEmpty(urlScheme))
        {
            Application.OpenURL(CrossPromotionManager.GetInstance().getPromotionURL(crossPromotionBtnType));
        }
        else
        {
            if(CrossPromotionManager.GetInstance().isAppInstalled(urlScheme))
            {
                Application.OpenURL(urlScheme + "://");
            }
            else
            {
                Application.OpenURL(CrossPromotionManager.GetInstance().getPromotionURL(crossPromotionBtnType));
            }
        }

        FlurryController.logEventWithParameters("Cross Promotion Btn", "Cross Promotion App", crossPromotionBtnType.ToString());
    }

    private void updateBtn()
    {
        // The installed marker is optional; buttons without one skip the check.
        if (uis_installed == null)
        {
            return;
        }
        string urlScheme = CrossPromotionManager.GetInstance().getURLScheme(crossPromotionBtnType);

        uis_installed.enabled = CrossPromotionManager.GetInstance().isAppInstalled(urlScheme);
    }
}
