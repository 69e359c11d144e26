/*
 * Runs a coin machine screen from GameController state. A single instance subscribes to
 * GameController's coin-generated, countdown-set and countdown-finished events; a generated coin
 * plays the coin particles, and countdown events recolor the fever and back buttons. clicked
 * handles the three button types: back is refused during fever mode, the coin button shortens the
 * next generation time, and the video button offers, through a two-button popup, to watch an ad
 * for fever mode. Other scripts reach the instance through GetInstance.
 */
using UnityEngine;

using System.Collections.Generic;

public enum GenCoinMachineBtnType
{
    Back = 0,
    GenCoin = 1,
    Video = 2,
}

public class GenCoinMachineController : MonoBehaviour 
{
    public CountDownController countDownController;
    public GameObject go_pool;
    public ParticleSystem ps_coin;
    public UISprite uis_fever;
    public TweenScale ts_fever;
    public UISprite uis_back;

    private static GenCoinMachineController _Instance;

	/// <summary>
	/// The first instance to wake keeps the static reference and subscribes; a later one destroys
	/// only this component, leaving its GameObject in place.
	/// </summary>
	private void Awake()
    {
        if (FindObjectsOfType(typeof(GenCoinMachineController)).Length > 1)
        {
            DestroyImmediate(this);
            Debug.LogWarning("Duplicated GenCoinMachineController");
        }
        else
        {
            _Instance = this;
            
            addListener();
            updateFeverBtn();
        }
    }

    private void addListener()
    {
        GameController.OnCoinGened += onCoinGened;
        GameController.OnSetCountDown += onSetCountDown;
        GameController.OnFinishedCountDown += onFinishedCountDown;
    }
    private void removeListener()
    {
        GameController.OnCoinGened -= onCoinGened;
        GameController.OnSetCountDown -= onSetCountDown;
        GameController.OnFinishedCountDown -= onFinishedCountDown;
    }
    /// <summary>
    /// Also runs for a destroyed duplicate; removing handlers it never added leaves the events
    /// unchanged.
    /// </summary>
    private void OnDestroy()
    {
        removeListener();
    }

    private void onCoinGened()
    {
        showGetCoin();
    }
    private void onSetCountDown()
    {
        updateBackBtn();
    }
    private void onFinishedCountDown()
    {
        updateFeverBtn();
        updateBackBtn();
    }

    public void showGetCoin()
    {
        ps_coin.enableEmission = true;
        ps_coin.Play();
    }
    /// <summary>
    /// Called by GenedCoinView.finished after the coin view resets; it does nothing here.
    /// </summary>
    public void finishedShowGetCoin(GenedCoinView view)
    {
    }

    public void clicked(GenCoinMachineBtnType type)
    {
        switch(type)
        {
            case GenCoinMachineBtnType.Back:
            {
                if(GameController.GetInstance().isInFeverMode())
                {
                    AudioSet.PlayOneShot("error");
                }
                else
                {
                    AudioSet.PlayOneShot("click");
                    backToPreviousScene();
                }
            }
            break;

            case GenCoinMachineBtnType.GenCoin:
            {
                
                AudioSet.PlayOneShot("fillBar");
                GameController.GetInstance().decreaseNextGenTime();
            }
            break;

            case GenCoinMachineBtnType.Video:
            {
                askWatchAdsToFever();
            }
            break;
        }
    }

    public void askWatchAdsToFever()
    {
        // The same three conditions decide in updateFeverBtn whether the fever button looks
        // enabled, so a greyed button answers with the error sound.
        if(GameController.GetInstance().haveAds() && !GameController.GetInstance().isInFeverMode() && !GameController.GetInstance().isLimitedCoin())
        {
            AudioSet.PlayOneShot("click");

            List<ButtonAction> list = new List<ButtonAction>();

            ButtonAction yes = new ButtonAction();
            yes.id = "twoBtnYes";
            yes.label = "Yes";
            yes.action = watchAds;

            ButtonAction no = new ButtonAction();
            no.id = "twoBtnNo";
            no.label = string.Empty;
            no.action = null;

            list.Add(yes);
            list.Add(no);

            PopUpViewController.GetInstance().showPopUp(true, new TwoBtnDialog("watchVideo",Localization.Get("watchAdsToFever"), list));
        }
        else
        {
            AudioSet.PlayOneShot("error");
        }
    }

    public void watchAds()
    {
        GameController.GetInstance().showIncentivizedAds();
        updateFeverBtn();
    }

    public void backToPreviousScene()
    {
        // The scene name comes from SwitchProjectController for the current platform's bundle ID
        // and the main key.
        SceneLoader.LoadScene(SwitchProjectController.GetInstance().getProjectTitle(PlatformSettings.currentPlatform.bundleID, "main"));
    }


    public void updateFeverBtn()
    {
        if(!GameController.GetInstance().haveAds() || GameController.GetInstance().isInFeverMode())
        {
            ts_fever.enabled = false;
            // The scale tween is stopped and put back to its start so the button rests at its
            // starting scale while disabled.
            ts_fever.ResetToBeginning();

            uis_fever.color = GameController.GetInstance().c_disable;
        }
        else if(GameController.GetInstance().isLimitedCoin())
        {
            ts_fever.enabled = false;
            ts_fever.ResetToBeginning();

            uis_fever.color = GameController.GetInstance().c_disable;
        }
        else
        {
            ts_fever.Play();

            uis_fever.color = GameController.GetInstance().c_enable;
        }
    }
    public void updateBackBtn()
    {
        // Greyed during fever mode, when clicked answers the back button with the error sound.
        uis_back.color = GameController.GetInstance().isInFeverMode() ? GameController.GetInstance().c_disable : GameController.GetInstance().c_enable;
    }

    public static GenCoinMachineController GetInstance() { return _Instance; }

}
