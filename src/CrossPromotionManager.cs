/*
 * A singleton that survives scene loads turns two inspector-filled lists into per-platform
 * dictionaries keyed by button type, then answers lookups for store links and URL schemes. Lookups
 * use the Android dictionary on Android and the iPhone dictionary on every other platform, the
 * editor included, and return string.Empty when a type has no entry. A rotation index offsets slot
 * lookups in getPromotionClass; showNextPromotionBtn advances it and raises OnChangePromotionIcon.
 * Install checks ask EtceteraController whether the scheme's URL can be opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief パネル広告のデータを扱うやつ
 */
public class CrossPromotionManager : MonoBehaviour {
    public static Action OnChangePromotionIcon;
    static CrossPromotionManager _Instance;

    public List<CrossPromotionClass> list_CrossPromotionClass_iPhone;
    public List<CrossPromotionClass> list_CrossPromotionClass_Android;

    public Dictionary<CrossPromotionBtnType, CrossPromotionClass> CrossPromotionMaps_iPhone = new Dictionary<CrossPromotionBtnType, CrossPromotionClass>();
    public Dictionary<CrossPromotionBtnType, CrossPromotionClass> CrossPromotionMaps_Android = new Dictionary<CrossPromotionBtnType, CrossPromotionClass>();
    /// <summary>
    /// Index of the entry shown in slot 0. showNextPromotionBtn keeps it in the range 0 to list
    /// size minus one.
    /// </summary>
    int _currentDisplay = 0;
    public int updateBtnPerSec = 60;

	void Awake () {
        // A duplicate destroys only this component, not its object, and stops, so _Instance
        // keeps the first manager.
        if (FindObjectsOfType(typeof(CrossPromotionManager)).Length > 1)
        {
            Destroy(this);
            return;
        }

        // Persisting the object lets buttons in later scenes reach the same instance through
        // GetInstance.
        DontDestroyOnLoad(this.gameObject);
        _Instance = this;

        init();
	}

    public static CrossPromotionManager GetInstance()
    {
        return _Instance;
    }

    void init()
    {
        // For a duplicated type the first entry wins and later ones are only logged. The lists
        // still hold the duplicates, so getPromotionClass, which indexes the lists, can still
        // return them.
        for (int i = 0; i < list_CrossPromotionClass_iPhone.Count; i++)
        {
            if (!CrossPromotionMaps_iPhone.ContainsKey(list_CrossPromotionClass_iPhone[i].crossPromotionBtnType))
            {
                CrossPromotionMaps_iPhone.Add(list_CrossPromotionClass_iPhone[i].crossPromotionBtnType, list_CrossPromotionClass_iPhone[i]);
            }
            else
            {
                Debug.Log("Double iphone promotion Info");
            }
        }

        for (int i = 0; i < list_CrossPromotionClass_Android.Count; i++)
        {
            if (!CrossPromotionMaps_Android.ContainsKey(list_CrossPromotionClass_Android[i].crossPromotionBtnType))
            {
                CrossPromotionMaps_Android.Add(list_CrossPromotionClass_Android[i].crossPromotionBtnType, list_CrossPromotionClass_Android[i]);
            }
            else
            {
                Debug.Log("Double android promotion Info");
            }
        }
    }

    /// <summary>
    /// Returns the entry's urlScheme, which may itself be empty, or string.Empty when the type is
    /// missing.
    /// </summary>
    public string getURLScheme(CrossPromotionBtnType cpbt)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!CrossPromotionMaps_Android.ContainsKey(cpbt))
            {
                return string.Empty;
            }
            else
            {
                return (CrossPromotionMaps_Android[cpbt].urlScheme);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!CrossPromotionMaps_iPhone.ContainsKey(cpbt))
            {
                return string.Empty;
            }
            else
            {
                return (CrossPromotionMaps_iPhone[cpbt].urlScheme);
            }
        }
        else
        {
            if (!CrossPromotionMaps_iPhone.ContainsKey(cpbt))
            {
                return string.Empty;
            }
            else
            {
                return (CrossPromotionMaps_iPhone[cpbt].urlScheme);
            }
        }
    }

    /// <summary>
    /// Chooses the platform dictionary the same way as getURLScheme, but returns the store link.
    /// </summary>
    public string getPromotionURL(CrossPromotionBtnType cpbt)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!CrossPromotionMaps_Android.ContainsKey(cpbt))
            {
                return string.Empty;
            }
            else
            {
                return CrossPromotionMaps_Android[cpbt].linkpath;
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!CrossPromotionMaps_iPhone.ContainsKey(cpbt))
            {
                return string.Empty;
            }
            else
            {
                return CrossPromotionMaps_iPhone[cpbt].linkpath;
            }
        }
        else
        {
            if (!CrossPromotionMaps_iPhone.ContainsKey(cpbt))
            {
                return string.Empty;
            }
            else
            {
                return CrossPromotionMaps_iPhone[cpbt].linkpath;
            }
        }
    }

    void showNextPromotionBtn()
    {
        int maxCount;
        if (Application.platform == RuntimePlatform.Android)
        {
            maxCount = list_CrossPromotionClass_Android.Count;
        }
        else
        {
            maxCount = list_CrossPromotionClass_iPhone.Count;
        }
        // Advances and wraps: with 3 entries the index goes 0, 1, 2, 0. An empty list leaves it at
        // 0.
        _currentDisplay++;
        _currentDisplay = _currentDisplay >= maxCount ? 0 : _currentDisplay;

        if (OnChangePromotionIcon != null)
        {
            OnChangePromotionIcon();
        }

        Debug.Log("show next Promotion");
    }

    public CrossPromotionClass getPromotionClass(int slot)
    {
        List<CrossPromotionClass> list_CrossPromotionClass;
        if (Application.platform == RuntimePlatform.Android)
        {
            list_CrossPromotionClass = list_CrossPromotionClass_Android;
        }
        else
        {
            list_CrossPromotionClass = list_CrossPromotionClass_iPhone;
        }

        int maxCount = list_CrossPromotionClass.Count;

        // The sum wraps only once, e.g. 4 entries, index 3 and slot 2 give 5, then 1. The slot
        // must therefore stay below the list size to keep the index in range.
        int order = _currentDisplay + slot;

        if (order >= maxCount)
        {
            order -= maxCount;
        }

        return list_CrossPromotionClass[order];
    }

    public bool isAppInstalled(string urlScheme)
    {
        // The same "://" suffix that the button uses to launch the app is used here for the check.
        return EtceteraController.applicationCanOpenUrl(urlScheme + "://");
    }
}
