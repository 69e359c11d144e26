/// <summary>
/// Button kinds numbered from 0: Cachapon, then Reset, then GetCacha.
/// </summary>
public enum CachaponBtnType
{
    Cachapon = 0,
    Reset,
    GetCacha
}
