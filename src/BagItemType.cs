/// <summary>
/// Kind of an item (ItemTemplate.Type); 5 is the shop's free-for-an-ad item (ShopitemType.Ad).
/// </summary>
public enum BagItemType
{
    Prop = 1,
    Mateial = 2,
    Equipment = 3,
    Currency = 4,
}

/// <summary>
/// What a boost item does in a level (ItemTemplate.effect; multiple is its amount).
/// </summary>
public enum BagiItemType
{
    None = 0,
    GoldAdd = 1,        // +multiple percent gold
    PointAdd = 2,       // +multiple percent score
    Good2Perfect = 3,   // up to multiple goods become perfects
}

/// <summary>
/// Item ids of equipment dropped in levels.
/// </summary>
public enum BagItemEquipment
{
    BLOODEPILONGUE = GameDefine.ITEM_ID_HE_RECOVER,
}

/// <summary>
/// Item ids with their own use.
/// </summary>
public enum ITEM_TYPE
{
    GOLD = 1,
    ENERGY = 2,
    REVIVE = 3,
}
