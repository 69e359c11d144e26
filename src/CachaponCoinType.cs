/// <summary>
/// Coin kinds numbered from 0, where Normal is 0 and Special is 1.
/// </summary>
public enum CachaponCoinType
{
    Normal = 0,
    Special
}
