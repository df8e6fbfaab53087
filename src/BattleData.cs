using System.Collections.Generic;

/// <summary>
/// The hero's tallies for one battle: judgements, combo, score (in hundredths) and the loot shown
/// at the end.
/// </summary>
public class BattleData
{
    public class LootItem
    {
        public int modelId;
        public int count;
    }

    public int perfect = 0;
    public int good = 0;
    public int miss = 0;
    public int combo = 0;
    public int maxCombo = 0;
    public int point = 0;
    public List<LootItem> lootItems = new List<LootItem>();

    public void Reset()
    {
        perfect = 0;
        good = 0;
        miss = 0;
        combo = 0;
        maxCombo = 0;
        point = 0;
        lootItems.Clear();
    }

    /// <summary>
    /// Adds loot to the battle's list, merging with an entry of the same item.
    /// </summary>
    public void InsertBagItem(int modelId, int count)
    {
        LootItem item = lootItems.Find(x => x.modelId == modelId);
        if (item == null)
        {
            item = new LootItem();
            item.modelId = modelId;
            lootItems.Add(item);
        }
        item.count += count;
    }

    /// <summary>
    /// Puts the loot into the bag; the list stays for the result screen.
    /// </summary>
    public void TakeItemToBag()
    {
        for (int i = 0; i < lootItems.Count; i++)
        {
            ProxyManager.bagDataProxy.AddItem(lootItems[i].modelId, lootItems[i].count);
        }
    }
}
