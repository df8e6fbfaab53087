/// <summary>
/// Kinds of pop text; a good turned into a perfect by a talent shows as the second perfect.
/// </summary>
public enum PopType
{
    Attack,
    Defence,
    Conter,
    Perfect,
    Perfect2,
    Good,
    Miss,
    Combo,
    Mute,
    Item,
    GoodToPerfectByTalent = Perfect2,
}
