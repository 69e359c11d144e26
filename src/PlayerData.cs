using System;

/// <summary>
/// Saved per player: the time the next regenerated coin is due. The coin balance itself lives in
/// CurrencySystem, so coin only reads it and is not saved here.
/// </summary>
[Serializable]
public class PlayerData
{
    public DateTime nextGetCoinTime;

    public int coin
    {
        get { return (int)CurrencySystem.CurrencyOwned(CurrencyType.Basic); }
    }
}
