/// <summary>
/// Expand acts only from SmallCP, Shrink only from BigCP, in CrossPromotionViewController.
/// </summary>
public enum CrossPromotionViewBtnType
{
    Expand = 0,
    Shrink
}
