/// <summary>
/// Hero quality (HeroTemplate.Star); purple is the best.
/// </summary>
public enum STAR
{
    NONE = 0,
    WHITE = 1,
    GREEN = 2,
    BLUE = 3,
    PURPLE = 4,
}
