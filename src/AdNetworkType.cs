/// <summary>
/// The ad networks the mediation can switch between; AdNetworkProfile names one per entry.
/// </summary>
public enum AdNetworkType
{
  Chartboost,
  Heyzap
}
