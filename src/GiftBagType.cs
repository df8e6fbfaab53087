/// <summary>
/// Gift bags; the values are the gift ids (GiftTemplate.Id, DataConfigDataProxy.GetBuyGiftDataById).
/// </summary>
public enum GiftBagType
{
    Newcommer = 1,
    LevelDie = 2,
}
