/*
 * Drives the cross-promotion panel as a state machine whose transitions run in the setCPState
 * coroutine, which callers must start with StartCoroutine, since an iterator's body runs only when
 * stepped. currentState is the shared state: the coroutine rechecks it after each tween wait, so a
 * call made meanwhile wins. Tiles are filled by loadCategory, which queues one tile and entry pair
 * per shown entry. loadNextQueuedData then hands one pair to its tile, and each
 * finishedLoadingQueuedData call hands over the next. The category and view buttons are refreshed
 * from _currentCategory and currentState after every change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cross-promotion panel: hidden, small or expanded, with app tiles of the current category.
/// Tiles load their icons one after another.
/// </summary>
public class CrossPromotionViewController : MonoBehaviour {

    /// <summary>
    /// Asked before the panel shows; false keeps it hidden.
    /// </summary>
    public delegate bool ExternalActivateCPPanelConstraint();

    public GameObject go_root;
    // hidden <-> small, and small <-> expanded
    public TweenPosition tp_show;
    public TweenPosition tp_expand;

    public List<CrossPromotionGenericBtn> list_genericBtn = new List<CrossPromotionGenericBtn>();
    public List<CrossPromotionCategoryBtn> list_categoryBtn = new List<CrossPromotionCategoryBtn>();
    public List<CrossPromotionViewBtn> list_viewBtn = new List<CrossPromotionViewBtn>();

    public string s_hotSpriteName = "cp_badge_hot";
    public string s_newSpriteName = "cp_badge_new";

    /// <summary>
    /// Starts at HideCP, the zero value, until setCPState first runs.
    /// </summary>
    public CrossPromotionViewState currentState { get; private set; }

    private CrossPromotionCategoryType _currentCategory;
    /// <summary>
    /// Null allows every state.
    /// </summary>
    private ExternalActivateCPPanelConstraint _externalConstraint;
    /// <summary>
    /// Pending icon loads, handed out one at a time; cleared whenever a category is loaded.
    /// </summary>
    private Queue<KeyValuePair<CrossPromotionGenericBtn, CPUnitData>> _loadingQueue = new Queue<KeyValuePair<CrossPromotionGenericBtn, CPUnitData>>();

    private static CrossPromotionViewController _Instance;

    /// <summary>
    /// A second controller destroys only its own component, so _Instance stays on the first one.
    /// </summary>
    void Awake() {
        if (FindObjectsOfType(typeof(CrossPromotionViewController)).Length > 1) {
            Debug.LogWarning("Duplicated CrossPromotionViewController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;
    }

    void Start() {
        updateCategoryBtn();
        updateViewBtn();
    }

    public static CrossPromotionViewController GetInstance() {
        return _Instance;
    }

    public void setExternalCPActivateConstraint(ExternalActivateCPPanelConstraint constraint) {
        _externalConstraint = constraint;
    }

    /// <summary>
    /// Moves the panel to the state with its tweens. Any state but HideCP needs the external
    /// constraint's consent unless skipConstraint. HideToShowCP refills the tiles and ends in SmallCP.
    /// </summary>
    public IEnumerator setCPState(CrossPromotionViewState state, bool skipConstraint) {
        // HideCP is never blocked, so the panel can always be closed; with no constraint set,
        // every state is allowed.
        if (state != CrossPromotionViewState.HideCP && !skipConstraint && _externalConstraint != null && !_externalConstraint()) {
            Debug.Log("- CP - not allowed: " + state);
            yield break;
        }

        Debug.Log("- CP - state: " + currentState + " -> " + state);
        // Leaving BigCP rewinds the expand tween first, so hiding from BigCP plays both tweens
        // backward together.
        if (currentState == CrossPromotionViewState.BigCP && state != CrossPromotionViewState.BigCP)
            tp_expand.Play(false);

        currentState = state;
        // Buttons follow the new state at once, so Expand and Shrink are both off during slide-in
        // and hide.
        updateViewBtn();

        switch (state) {
            case CrossPromotionViewState.HideCP:
                tp_show.Play(false);
                yield return new WaitForSeconds(tp_show.duration);
                // A show started meanwhile keeps the panel.
                if (currentState == CrossPromotionViewState.HideCP)
                    go_root.SetActive(false);
                break;
            case CrossPromotionViewState.HideToShowCP:
                go_root.SetActive(true);
                loadCategory();
                tp_show.Play(true);
                yield return new WaitForSeconds(tp_show.duration);
                // Only a slide-in that is still pending becomes SmallCP; a hide or expand set
                // during the wait stands.
                if (currentState == CrossPromotionViewState.HideToShowCP) {
                    currentState = CrossPromotionViewState.SmallCP;
                    updateViewBtn();
                }
                break;
            // SmallCP has no case, as leaving BigCP already rewound the expand tween above.
            case CrossPromotionViewState.BigCP:
                tp_expand.Play(true);
                break;
        }
    }

    public CrossPromotionCategoryType getCurrentCategory() {
        return _currentCategory;
    }

    public void clickedCategory(CrossPromotionCategoryType type) {
        Debug.Log("- CP - category: " + type);
        _currentCategory = type;
        updateCategoryBtn();
        loadCategory();
    }

    public void clickedViewBtn(CrossPromotionViewBtnType type) {
        switch (type) {
            case CrossPromotionViewBtnType.Expand:
                if (currentState == CrossPromotionViewState.SmallCP)
                    StartCoroutine(setCPState(CrossPromotionViewState.BigCP, false));
                break;
            case CrossPromotionViewBtnType.Shrink:
                if (currentState == CrossPromotionViewState.BigCP)
                    StartCoroutine(setCPState(CrossPromotionViewState.SmallCP, false));
                break;
        }
    }

    /// <summary>
    /// Opens the app when its URL scheme can be opened, else its store page.
    /// </summary>
    public void clickedGenericBtn(CPUnitData cpu) {
        if (cpu == null)
            return;

        string url = CPController.GetInstance().isAppInstalled(cpu.urlScheme) ? cpu.urlScheme + "://" : cpu.linkPath;
        Debug.Log("- CP - open: " + url);
        Application.OpenURL(url);

        FlurryController.logEventWithParameters("Cross Promotion Panel", "Cross Promotion App", cpu.urlScheme);
    }

    /// <summary>
    /// Any tile's report advances the queue; the tile passed is not compared with the one last
    /// loaded.
    /// </summary>
    public void finishedLoadingQueuedData(CrossPromotionGenericBtn btn) {
        loadNextQueuedData();
    }

    /// <summary>
    /// One tile per entry of the current category, extra tiles hidden; the icons are fetched in
    /// turn, each after the previous one arrived.
    /// </summary>
    void loadCategory() {
        List<CPUnitData> list = CPController.GetInstance().getCPUnitData(_currentCategory);
        _loadingQueue.Clear();

        for (int i = 0; i < list_genericBtn.Count; i++) {
            // Example: 6 tiles and 4 entries enable and queue tiles 0 to 3 and disable 4 and 5;
            // entries beyond the tile count stay unshown.
            bool b = i < list.Count;
            list_genericBtn[i].enableBtn(b);
            if (b) {
                list_genericBtn[i].readyLoadingIcon();
                _loadingQueue.Enqueue(new KeyValuePair<CrossPromotionGenericBtn, CPUnitData>(list_genericBtn[i], list[i]));
            }
        }

        loadNextQueuedData();
    }

    void loadNextQueuedData() {
        // An empty queue ends the chain, so an extra report does nothing.
        if (_loadingQueue.Count == 0)
            return;

        KeyValuePair<CrossPromotionGenericBtn, CPUnitData> pair = _loadingQueue.Dequeue();
        // The next pair waits for the next finishedLoadingQueuedData call.
        pair.Key.updateCPUnitData(pair.Value);
    }

    void updateCategoryBtn() {
        for (int i = 0; i < list_categoryBtn.Count; i++)
            list_categoryBtn[i].updateIcon();
    }

    void updateViewBtn() {
        for (int i = 0; i < list_viewBtn.Count; i++) {
            CrossPromotionViewBtn btn = list_viewBtn[i];
            // Expand is enabled only in SmallCP, every other button type only in BigCP.
            btn.enableBtn(btn.crossPromotionViewBtnType == CrossPromotionViewBtnType.Expand ?
                currentState == CrossPromotionViewState.SmallCP : currentState == CrossPromotionViewState.BigCP);
        }
    }
}
