// Stand-in for the Heyzap ad SDK's three ad kinds: each fetches, shows and reports its states to its display listener.
namespace Heyzap
{
  public class HZInterstitialAd
  {
    public delegate void AdDisplayListener(string state, string tag);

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
      HeyzapAds.fetch("interstitial", tag, tell);
    }

    public static bool isAvailable(string tag)
    {
      return HeyzapAds.isAvailable("interstitial", tag);
    }

    public static void show(string tag)
    {
      HeyzapAds.show("interstitial", tag, tell, null);
    }
  }

  public class HZVideoAd
  {
    public delegate void AdDisplayListener(string state, string tag);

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
      HeyzapAds.fetch("video", tag, tell);
    }

    public static bool isAvailable(string tag)
    {
      return HeyzapAds.isAvailable("video", tag);
    }

    public static void show(string tag)
    {
      HeyzapAds.show("video", tag, tell, null);
    }
  }

  /// <summary>
  /// A rewarded ad: one watched to its end reports "incentivized_result_complete" before "hide".
  /// </summary>
  public class HZIncentivizedAd
  {
    public delegate void AdDisplayListener(string state, string tag);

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
      HeyzapAds.fetch("incentivized", tag, tell);
    }

    public static bool isAvailable(string tag)
    {
      return HeyzapAds.isAvailable("incentivized", tag);
    }

    public static void show(string tag)
    {
      HeyzapAds.show("incentivized", tag, tell, "incentivized_result_complete");
    }
  }
}
