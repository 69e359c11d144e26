/*
 * Shows one cross-promotion entry: updateCPUnitData stores the entry, sets its badge, subscribes
 * to the static CPController.OnImageFetched event and starts the image fetch coroutine. The event
 * is static and shared by every button, so the handler ignores images whose urlScheme and cpType
 * differ from the stored entry. On a match it shows the texture, unsubscribes, stops the spinner
 * and reports back to the view controller. readyLoadingIcon is the reset before a new entry: it
 * hides the icon and badges and also unsubscribes. Clicks forward the stored entry to the view
 * controller.
 */
using UnityEngine;
using System.Collections;

public class CrossPromotionGenericBtn : MonoBehaviour {

    public CPUnitData currentCPUnitData;
    public CrossPromotionViewController crossPromotionViewController;

    public CrossPromotionExtendBtn crossPromotionExtendBtn;

    public UISprite uis_notification;

    //background icon for this btn
    public UITexture uit_icon;
    public GameObject go_shadow;
    public UISprite uis_installedIcon;
    public Texture2D mask;
    public UIPanel uiPanel_root;

    private bool _isUsingNewMaterial;

    public AutoRotate rotate;

    public void enableBtn(bool b){
        gameObject.SetActive(b);
    }

    public void readyLoadingIcon(){
        uit_icon.gameObject.SetActive(false);
        enableShadow(false);
        if (uis_notification != null){
            uis_notification.enabled = false;
        }
        if (uis_installedIcon != null) {
            uis_installedIcon.enabled = false;
        }

        if (rotate != null) {
            rotate.activeLoading(true);
        }

        // Dropping the subscription here stops an image that is still arriving for the previous
        // entry from reaching this button while it waits.
        removeListener();
    }

    public void updateCPUnitData(CPUnitData cpu){
        currentCPUnitData = cpu;

        if (uis_installedIcon != null) {
            uis_installedIcon.enabled = false;
        }

        if (uis_notification != null) {
            // Featured entries never show a badge, whatever their badgeType; a badgeType other
            // than the three listed leaves the badge as it was.
            if (cpu.isFeatured) {
                uis_notification.enabled = false;
            }else if (cpu.badgeType == CPBadgeType.Hot) {
                uis_notification.enabled = true;
                uis_notification.spriteName = crossPromotionViewController.s_hotSpriteName;
            }else if (cpu.badgeType == CPBadgeType.New) {
                uis_notification.enabled = true;
                uis_notification.spriteName = crossPromotionViewController.s_newSpriteName;
            }else if (cpu.badgeType == CPBadgeType.None){
                uis_notification.enabled = false;
            }
        }

        // The listener is added before the coroutine starts, so an event raised before fetchImage
        // first yields still reaches this button.
        addListener();
        StartCoroutine(CPController.GetInstance().fetchImage(cpu, CPController.GetInstance().shouldUseHDSize()));
    }

    #region Load IMG
    private void addListener(){
        CPController.OnImageFetched += onImageFeteched;
    }

    private void removeListener(){
        CPController.OnImageFetched -= onImageFeteched;
    }

    /// <summary>
    /// Unsubscribing on destroy stops the static event from calling a destroyed button.
    /// </summary>
    void OnDestroy(){
        removeListener();
    }

    private void onImageFeteched(CPUnitData cpud, Texture2D t, bool b){
        // Both fields must match; an image with the same urlScheme but another cpType is ignored.
        if (cpud.urlScheme == currentCPUnitData.urlScheme && cpud.cpType == currentCPUnitData.cpType){
            updateIcon(t);
            removeListener();

            if (rotate != null) {
                rotate.activeLoading(false);
            }

            // The controller hears back only for a matching image, after the icon is already
            // shown.
            crossPromotionViewController.finishedLoadingQueuedData(this);
        }
    }

    private void updateIcon(Texture2D t){
        enableShadow(true);
        uit_icon.mainTexture = t;
        uit_icon.gameObject.SetActive(true);

        if (crossPromotionExtendBtn != null) {
            // The extend button appears only when the entry has a non-empty videoPath.
            crossPromotionExtendBtn.gameObject.SetActive(!string.IsNullOrEmpty(currentCPUnitData.videoPath));
        }

        if (uis_installedIcon == null) return;

        uis_installedIcon.enabled = CPController.GetInstance().isAppInstalled(currentCPUnitData.urlScheme);
    }

    /// <summary>
    /// Must be run through StartCoroutine: waits a frame, uses soft clipping for one frame, then
    /// restores texture-mask clipping with mask and rebuilds the draw calls.
    /// </summary>
    public IEnumerator resetPanel(){
        yield return null;
        if (uiPanel_root != null) {
            Debug.Log("Reset Panel");
            uiPanel_root.clipping = UIDrawCall.Clipping.SoftClip;
            yield return null;
            uiPanel_root.clipping = UIDrawCall.Clipping.TextureMask;
            uiPanel_root.clipTexture = mask;
            uiPanel_root.RebuildAllDrawCalls();
        }
    }

    private void enableShadow(bool b){
        if (go_shadow != null) {
            go_shadow.SetActive(b);
        }
    }
    #endregion

    #region Click
    private void OnClick(){
        clicked();
    }

    private void clicked(){
        crossPromotionViewController.clickedGenericBtn(currentCPUnitData);
    }

    //extend btn clicked
    public void clickedVideo(){
        // The URL is opened only when an extend button is assigned.
        if (crossPromotionExtendBtn != null){
            Application.OpenURL(currentCPUnitData.videoPath);
        }
    }
    #endregion
} //CrossPromotionGenericBtn
