// Stand-in for the Chartboost ad SDK's small types: locations, error codes, the app settings and the native switches.
namespace ChartboostSDK
{
  /// <summary>
  /// A named place in the app where an ad is shown; two locations of the same name are the same place.
  /// </summary>
  public sealed class CBLocation
  {
    private readonly string name;

    private CBLocation(string name)
    {
      this.name = name;
    }

    public static CBLocation locationFromName(string name)
    {
      return new CBLocation(name);
    }

    public override string ToString()
    {
      return name;
    }
  }

  public enum CBImpressionError
  {
    NoAdFound
  }

  public enum CBClickError
  {
  }

  /// <summary>
  /// The app's Chartboost id and signature, which the SDK needs before it starts.
  /// </summary>
  public class CBSettings
  {
    public static readonly CBSettings Instance = new CBSettings();

    public string androidAppId;
    public string androidAppSecret;
  }

  public static class CBExternal
  {
    /// <summary>
    /// The SDK caches a location again after each show unless this is turned off.
    /// </summary>
    internal static bool autoCacheAds = true;
    internal static bool shouldDisplayLoadingViewForMoreApps;

    public static void setAutoCacheAds(bool autoCache)
    {
      autoCacheAds = autoCache;
    }

    public static void setShouldDisplayLoadingViewForMoreApps(bool shouldDisplay)
    {
      shouldDisplayLoadingViewForMoreApps = shouldDisplay;
    }
  }
}
