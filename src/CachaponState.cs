/// <summary>
/// Machine states from 0; GameViewController enables its back button only in WaitInsertCoin.
/// </summary>
public enum CachaponState
{
    WaitInsertCoin = 0,
    NormalCoin,
    SpecialCoin,
    ReleasingCachapon,
    ReleasedCachapon,
    ShowingCacha
}
