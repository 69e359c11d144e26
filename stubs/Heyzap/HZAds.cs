// Stand-in for the Heyzap ad SDK's three ad kinds: each fetches, shows and reports its states to its display listener.
namespace Heyzap
{
  /// <summary>
  /// One ad kind, named after its class (HZVideoAd is "video"); a rewarded ad, watched to its end,
  /// reports "incentivized_result_complete" before "hide".
  /// </summary>
  public class HZAd<T>
  {
    public delegate void AdDisplayListener(string state, string tag);

    private static readonly string kind = typeof(T).Name.Substring(2).Replace("Ad", "").ToLower();

    private static AdDisplayListener listener;

    public static void setDisplayListener(AdDisplayListener displayListener)
    {
      listener = displayListener;
    }

    private static void tell(string state, string tag)
    {
      if (listener != null)
        listener(state, tag);
    }

    public static void fetch(string tag)
    {
      HeyzapAds.fetch(kind, tag, tell);
    }

    public static bool isAvailable(string tag)
    {
      return HeyzapAds.isAvailable(kind, tag);
    }

    public static void show(string tag)
    {
      HeyzapAds.show(kind, tag, tell, kind == "incentivized" ? "incentivized_result_complete" : null);
    }
  }

  public class HZInterstitialAd : HZAd<HZInterstitialAd> { }

  public class HZVideoAd : HZAd<HZVideoAd> { }

  public class HZIncentivizedAd : HZAd<HZIncentivizedAd> { }
}
