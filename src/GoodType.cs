/// <summary>
/// What a gift bag entry shows.
/// </summary>
public enum GoodType
{
    Item = 0,
    Hero = 1,
}
