/// <summary>
/// The chapter map's view: all chapters, or one chapter opened.
/// </summary>
public enum MapState
{
    Overview,
}
