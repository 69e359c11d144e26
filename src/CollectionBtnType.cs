/// <summary>
/// Collection button kinds numbered from 0, Close first, then Next, Preiveous, Special, Normal.
/// </summary>
public enum CollectionBtnType
{
    Close = 0,
    Next,
    Preiveous,
    Special,
    Normal
}
