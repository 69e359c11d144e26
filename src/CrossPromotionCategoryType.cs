/// <summary>
/// Category that picks the tiles' entries; Game, the zero value, is CrossPromotionViewController's
/// starting category.
/// </summary>
public enum CrossPromotionCategoryType
{
    Game = 0,
    App
}
