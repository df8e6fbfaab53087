using UnityEngine;

/// <summary>
/// The new-day hero advert: it picks the first shop hero the player does not own, the hero the
/// altar's free-ad slot offers for a trial that day.
/// </summary>
public class HeroAdManager
{
    const string PREFS_KEY_AD_HERO = "AdHeroId";

    private static HeroAdManager _instance;

    /// <summary>
    /// The day's pick, kept over a restart; -1 when every shop hero is owned.
    /// </summary>
    public int AdHeroId
    {
        get { return PlayerPrefs.GetInt(PREFS_KEY_AD_HERO, -1); }
        private set { PlayerPrefs.SetInt(PREFS_KEY_AD_HERO, value); }
    }

    public static HeroAdManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new HeroAdManager();
        }
        return _instance;
    }

    public void ShowHeroAd()
    {
        AdHeroId = -1;
        for (int i = 0; i < ProxyManager.shopDataProxy.mData.Count; i++)
        {
            UNetPkg.ShopTemplate template = ProxyManager.shopDataProxy.mData[i];
            if (template.Type == (int)ShopitemType.Hero && !ProxyManager.heroGameDataProxy.Exist(template.Itemsid, true))
            {
                AdHeroId = template.Itemsid;
                break;
            }
        }
        Debug.Log("Hero ad: " + AdHeroId);
    }
}
