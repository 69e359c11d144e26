/*
 * A singleton of debug switches. isDebugSet reports an id as on only when three things hold:
 * PlatformSettings reports debug mode, the isDebugOn master flag is set, and the id's entry is on.
 * Unknown ids give false, and with duplicate ids the first match decides.
 */
using UnityEngine;
using System.Collections.Generic;

/** @ingroup Main
 * 
 * 
 * 
 * @{
 */
/*!
 *  @brief パネルの表示設定を担うやつ(+DebugBtn)
 */
public class DebugSetting : MonoBehaviour {
    static DebugSetting _Instance;

    public bool isDebugOn;
    

    public List<DebugClass> l_debugClass;

	// Use this for initialization
    void Awake()
    {
        if (FindObjectsOfType(typeof(DebugSetting)).Length > 1)
        {
            Debug.LogWarning("More than 1 DebugSetting. Destroy");
            // Unlike CrossPromotionManager, a duplicate here removes its whole GameObject at once,
            // not just the component.
            DestroyImmediate(this.gameObject);
            return;
        }

        _Instance = this;
    }

    public static DebugSetting GetInstance()
    {
        return _Instance;
    }

    public bool isDebugSet(string id)
    {
        if (PlatformSettings.GetInstance().isDebug)
        {
            if (!isDebugOn)
            {
                return false;
            }
            else
            {
                return checkIsDebug(id);
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// An entry in the list counts as set while its isOn flag is on.
    /// </summary>
    bool checkIsDebug(string id)
    {
        bool returnBool = false;

        for (int i = 0; i < l_debugClass.Count; i++)
        {
            if (l_debugClass[i].id == id)
            {
                returnBool = l_debugClass[i].isOn;
                break;
            }
        }
        return returnBool;
    }
}
