using System;

/// <summary>
/// One app of the cross-promotion panel, as the promotion data lists it. A tile's fetched icon is
/// matched by urlScheme and cpType.
/// </summary>
[Serializable]
public class CPUnitData {
    public CrossPromotionCategoryType cpType;
    public string urlScheme;
    public string linkPath;
    public string iconName;
    public CPBadgeType badgeType;
    public bool isFeatured;
    public string videoPath;
}
