/*
 * Displays the player's coin total from GameController and animates the coin icon and label
 * whenever GameController raises OnCoinGened. While coins are not limited, Update fills a slider
 * with the time elapsed toward the next regenerated coin. While isLimitedCoin is true, the max
 * label shows and the slider is held full.
 */
using UnityEngine;

using System;

public class CoinBarViewController : MonoBehaviour {

    #region UI ref
    public UILabel uiLabel_coin;
    public UILabel uiLabel_max;
    public TweenTransform tt_coinIcon;
    public TweenScale ts_coinLabel;
    public UISlider uiSlider_Progress;
    #endregion


    private static CoinBarViewController _Instance;

    public CoinBarViewController()
    {

    }

    void Awake()
    {
        // A duplicate destroys its whole GameObject and skips registration.
        if (FindObjectsOfType(typeof(CoinBarViewController)).Length > 1)
        {
            Debug.LogWarning("Duplicated CoinBarViewController");
            DestroyImmediate(gameObject);
            return;
        }

        _Instance = this;

        addListener();
    }

    public static CoinBarViewController GetInstance()
    {
        return _Instance;
    }

    void Start()
    {
        updateCoinLabel();
        // The max label is visible only while GameController reports coins as limited.
        uiLabel_max.enabled = GameController.GetInstance().isLimitedCoin();
    }

    void OnEnable()
    {
    }
        

    void OnDestroy()
    {
        removeListener();
    }

    #region EventListener
    void addListener()
    {
        GameController.OnCoinGened += onCoinGened;
    }

    void removeListener()
    {
        GameController.OnCoinGened -= onCoinGened;
    }

    void onCoinGened()
    {
        updateCoin();
    }
    #endregion

    /// <summary>
    /// Refreshes the label now, and again when finishedCoinAnimation is called. Because Update
    /// stops moving the slider once coins are limited, the slider is set to 1 here.
    /// </summary>
    public void updateCoin()
    {
        coinAnimation();
        updateCoinLabel();
        coinLabelAnimation();
        uiLabel_max.enabled = GameController.GetInstance().isLimitedCoin();
        if (GameController.GetInstance().isLimitedCoin())
        {
            uiSlider_Progress.value = 1;
        }
    }


    void coinAnimation()
    {
        tt_coinIcon.ResetToBeginning();
        tt_coinIcon.PlayForward();
    }

    public void finishedCoinAnimation()
    {
        updateCoinLabel();
        coinLabelAnimation();
    }

    void updateCoinLabel()
    {
        int coinAmt = GameController.GetInstance().currentPlayerData.coin;
        // Zero uses the general format and shows "0", because "#,###" would print an empty string
        // for 0; 12345 shows as "12,345".
        uiLabel_coin.text = coinAmt.ToString((coinAmt == 0) ? string.Empty : "#,###");
    }

    void coinLabelAnimation()
    {
        ts_coinLabel.ResetToBeginning();
        ts_coinLabel.PlayForward();
    }

    void Update()
    {
        if ( GameController.GetInstance().isLimitedCoin())
        {
            return;
        }

        TimeSpan nextGenTime = GameController.GetInstance().currentPlayerData.nextGetCoinTime - DateTime.Now;
        // Progress is the share of the regeneration period already elapsed. For example,
        // regenerateCoinSec 300 with 60,000 ms left gives 1 - 60000/300000 = 0.8. Milliseconds are
        // truncated to int first.
        float currentProgress = 1 - ((float)(int)nextGenTime.TotalMilliseconds / (GameController.GetInstance().regenerateCoinSec * 1000));
        uiSlider_Progress.value = currentProgress;

    }

}
