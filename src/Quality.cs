/// <summary>
/// Quality of a hero or item, the template's star value.
/// </summary>
public enum Quality
{
    NONE = 0,
    WHITE = 1,
    GREEN = 2,
    BLUE = 3,
    PURPLE = 4,
    ORANGE = 5,
}
