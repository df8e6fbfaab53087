/// <summary>
/// What the hero altar's free-ad slot gives: a trial hero, or a random item once that hero is owned.
/// </summary>
public enum TRAIL_ITEM_STATE
{
    HERO = 0,
    ITEM = 1,
}
