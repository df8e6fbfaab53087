/// <summary>
/// The town's buildings that code reaches by type.
/// </summary>
public enum TownElementType
{
    EventLatestActivity,
}
