/*
 * Runs a capsule-machine minigame as a state machine. A coin (insertCoin) moves it from
 * WaitInsertCoin to NormalCoin or SpecialCoin and enables the machine collider. Each tap
 * (pressBtn, or Space via Update) adds to a bar that LateUpdate drains every frame, and a full bar
 * releases a ball (releaseCacha) with a randomly drawn result ID. ballReleased then waits three
 * seconds, or less if the GetCacha button is pressed, before showReleasedCachapon opens the result
 * view, records the prize with GameController and resets the bar. A new coin is accepted only
 * after GetCachaponViewController raises its closed event, and every state change refreshes the
 * game's back button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CachaponController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only when no other CachaponController is found at that moment.
    /// </summary>
    private static CachaponController _Instance;

    /// <summary>
    /// Seconds without a tap, while a coin is in, before LateUpdate restarts the looping button
    /// tween.
    /// </summary>
    public float resetBtnTime = 1f;

    /// <summary>
    /// Fill level of the bar from 0 to 1: each tap adds 0.07, LateUpdate subtracts a step every
    /// frame, and reaching 1 releases a ball.
    /// </summary>
    private float currentCachaBarValue;
    /// <summary>
    /// Per-frame drain used while the bar is at or below 0.7. It is not scaled by frame time, so
    /// the drain per second grows with frame rate. Start lowers both speeds to 0.001 when the
    /// platform debug flag is on in a debug build.
    /// </summary>
    public float decreasingMinSpeed = 0.007f;
    /// <summary>
    /// Per-frame drain used once the bar is above 0.7; tuneDecreasingSpeed keeps it between
    /// decreasingMinSpeed and 0.1.
    /// </summary>
    public float decreasingMaxSpeed = 0.007f;

    public UISlider[] uiSlider_cachaBar;        //bar is filling once you clicked the btn.

    public TweenScale ts_cacha;                 //cacha btn size is increasing once you clicked the btn ? (meaningless ?)
    public UIPlayAnimation uiBtnPlayAnimation_cacha;

    public UISprite uis_cahcaBall;
    public Animation animation_cachaBall;
    public AnimationClip animationC_release;
    public AnimationClip animationC_idle;

    /// <summary>
    /// Sprite names; releaseCacha picks one at random for each normal draw.
    /// </summary>
    public string[] ballColor;                  //normal ball list
    public string specialBall;                  //special ball

    private string currentGetCachaponID;        //this will determine the CachaResult page to show which char.
    private string currentBallSprite;           //this will determine the ball color.
    private CachaponType currentCachaponType = CachaponType.Normal;     //normal/special?
    private CachaponState currentState = CachaponState.WaitInsertCoin;  //current state

    public AudioSource as_source;

    public UISprite uis_coinBtn;
    public UISprite uis_coinIcon;
    public UISprite uis_spCoinBtn;
    public UISprite uis_spCoinIcon;

    public TweenColor tc_coin;
    public TweenColor tc_spCoin;

    public Color enableColor;
    public Color disableColor;

    public GameObject go_normalCachaBtn;
    public GameObject go_specialCachaBtn;

    public TweenPosition tp_cachaBtn;
    public AnimationCurve animationCurve_cacheBtn;

    public Collider collider_cachapon;

    /// <summary>
    /// Seconds since the last tap or the last tween restart; LateUpdate compares it with
    /// resetBtnTime.
    /// </summary>
    private float lastTimClickedDuration = 0f;

    public UILabel uiLabel_Price;

    public UILabel uiLabel_min;
    public UILabel uiLabel_max;
    /// <summary>
    /// False from releaseCacha until reset. While false, taps are ignored and the bar drain pauses
    /// during the ball release.
    /// </summary>
    private bool _avaliableCacha = true;

    public CachaponController()
    {

    }

    void Awake()
    {
        // When another instance exists, only this component is destroyed, and neither the instance
        // nor the listener is registered.
        if (FindObjectsOfType(typeof(CachaponController)).Length > 1)
        {
            Debug.Log("More than 1 Cahchapon Controller");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;

        // Subscribed here and removed in OnDestroy.
        addListener();
    }

    public static CachaponController GetInstance()
    {
        return _Instance;
    }

    void Start()
    {
        if (PlatformSettings.GetInstance().isDebug && Debug.isDebugBuild)
        {
            decreasingMinSpeed = 0.001f;
            decreasingMaxSpeed = 0.001f;
        }

        updatePriceTag();

        // Entering WaitInsertCoin disables the machine collider and starts the coin button colour
        // tweens before any coin is inserted.
        changeState(CachaponState.WaitInsertCoin);
    }

   
    #region eventListener
    void addListener()
    {
        GetCachaponViewController.OnGetCachaponViewClosed += onGetCachaponViewClosed;
    }

    void removeListener()
    {
        GetCachaponViewController.OnGetCachaponViewClosed -= onGetCachaponViewClosed;
    }

    void OnDestroy()
    {
        removeListener();
    }

    /// <summary>
    /// This is the only path back to WaitInsertCoin after a prize. Until the result view closes,
    /// the controller stays in ShowingCacha and insertCoin ignores coins.
    /// </summary>
    void onGetCachaponViewClosed()
    {
        changeState(CachaponState.WaitInsertCoin);
    }
    #endregion

    #region public method

    /// <summary>
    /// Routes machine buttons. Cachapon taps fill the bar and Reset does nothing. GetCacha works
    /// only in ReleasedCachapon, where it skips the rest of the wait before the result shows.
    /// </summary>
    public void pressBtn(CachaponBtnType cbt)
    {
        switch ( cbt)
        {
            case CachaponBtnType.Cachapon:
                pressedCachaBtn();
                break;
            case CachaponBtnType.Reset:
                break;
            case CachaponBtnType.GetCacha:
                {
                    Debug.Log("currentState: " + currentState);
                    if (currentState != CachaponState.ReleasedCachapon)
                    {
                        return;
                    }

                    clickedGetCacha();
                    break;
                }
        }
    }
    #endregion

    #region state manager
    /// <summary>
    /// The state is stored first, then its UI is applied. ReleasedCachapon has no case here because
    /// ballReleased handles its UI itself.
    /// </summary>
    void changeState(CachaponState cs)
    {
        currentState = cs;
        switch (cs)
        {
            case CachaponState.WaitInsertCoin:
                enableCachaponBtn(false);
                resetBtn();
                break;
            case CachaponState.NormalCoin:
                enableCachaponBtn(true);
                resetCoinBtn();
                setCachaBtnIcon( CachaponCoinType.Normal);
                break;
            case CachaponState.SpecialCoin:
                enableCachaponBtn(true);
                resetCoinBtn();
                setCachaBtnIcon(CachaponCoinType.Special);
                break;
            // Hides both machine buttons while the ball animation plays. The collider stays
            // enabled until ballReleased, but taps are already blocked by _avaliableCacha.
            case CachaponState.ReleasingCachapon:
                resetCachaBtnIcon();
                break;
            case CachaponState.ShowingCacha:
                break;
        }

        // Runs for every state, so the back button follows each change.
        GameViewController.GetInstance().updateBackBtn();
    }
    #endregion

    void pressedCachaBtn()
    {
        // Ignores taps from release until reset, so a full bar cannot release twice.
        if (!_avaliableCacha)
        {
            return;
        }

        AudioSet.PlayOneShot("clickBall");
        // Worked example with no drain: 14 taps reach 0.98, and the 15th reaches 1.05, which is
        // clamped to 1 and releases the ball. The drain in LateUpdate raises the real count.
        currentCachaBarValue += 0.07f;                          //every clicked fill some bar.

        // A tap stops the idle loop tween and zeroes the idle timer. LateUpdate restarts the loop
        // after resetBtnTime seconds without taps.
        if (tp_cachaBtn != null)
        {
            tp_cachaBtn.enabled = false;
            tp_cachaBtn.ResetToBeginning();
            lastTimClickedDuration = 0f;
        }

        // Pitch rises with the bar; for example, a bar of 0.49 plays the fill sound at pitch 1.49.
        as_source.pitch = 1 + currentCachaBarValue;
        AudioSet.PlayOneShot("fillBar", as_source);
        if (currentCachaBarValue >= 1)                          //once it's overload, release the cacha.
        {
            currentCachaBarValue = 1;
            releaseCacha();
        }

        // Sliders are updated after clamping, so they show 1 rather than the overshoot.
        updateCachaBar();

        // The tap bounce grows with the bar: at 0.5 the button scales to 1.05 in Y, and at a full
        // bar to 1.1.
        ts_cacha.to = new Vector3(1, 1 + currentCachaBarValue / 10, 1); 
        ts_cacha.ResetToBeginning();
        ts_cacha.Play(true);                                    //btn effect
    }

    /// <summary>
    /// Accepts a coin only in WaitInsertCoin. A normal coin charges eachDrawPrice through
    /// GameController and plays an error sound when the player cannot afford it. A special coin is
    /// accepted here with no charge.
    /// </summary>
    public void insertCoin(CachaponCoinType cct)  //normal/special btn.
    {
        if (currentState != CachaponState.WaitInsertCoin)
        {
            return;
        }

        switch (cct)
        {
            case CachaponCoinType.Normal:
                if (GameController.GetInstance().enoughCoin(GameController.GetInstance().eachDrawPrice))
                {
                    AudioSet.PlayOneShot("insertCoin");
                    GameController.GetInstance().usedCoin(GameController.GetInstance().eachDrawPrice);
                    changeState(CachaponState.NormalCoin);
                    // The draw type is kept until reset sets it back to Normal. genCachaponResult
                    // and releaseCacha read it.
                    currentCachaponType = CachaponType.Normal;
                }
                else
                {
                    AudioSet.PlayOneShot("error");
                }
                break;
            case CachaponCoinType.Special:
                {
                    changeState(CachaponState.SpecialCoin);
                    currentCachaponType = CachaponType.Special;
                    break;
                }
        }
    }

    #region check btn(gashapon btn?) texture

    /// <summary>
    /// Sets the WaitInsertCoin look: restarts both coin colour tweens forward and gives both coin
    /// buttons and icons the enabled colour.
    /// </summary>
    void resetBtn()
    {
        if (tc_coin != null)
        {
            tc_coin.ResetToBeginning();
            tc_coin.Play(true);
        }

        if (tc_spCoin != null)
        {
            tc_spCoin.ResetToBeginning();
            tc_spCoin.Play(true);
        }

        uis_coinBtn.color = enableColor;
        if(uis_coinIcon != null)
        {
            uis_coinIcon.color = enableColor;
        }

        if ( uis_spCoinBtn != null)
        {
            uis_spCoinBtn.color = enableColor;
            uis_spCoinIcon.color = enableColor;
        }
    }
    /// <summary>
    /// Disables the coin colour tweens and returns them to their start values before
    /// setCachaBtnIcon sets fixed colours.
    /// </summary>
    void resetCoinBtn()
    {
        if (tc_coin != null)
        {
            tc_coin.enabled = false;
            tc_coin.ResetToBeginning();
        }

        if (tc_spCoin != null)
        {
            tc_spCoin.enabled = false;
            tc_spCoin.ResetToBeginning();
        }
    }

    /// <summary>
    /// Marks the chosen coin type: its button and icon take enableColor and the other type's take
    /// disableColor. Only the matching machine button is shown.
    /// </summary>
    void setCachaBtnIcon(CachaponCoinType cct)
    {
        uis_coinBtn.color = (cct == CachaponCoinType.Normal) ? enableColor : disableColor;
        if (uis_coinIcon != null)
        {
            uis_coinIcon.color = (cct == CachaponCoinType.Normal) ? enableColor : disableColor;
        }

        if (uis_spCoinBtn != null)
        {
            uis_spCoinBtn.color = (cct == CachaponCoinType.Special) ? enableColor : disableColor;
            uis_spCoinIcon.color = (cct == CachaponCoinType.Special) ? enableColor : disableColor;
        }

        if (go_normalCachaBtn != null)
        {
            go_normalCachaBtn.SetActive(cct == CachaponCoinType.Normal);
        }
        setBtnTweenPosition();

        if (go_specialCachaBtn != null)
        {
            go_specialCachaBtn.SetActive(cct == CachaponCoinType.Special);
        }
    }

    void resetCachaBtnIcon()
    {
        if (go_normalCachaBtn != null)
        {
            go_normalCachaBtn.SetActive(false);
        }

        if (go_specialCachaBtn != null)
        {
            go_specialCachaBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the machine button as a looping tween on animationCurve_cacheBtn and zeroes the
    /// idle timer, so LateUpdate waits another resetBtnTime before calling this again.
    /// </summary>
    void setBtnTweenPosition()
    {
        if (tp_cachaBtn != null)
        {
            tp_cachaBtn.animationCurve = animationCurve_cacheBtn;
            tp_cachaBtn.style = UITweener.Style.Loop;
            tp_cachaBtn.Play(true);
			
			lastTimClickedDuration = 0f;
        }
    }

    #endregion

    /// <summary>
    /// Writes the same fill value to every bar slider.
    /// </summary>
    void updateCachaBar()
    {
        for (int a = 0; a < uiSlider_cachaBar.Length; a++)
        {
            uiSlider_cachaBar[a].sliderValue = currentCachaBarValue;
        }
    }

    void updatePriceTag()
    {
        if (uiLabel_Price != null)
        {
            // The "#,###" format groups thousands, so 1500 becomes "1,500"; a price of 0 gives an
            // empty label.
            uiLabel_Price.text = GameController.GetInstance().eachDrawPrice.ToString("#,###");
        }
    }


    void Update()
    {
        // Space ("Jump") acts as a tap once a coin is in, as the machine's collider does.
        if (Input.GetButtonDown("Jump") && (currentState == CachaponState.NormalCoin || currentState == CachaponState.SpecialCoin))
        {
            pressedCachaBtn();
        }
    }

    void LateUpdate()
    {
        // Nothing drains while a ball is being released, so the bar stays full until reset sets it
        // to 0.
        if (!_avaliableCacha)
        {
            return;
        }

        // A bar at exactly 0 is still reduced by one step, then set back to 0 on the next frame.
        if (currentCachaBarValue < 0)
        {
            currentCachaBarValue = 0;
        }
        else
        {
            // Example with max 0.01 and min 0.005: a bar of 0.8 loses 0.01 this frame, while a bar
            // of 0.5 loses 0.005.
            currentCachaBarValue -= (currentCachaBarValue > 0.7f) ? decreasingMaxSpeed : decreasingMinSpeed;
            updateCachaBar();

            //reset btn ui positon
            if (currentState == CachaponState.NormalCoin || 
				currentState == CachaponState.SpecialCoin)
            {
                if (tp_cachaBtn != null)
                {
                    // The idle timer runs only with a coin in.
                    lastTimClickedDuration += Time.deltaTime;
					
					if ( lastTimClickedDuration >= resetBtnTime)
                    {
                        setBtnTweenPosition();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the result ID is drawn before the ball sprite, both using
    /// currentCachaponType, and only then does the state move to ReleasingCachapon.
    /// </summary>
    void releaseCacha()
    {
        _avaliableCacha = false;
        AudioSet.PlayOneShot("fullBar");

        //genrate result id
        currentGetCachaponID = genCachaponResult();

        //get which ball color
        currentBallSprite = (currentCachaponType == CachaponType.Normal) ? ballColor[UnityEngine.Random.Range(0, ballColor.Length)] : specialBall;

        //reset its scale
        uis_cahcaBall.spriteName = currentBallSprite;
        uis_cahcaBall.transform.localScale = Vector3.one;

        //play the anim
        animation_cachaBall.enabled = true;
        animation_cachaBall.clip = animationC_release;
        uiBtnPlayAnimation_cacha.enabled = true;
        AudioSet.PlayOneShot("releaseBall");

        //change state
        changeState(CachaponState.ReleasingCachapon);
    }

    /// <summary>
    /// Public entry for the end of the ball release. It disables the machine collider and the
    /// play-animation component, then starts showReleasedCachapon with a 3 second delay. The
    /// coroutine is started by name so that clickedGetCacha can stop and restart it.
    /// </summary>
    public void ballReleased()
    {
        enableCachaponBtn(false);
        uiBtnPlayAnimation_cacha.enabled = false;

        changeState(CachaponState.ReleasedCachapon);
        StartCoroutine("showReleasedCachapon", 3f);
    }

    void clickedGetCacha()
    {
        // Cancels the pending 3 second wait and starts the coroutine again with no delay, so the
        // result opens once.
        StopCoroutine("showReleasedCachapon");
        StartCoroutine("showReleasedCachapon", 0f);
    }

    void enableCachaponBtn( bool b)
    {
        collider_cachapon.enabled = b;
    }

    /// <summary>
    /// Opens the result view with the ball sprite and ID chosen in releaseCacha and records the
    /// prize with GameController. Only after that does it reset and enter ShowingCacha.
    /// </summary>
    IEnumerator showReleasedCachapon( float sec)
    {
        yield return new WaitForSeconds(sec);

        GetCachaponViewController.GetInstance().init(getCurrentBallColor(), getCurrentCachaponID());
        GetCachaponViewController.GetInstance().enableResultPage(true);
        GameController.GetInstance().getCachapon(currentGetCachaponID);

        reset();

        changeState(CachaponState.ShowingCacha);
    }

    /// <summary>
    /// Returns the ball to its idle clip and clears the bar and draw type. _avaliableCacha turns
    /// true here, so taps and the drain resume.
    /// </summary>
    void reset()
    {
        resetball();
        currentCachaBarValue = 0;
        currentCachaponType = CachaponType.Normal;
        _avaliableCacha = true;
    }

    void resetball()
    {
        animation_cachaBall.enabled = true;
        animation_cachaBall.clip = animationC_idle;
        animation_cachaBall.Play();
    }

    /// <summary>
    /// Draws a uniformly random profile ID from GameController's normal or special list. Integer
    /// Random.Range excludes its upper bound, so a list of 5 gives index 0 to 4. The chosen list
    /// needs at least one entry.
    /// </summary>
    string genCachaponResult()
    {
        int listSize = (currentCachaponType == CachaponType.Normal) ? GameController.GetInstance().list_cachaProfile.Count
                                                                    : GameController.GetInstance().list_spCachaProfile.Count;
        return (currentCachaponType == CachaponType.Normal) ? GameController.GetInstance().list_cachaProfile[UnityEngine.Random.Range(0, listSize)].ID
                                                            : GameController.GetInstance().list_spCachaProfile[UnityEngine.Random.Range(0, listSize)].ID;
    }

    public string getCurrentBallColor()
    {
        return currentBallSprite;
    }

    public string getCurrentCachaponID()
    {
        return currentGetCachaponID;
    }

    public CachaponState getCurrentState()
    {
        return currentState;
    }

    /// <summary>
    /// Shows the current drain speeds on the debug labels.
    /// </summary>
    public void updateText()
    {
        uiLabel_max.text = decreasingMaxSpeed.ToString();
        uiLabel_min.text = decreasingMinSpeed.ToString();
    }

    /// <summary>
    /// Debug steps of 0.001. Each speed is clamped against the other so that min never exceeds max.
    /// With both at 0.007, DecreaseMax computes Clamp(0.006, 0.007, 0.1) = 0.007 and leaves max
    /// unchanged. Max is capped at 0.1 and min floored at 0.
    /// </summary>
    public void tuneDecreasingSpeed(DebugBtnType debugBtnType)
    {
        switch ( debugBtnType)
        {
            case DebugBtnType.DecreaseMax:
                decreasingMaxSpeed = Mathf.Clamp(decreasingMaxSpeed - 0.001f, decreasingMinSpeed, 0.1f);
                updateText();
                break;
            case DebugBtnType.IncreaseMax:
                decreasingMaxSpeed = Mathf.Clamp(decreasingMaxSpeed + 0.001f, decreasingMinSpeed, 0.1f);
                updateText();
                break;
            case DebugBtnType.DecreaseMin:
                decreasingMinSpeed = Mathf.Clamp(decreasingMinSpeed - 0.001f, 0f, decreasingMaxSpeed);
                updateText();
                break;
            case DebugBtnType.IncreaseMin:
                decreasingMinSpeed = Mathf.Clamp(decreasingMinSpeed + 0.001f, 0f, decreasingMaxSpeed);
                updateText();
                break;
        }
    }

}
