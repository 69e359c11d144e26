/// <summary>
/// The promoted apps of the banner and the cross-promotion buttons, keys of CrossPromotionManager's lists.
/// </summary>
public enum CrossPromotionBtnType
{
    Penny = 0,
    Puzzle,
    Runner
}
