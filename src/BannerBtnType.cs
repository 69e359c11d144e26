/// <summary>
/// Banner button kinds; Menus.Banner builds one BannerBtn per value, named "Banner" plus the value.
/// </summary>
public enum BannerBtnType
{
    Close = 0,
    Link
}
