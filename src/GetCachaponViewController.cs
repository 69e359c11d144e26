/*
 * Shows a cachapon result page. init stores the ball sprite name and item ID, then
 * enableResultPage(true) resets the tweens, shows the ball sprite, loads the item texture and
 * localized name, and starts the ball's position tween after 0.5 s. finishCachaponAnimatio hides
 * the ball and plays the particles, sound and result tweens. Closing is accepted only after
 * setCanClick, which finishResult schedules two seconds later; it hides the result, raises
 * OnGetCachaponViewClosed and may ask for a review.
 */
using UnityEngine ;

public class GetCachaponViewController : MonoBehaviour 
{
    public static System.Action OnGetCachaponViewClosed ;

    public string path = "Collection/ui_item_" ;

    public GameObject go_root ;
    public TweenScale ts_cachaponResult ;
    public TweenPosition tp_cachapon ;
    public TweenScale ts_cachaponBg ;

    public UISprite uis_cachapon ;
    public UITexture uit_cachaponBg ;
    public UITexture uit_cachaponResult ;
    public UISprite uis_labelBG;
    public UILabel uiLabel_cachaponName;

    public ParticleSystem ps_open ;

    private bool _canClick ;
    private string m_s_ballSprName ;
    private string m_s_cachaponID ;

    private static GetCachaponViewController _Instance ;
    private void Awake() 
    {
        if (FindObjectsOfType(typeof(GetCachaponViewController)).Length > 1) 
        {
            DestroyImmediate(this);
            Debug.LogWarning("Double GetCachaponViewController");
        }
        else
        {
            _Instance = this ;
        }
    }

    public static GetCachaponViewController GetInstance()
    {
        return _Instance ;
    }

    /// <summary>
    /// Must come before enableResultPage(true), which reads both values.
    /// </summary>
    public void init(string _s_ballSprName, string _s_cachaponID)
    {
        m_s_ballSprName = _s_ballSprName ;
        m_s_cachaponID = _s_cachaponID ;
    }

    public void enableResultPage(bool b)
    {
        go_root.SetActive(b) ;
        if (b)
        {
            _canClick = false ;
            tp_cachapon.ResetToBeginning() ;
            ts_cachaponResult.ResetToBeginning() ;
            ts_cachaponBg.ResetToBeginning() ;

            updateBallColor() ;
            updateResultTexture() ;


            AudioSet.PlayOneShot("readyOpen");

            Debug.Log ("Play animation");
            // Invoke finds the method by name, so renaming playCachaponAnimation, playResultSFX or
            // setCanClick breaks these delayed calls.
            Invoke("playCachaponAnimation", 0.5f) ;
        }
    }

    private void updateBallColor()
    {
        uis_cachapon.enabled = true ;
        uis_cachapon.spriteName = m_s_ballSprName ;
    }

    private void updateResultTexture()
    {
        // For an ID of 12 the path is Collection/ui_item_12; a missing asset makes Resources.Load
        // return null, leaving no texture.
        uit_cachaponResult.mainTexture = Resources.Load(path + m_s_cachaponID) as Texture2D ;
        uit_cachaponResult.MakePixelPerfect() ;

        if (uiLabel_cachaponName != null)
        {
            Debug.Log ("Get uilabel: " + m_s_cachaponID) ;
            // The name label is left unchanged when no GameController exists.
            if (GameController.GetInstance () != null)
            {
                uiLabel_cachaponName.text = Localization.Get (GameController.GetInstance ().getCachaponName (m_s_cachaponID)) ;
            }
        }
    }
    private void playCachaponAnimation()
    {
        tp_cachapon.Play(true) ;
    }
    /// <summary>
    /// Ends the ball stage: the particles and result tweens start at once, and the open sound
    /// follows 0.3 s later.
    /// </summary>
    public void finishCachaponAnimatio()
    {   
        //hide
        uis_cachapon.enabled = false ;

        playParticleEff() ;
        playResult() ;
    }
    private void playParticleEff()
    {
        ps_open.Play() ;
    }
    private void playResult()
    {
        Invoke("playResultSFX", 0.3f);
        uit_cachaponResult.enabled = true ;
        if(uis_labelBG != null)
        {
            uis_labelBG.enabled = true ;
        }
        if(uiLabel_cachaponName != null)
        {
            uiLabel_cachaponName.enabled = true;
        }
        ts_cachaponResult.Play(true) ;
 
        uit_cachaponBg.enabled = true ;
        ts_cachaponBg.ResetToBeginning() ;
        ts_cachaponBg.Play(true) ;
    }

    private void playResultSFX()
    {
        AudioSet.PlayOneShot("openBall");
    }
    

    private void finishResult()
    {
        Invoke("setCanClick", 2f);
    }
    private void setCanClick()
    {
        _canClick = true ;
    }

    public void clickedClose()
    {
        if(_canClick)
        {
            uit_cachaponResult.enabled = false ;
            uit_cachaponBg.enabled = false ;
            if(uis_labelBG != null)
            {
                uis_labelBG.enabled = false ;
            }
            if(uiLabel_cachaponName != null)
            {
                uiLabel_cachaponName.enabled = false ;
            }
            enableResultPage(false) ;
            _canClick = false ;

            // Listeners run after the page is hidden and clicks are blocked again.
            if(OnGetCachaponViewClosed != null)
            {
                OnGetCachaponViewClosed() ;
            }

            // The review prompt is considered only when GameData exists and holds five or more
            // cachapon entries.
            if(GameData.GetInstance() != null && GameData.GetInstance().currentCachaponData.Count >= 5)
            {
                EtceteraController.AskForReview(3, 8, "Review Us", "Please review us if you like this game!", PlatformSettings.currentPlatform.platformID, false);
            }
        }
    }


}
