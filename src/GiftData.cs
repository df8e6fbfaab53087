using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// A gift bag read from a GiftTemplate row: the shop row that sells it, its discount (0.3 is
/// 30% off), gold, a hero and items.
/// </summary>
public class GiftData
{
    public int id;
    public int shopId;
    public float discount;
    public int coinCount;
    public int heroId;
    public List<GiftItem> items = new List<GiftItem>();

    /// <summary>
    /// Items are written "id,count;id,count"; empty entries are skipped.
    /// </summary>
    public GiftData(GiftTemplate template)
    {
        id = template.Id;
        shopId = template.ShopId;
        discount = template.Discount;
        coinCount = template.Coin;
        heroId = template.HeroId;

        if (string.IsNullOrEmpty(template.Items))
        {
            return;
        }
        string[] entries = template.Items.Split(';');
        for (int i = 0; i < entries.Length; i++)
        {
            if (string.IsNullOrEmpty(entries[i]))
            {
                continue;
            }
            string[] pair = entries[i].Split(',');
            items.Add(new GiftItem(int.Parse(pair[0]), int.Parse(pair[1])));
        }
    }
}
