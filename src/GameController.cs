using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// Singleton hub kept across scenes: the coin balance (through CurrencySystem) and its regeneration,
/// the coin machine's fever mode, the prize profiles and the player's owned prizes (GameData).
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Raised on every change of the coin balance.
    /// </summary>
    public static Action OnCoinGened;
    public static Action OnSetCountDown;
    public static Action OnStartCountDown;
    public static Action OnFinishedCountDown;

    public int eachDrawPrice = 100;
    public int eachBallPrice = 200;
    /// <summary>
    /// Regeneration stops at this balance; rewards and sales may go past it.
    /// </summary>
    public int limitCoin = 500;
    public int regenerateCoinSec = 10;
    /// <summary>
    /// Seconds a GenCoin tap takes off the wait for the next coin, and the same while fever runs.
    /// </summary>
    public float decreaseGenSec = 1;
    public float feverDecreaseGenSec = 5;
    public float feverSec = 30;

    public Color c_enable = new Color(1f, 1f, 1f, 1f);
    public Color c_disable = new Color(0.5f, 0.5f, 0.5f, 1f);

    public string cachaProfilePath = "XML/cachaProfile";
    public string spCachaProfilePath = "XML/spCachaProfile";
    public List<CachaProfile> list_cachaProfile = new List<CachaProfile>();
    public List<CachaProfile> list_spCachaProfile = new List<CachaProfile>();

    // Seconds until the next coin, kept in double so frame steps add up exactly to whole periods.
    private double _nextGenSec;
    private float _feverSec;
    private bool _isInFever;
    private bool _isFeverCounting;

    private static GameController _Instance;

    void Awake()
    {
        if (FindObjectsOfType(typeof(GameController)).Length > 1)
        {
            Debug.LogWarning("Duplicated GameController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;

        list_cachaProfile = XMLSerializer.DeserializeText<List<CachaProfile>>((Resources.Load(cachaProfilePath) as TextAsset).text);
        list_spCachaProfile = XMLSerializer.DeserializeText<List<CachaProfile>>((Resources.Load(spCachaProfilePath) as TextAsset).text);

        // The saved due time makes time away count; without a save a whole period starts.
        _nextGenSec = (currentPlayerData.nextGetCoinTime == default(DateTime)) ? regenerateCoinSec
                                                                                : (currentPlayerData.nextGetCoinTime - DateTime.Now).TotalSeconds;
        addListener();
    }

    public static GameController GetInstance()
    {
        return _Instance;
    }

    void OnDestroy()
    {
        removeListener();
    }

    #region EventListener
    void addListener()
    {
        CurrencySystem.OnCurrencyOwnedChanged += onCurrencyOwnedChanged;
        AdMediationController.OnIncentivizedAdCompleted += onIncentivizedAdCompleted;
    }

    void removeListener()
    {
        CurrencySystem.OnCurrencyOwnedChanged -= onCurrencyOwnedChanged;
        AdMediationController.OnIncentivizedAdCompleted -= onIncentivizedAdCompleted;
    }

    void onCurrencyOwnedChanged(CurrencyType type, float amount)
    {
        // The due time is saved with the balance, so time spent at the limit gives no coin after a restart.
        GameData.GetInstance().save();
        if (type == CurrencyType.Basic && OnCoinGened != null)
        {
            OnCoinGened();
        }
    }

    /// <summary>
    /// A watched rewarded ad sets fever; its countdown starts with the next GenCoin tap.
    /// </summary>
    void onIncentivizedAdCompleted()
    {
        Debug.Log("- GC - Fever set for " + feverSec + " seconds");
        _feverSec = feverSec;
        _isInFever = true;
        _isFeverCounting = false;
        if (OnSetCountDown != null)
        {
            OnSetCountDown();
        }
    }
    #endregion

    #region Coin
    public PlayerData currentPlayerData
    {
        get { return GameData.GetInstance().currentPlayerData; }
    }

    public bool enoughCoin(int amount)
    {
        return CurrencySystem.IsEnoughCurrency(CurrencyType.Basic, amount);
    }

    public bool usedCoin(int amount)
    {
        return CurrencySystem.ReduceCurrency(CurrencyType.Basic, amount);
    }

    public void addCoin(int amount, bool sendEvent, bool limited)
    {
        if (limited)
        {
            amount = Mathf.Min(amount, limitCoin - currentPlayerData.coin);
        }
        if (amount > 0)
        {
            CurrencySystem.AddCurrency(CurrencyType.Basic, amount, sendEvent);
        }
    }

    public bool isLimitedCoin()
    {
        return currentPlayerData.coin >= limitCoin;
    }

    public void decreaseNextGenTime()
    {
        if (_isInFever && !_isFeverCounting)
        {
            _isFeverCounting = true;
            if (OnStartCountDown != null)
            {
                OnStartCountDown();
            }
        }

        if (isLimitedCoin())
        {
            return;
        }
        _nextGenSec -= _isFeverCounting ? feverDecreaseGenSec : decreaseGenSec;
        currentPlayerData.nextGetCoinTime = DateTime.Now.AddSeconds(_nextGenSec);
        checkGenCoin();
        GameData.GetInstance().save();
    }

    /// <summary>
    /// Gives every coin that is due, one a period, up to the limit.
    /// </summary>
    void checkGenCoin()
    {
        if (_nextGenSec > 0)
        {
            return;
        }
        int count = (int)(-_nextGenSec / regenerateCoinSec) + 1;
        _nextGenSec += count * regenerateCoinSec;
        currentPlayerData.nextGetCoinTime = DateTime.Now.AddSeconds(_nextGenSec);
        addCoin(count, true, true);
    }

    void Update()
    {
        if (_isFeverCounting)
        {
            _feverSec -= Time.deltaTime;
            if (_feverSec <= 0)
            {
                _feverSec = 0;
                _isInFever = false;
                _isFeverCounting = false;
                if (OnFinishedCountDown != null)
                {
                    OnFinishedCountDown();
                }
            }
        }

        // At the limit the wait stays whole, so spending below it starts a full period.
        if (isLimitedCoin())
        {
            _nextGenSec = regenerateCoinSec;
        }
        else
        {
            _nextGenSec -= Time.deltaTime;
            checkGenCoin();
        }
        currentPlayerData.nextGetCoinTime = DateTime.Now.AddSeconds(_nextGenSec);
    }
    #endregion

    #region Fever
    public bool haveAds()
    {
        return AdMediationController.GetInstance().canLoadAndShowFullScreenAd();
    }

    public void showIncentivizedAds()
    {
        AdMediationController.GetInstance().loadAndShowIncentivizedAd();
    }

    public bool isInFeverMode()
    {
        return _isInFever;
    }

    public float getTotalSeconds()
    {
        return _feverSec;
    }
    #endregion

    #region Cachapon
    public List<CachaProfile> getCachaProfile()
    {
        return list_cachaProfile;
    }

    public List<CachaProfile> getSPCachaProfile()
    {
        return list_spCachaProfile;
    }

    CachaProfile findProfile(string id)
    {
        return list_cachaProfile.Find(p => p.ID == id) ?? list_spCachaProfile.Find(p => p.ID == id);
    }

    CachaponSaveData findSaveData(string id)
    {
        return GameData.GetInstance().currentCachaponData.Find(d => d.ID == id);
    }

    public void getCachapon(string id)
    {
        CachaponSaveData data = findSaveData(id);
        if (data == null)
        {
            data = new CachaponSaveData();
            data.ID = id;
            GameData.GetInstance().currentCachaponData.Add(data);
        }
        data.playerOwned++;
        GameData.GetInstance().save();
    }

    public bool removeCachapon(string id)
    {
        CachaponSaveData data = findSaveData(id);
        if (data == null || data.playerOwned <= 0)
        {
            return false;
        }
        data.playerOwned--;
        GameData.GetInstance().save();
        return true;
    }

    public void sellCachapon(string id)
    {
        if (removeCachapon(id))
        {
            addCoin(getSellingPrice(id), true, false);
        }
    }

    public int checkOwnedCachpon(string id)
    {
        CachaponSaveData data = findSaveData(id);
        return (data == null) ? 0 : data.playerOwned;
    }

    public int getSellingPrice(string id)
    {
        CachaProfile profile = findProfile(id);
        return (profile == null) ? 0 : profile.sellPrice;
    }

    public string getCachaponName(string id)
    {
        CachaProfile profile = findProfile(id);
        return (profile == null) ? string.Empty : profile.name;
    }

    public string getCachaponDesc(string id)
    {
        CachaProfile profile = findProfile(id);
        return (profile == null) ? string.Empty : profile.desc;
    }

    /// <summary>
    /// The ball game's New reward: a normal prize not owned yet, or any normal prize once all are.
    /// </summary>
    public string checkMiniGameGetChar()
    {
        List<CachaProfile> list = list_cachaProfile.FindAll(p => checkOwnedCachpon(p.ID) == 0);
        if (list.Count == 0)
        {
            list = list_cachaProfile;
        }
        return list[UnityEngine.Random.Range(0, list.Count)].ID;
    }
    #endregion
}
