/// <summary>
/// Currencies kept by CurrencySystem; Basic is the coin balance.
/// </summary>
public enum CurrencyType
{
    Basic = 0,
}
