/*
 * Holds weighted ad network entries plus three auto-show intervals, each starting at -1.
 */
using System.Collections.Generic;

public class AdMediationProfile
{
  public List<AdNetworkProfile> adNetworkProfiles = new List<AdNetworkProfile>();
  public int autoShowInterstitialInterval = -1;
  public int autoShowVideoInterval = -1;
  public int autoShowIncentivizedAdInterval = -1;
}
