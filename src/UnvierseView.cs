/// <summary>
/// Lists three views numbered from zero: MainView is 0, Gallary is 1, CharInfo is 2.
/// </summary>
public enum UnvierseView
{
    MainView = 0,
    Gallary,
    CharInfo
}
