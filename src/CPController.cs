using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Source of the cross-promotion panel's entries and icons. Entries come from the data file
/// Resources/CrossPromotion/cpData, one a line: category|urlScheme|link|icon|badge|featured|video.
/// </summary>
public class CPController : MonoBehaviour {

    public static Action<CPUnitData, Texture2D, bool> OnImageFetched;

    public string s_dataPath = "CrossPromotion/cpData";
    public string s_iconFolder = "CrossPromotion/";

    private List<CPUnitData> _list_cpUnitData = new List<CPUnitData>();

    private static CPController _Instance;

    void Awake() {
        if (FindObjectsOfType(typeof(CPController)).Length > 1) {
            Debug.LogWarning("Duplicated CPController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;
        loadData();
    }

    public static CPController GetInstance() {
        return _Instance;
    }

    void loadData() {
        TextAsset ta = Resources.Load(s_dataPath) as TextAsset;
        if (ta == null) {
            Debug.LogWarning("- CP - no data: " + s_dataPath);
            return;
        }

        foreach (string line in ta.text.Split('\n')) {
            string l = line.Trim();
            if (l.Length == 0 || l.StartsWith("#"))
                continue;

            string[] f = l.Split('|');
            CPUnitData cpu = new CPUnitData();
            cpu.cpType = (CrossPromotionCategoryType)Enum.Parse(typeof(CrossPromotionCategoryType), f[0]);
            cpu.urlScheme = f[1];
            cpu.linkPath = f[2];
            cpu.iconName = f[3];
            cpu.badgeType = (CPBadgeType)Enum.Parse(typeof(CPBadgeType), f[4]);
            cpu.isFeatured = bool.Parse(f[5]);
            cpu.videoPath = f.Length > 6 ? f[6] : string.Empty;
            _list_cpUnitData.Add(cpu);
        }
    }

    public List<CPUnitData> getCPUnitData(CrossPromotionCategoryType type) {
        return _list_cpUnitData.FindAll(cpu => cpu.cpType == type);
    }

    /// <summary>
    /// Raises OnImageFetched a frame later, with ok false when the icon is missing. The HD icon is
    /// the one named with "_hd".
    /// </summary>
    public IEnumerator fetchImage(CPUnitData cpu, bool isHD) {
        yield return null;

        Texture2D t = Resources.Load(s_iconFolder + cpu.iconName + (isHD ? "_hd" : "")) as Texture2D;
        Debug.Log("- CP - fetched icon: " + cpu.iconName + (t != null ? "" : " (missing)"));

        if (OnImageFetched != null)
            OnImageFetched(cpu, t, t != null);
    }

    /// <summary>
    /// HD icons for screens wider than the 640-wide layout the UI is drawn for.
    /// </summary>
    public bool shouldUseHDSize() {
        return Screen.width > 640;
    }

    public bool isAppInstalled(string urlScheme) {
        return EtceteraController.applicationCanOpenUrl(urlScheme + "://");
    }
}
