/// <summary>
/// Debug button kinds numbered 0 to 3, DecreaseMax through IncreaseMin.
/// </summary>
public enum DebugBtnType
{
    DecreaseMax = 0,
    IncreaseMax,
    DecreaseMin,
    IncreaseMin
}
