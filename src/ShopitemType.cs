/// <summary>
/// Kind of a shop row (ShopTemplate.Type). Ad is also an ItemTemplate.Type (the item watched for
/// free); Ad_remove and Ad_remove_free are the Itemsid of the coin rows that remove ads and give
/// free coins for an ad.
/// </summary>
public enum ShopitemType
{
    Hero = 1,
    Item = 2,
    Coin = 3,
    Gift = 4,
    Ad = 5,
    Ad_remove = 6,
    Ad_remove_free = 7,
}
