/// <summary>
/// Buttons of a collection object, numbered from 0: Close, then Sell.
/// </summary>
public enum CollectionObjBtnType
{
    Close = 0,
    Sell
}
