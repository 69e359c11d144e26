/*
 * Switches the app between screens, each set in the inspector as a list of component types plus a
 * cross-promotion flag. Awake keeps a single instance and builds the view-to-definition map. It
 * also gives the cross-promotion controller checkingState as an external constraint and hides that
 * panel if it is showing. Components register through UnvierseViewComponent.OnGameViewActive while
 * this object is enabled. Start turns off the roots of the components registered so far and shows
 * MainView. showView activates each registered component whose type is in the view's list,
 * deactivates the rest, then sets the cross-promotion state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region unvierse view component enum
public enum UnvierseViewComponentType
{
    ButtonGroup = 0,
    SoundControl,
    Language,
    Feedback,
    HowToPlay,
    Leaderboard
}
#endregion

[Serializable]
public class UnvierseViewClass
{
    public UnvierseView unvierseView;
    public List<UnvierseViewComponentType> component;  
    public bool enableCrossPromotion;
}

public class UnvierseViewController : MonoBehaviour {

    /// <summary>
    /// Inspector view definitions; if a view appears twice, init keeps the first entry and logs the
    /// repeat.
    /// </summary>
    public UnvierseViewClass[] unvierseViewClass;

    private Dictionary<UnvierseView, UnvierseViewClass> _gameViewMaps = new Dictionary<UnvierseView, UnvierseViewClass>();
    private Dictionary<UnvierseViewComponentType, UnvierseViewComponent> _gameViewComponentMaps = new Dictionary<UnvierseViewComponentType, UnvierseViewComponent>();
    private UnvierseView _currentGameView;
    private UnvierseView _previousGameView;

    private static UnvierseViewController _Instance;

	void Awake () {

        // When another controller is found, this component removes itself at once, without setting
        // _Instance or reading its definitions.
        if (FindObjectsOfType(typeof(UnvierseViewController)).Length > 1)
        {
            Debug.LogWarning("Duplicated UnvierseViewController");
            GameObject.DestroyImmediate(this);
            return;
        }

        _Instance = this;

        init();
        initCP();
    }

    /// <summary>
    /// The listener exists only while enabled, so a component whose Start runs while this is
    /// disabled is never registered.
    /// </summary>
    void OnEnable() {
        addListener();
    }

    void OnDisable() {
        removeListener();
    }

    void OnDestroy() {
        removeListener();
    }

    // Use this for initialization
    void Start () {
        disableAllView();	
        // The game opens on the main view.
        showView(UnvierseView.MainView);
	}	

    void addListener() {
        UnvierseViewComponent.OnGameViewActive += onGameViewActive;
    }

    void removeListener() {
        UnvierseViewComponent.OnGameViewActive -= onGameViewActive;
    }

    void init() {

        for (int i = 0; i < unvierseViewClass.Length; i++)
        {
            if (!_gameViewMaps.ContainsKey(unvierseViewClass[i].unvierseView))
                _gameViewMaps.Add(unvierseViewClass[i].unvierseView, unvierseViewClass[i]);
            else
                Debug.LogWarning("Duplicated Game View: " + unvierseViewClass[i].unvierseView);
        }
    }

    void initCP()
    {
        if (CrossPromotionViewController.GetInstance() != null)
        {
            CrossPromotionViewController.GetInstance().setExternalCPActivateConstraint(new CrossPromotionViewController.ExternalActivateCPPanelConstraint(checkingState));

            // Cross promotion starts hidden unless it is already in the HideCP state.
            if (CrossPromotionViewController.GetInstance().currentState != CrossPromotionViewState.HideCP)
            {
                StartCoroutine(CrossPromotionViewController.GetInstance().setCPState(CrossPromotionViewState.HideCP, false));
            }
        }
    }

    void onGameViewActive(UnvierseViewComponent component) {

        // Keyed by type, so only one component per type is kept; later ones are logged and
        // ignored.
        if (!_gameViewComponentMaps.ContainsKey(component.gameViewComponentType))
            _gameViewComponentMaps.Add(component.gameViewComponentType, component);
        else
            Debug.LogWarning("Duplicated component: " + component.gameViewComponentType);
    }

    public void showView(UnvierseView view) {

        Debug.Log("Show VIew: " + view);

        _previousGameView = _currentGameView;
        _currentGameView = view;

        // The dictionary indexer throws when the view has no entry in unvierseViewClass.
        List<UnvierseViewComponentType> components = _gameViewMaps[view].component;

        foreach (KeyValuePair<UnvierseViewComponentType, UnvierseViewComponent> pair in _gameViewComponentMaps)
            pair.Value.active(components.Contains(pair.Key));


        //after hide all component
        enableCrossPromotion(_gameViewMaps[view].enableCrossPromotion);
    }


    public void enableCrossPromotion(bool b)
    {
        if (CrossPromotionViewController.GetInstance() == null)
            return;

        if (b)
        {
            // Showing goes through HideToShowCP only when not already SmallCP; hiding is requested
            // every time.
            if (CrossPromotionViewController.GetInstance().currentState != CrossPromotionViewState.SmallCP)
                StartCoroutine(CrossPromotionViewController.GetInstance().setCPState(CrossPromotionViewState.HideToShowCP, false));
        }
        else
        {
            StartCoroutine(CrossPromotionViewController.GetInstance().setCPState(CrossPromotionViewState.HideCP, false));
        }
    }

    public void disableAllView()
    {
        foreach (KeyValuePair<UnvierseViewComponentType, UnvierseViewComponent> pair in _gameViewComponentMaps)
            pair.Value.enableView(false);
    }

    public bool checkingState()
    {
        // Read by the cross-promotion controller through the constraint registered in initCP.
        return _currentGameView == UnvierseView.MainView;
    }

    public static UnvierseViewController GetInstance() {
        return _Instance;
    }
}
