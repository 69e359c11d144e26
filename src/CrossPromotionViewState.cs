/// <summary>
/// HideToShowCP slides the hidden panel in and ends in SmallCP; BigCP is the expanded panel.
/// </summary>
public enum CrossPromotionViewState
{
    HideCP = 0,
    SmallCP,
    HideToShowCP,
    BigCP
}
