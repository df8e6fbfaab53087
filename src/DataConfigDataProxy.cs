using System.Collections.Generic;

/// <summary>
/// Typed values of the DataConfig table (read by DATA_CONFIG_DEFINES position) and the gift
/// bags of the gift table. Built once both tables are loaded.
/// </summary>
public class DataConfigDataProxy
{
    public int PowerLimit;          // VIP energy cap
    public int PowerReveal;         // seconds per recovered energy point
    public int VIPDiscount;         // price percent for VIP, 100 is full price
    public int VIPGoldAdded;        // extra gold percent for VIP
    public int StarValue;
    public float StarScoreWeight;
    public float EndlessScoreWeight;
    public int EndlessHightestScore;
    public int GrandScore_D;
    public int GrandScore_C;
    public int GrandScore_B;
    public int GrandScore_A;
    public int ShowBindFBGuideFrequence;
    public int LatestVersion;
    public int AdLimitWatchCountWithFreeCoin;

    private List<GiftData> mGifts = new List<GiftData>();

    public DataConfigDataProxy()
    {
        PowerLimit = GetInt(DATA_CONFIG_DEFINES.ID.POWER_LIMIT);
        PowerReveal = GetInt(DATA_CONFIG_DEFINES.ID.POWER_REVEAL);
        VIPDiscount = GetInt(DATA_CONFIG_DEFINES.ID.VIP_DISCOUNT);
        VIPGoldAdded = GetInt(DATA_CONFIG_DEFINES.ID.VIP_GOLD_ADDED);
        StarValue = GetInt(DATA_CONFIG_DEFINES.ID.StarValue);
        StarScoreWeight = float.Parse(ProxyManager.dataConfigProxy.GetDataConfigByID(DATA_CONFIG_DEFINES.ID.StarScoreWeight), System.Globalization.CultureInfo.InvariantCulture);
        EndlessScoreWeight = float.Parse(ProxyManager.dataConfigProxy.GetDataConfigByID(DATA_CONFIG_DEFINES.ID.EndlessScoreWeight), System.Globalization.CultureInfo.InvariantCulture);
        EndlessHightestScore = GetInt(DATA_CONFIG_DEFINES.ID.EndlessHightestScore);
        GrandScore_D = GetInt(DATA_CONFIG_DEFINES.ID.GrandScore_D);
        GrandScore_C = GetInt(DATA_CONFIG_DEFINES.ID.GrandScore_C);
        GrandScore_B = GetInt(DATA_CONFIG_DEFINES.ID.GrandScore_B);
        GrandScore_A = GetInt(DATA_CONFIG_DEFINES.ID.GrandScore_A);
        ShowBindFBGuideFrequence = GetInt(DATA_CONFIG_DEFINES.ID.ShowBindFBGuideFrequence);
        LatestVersion = GetInt(DATA_CONFIG_DEFINES.ID.LatestVersion);
        AdLimitWatchCountWithFreeCoin = GetInt(DATA_CONFIG_DEFINES.ID.AdLimitWatchCountWithFreeCoin);

        for (int i = 0; i < ProxyManager.giftDataProxy.GetDataCount(); i++)
        {
            mGifts.Add(new GiftData(ProxyManager.giftDataProxy.GetTemplateByIndex(i)));
        }
    }

    private int GetInt(DATA_CONFIG_DEFINES.ID id)
    {
        return int.Parse(ProxyManager.dataConfigProxy.GetDataConfigByID(id));
    }

    /// <summary>
    /// Null when no gift bag has this id.
    /// </summary>
    public GiftData GetBuyGiftDataById(int id)
    {
        return mGifts.Find(x => x.id == id);
    }
}
