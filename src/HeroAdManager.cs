using UnityEngine;

/// <summary>
/// The new-day hero advert: it picks the first shop hero the player does not own. The advert has
/// no panel in this build, so it is written to the log.
/// </summary>
public class HeroAdManager
{
    private static HeroAdManager _instance;

    public int AdHeroId = -1;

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
