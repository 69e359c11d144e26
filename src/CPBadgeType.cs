/// <summary>
/// Badge of a cross-promotion entry, parsed by name from the fifth field of each cpData line.
/// </summary>
public enum CPBadgeType
{
    None = 0,
    Hot,
    New
}
