/*
 * Tracks the heroes the player owns by working on the heroes list taken from the saved player
 * data, so every add or remove changes that saved list in place; it is only persisted when
 * Utility.SaveData runs. A hero is bought through AddHero, tried through AddHeroByTrail with Trail
 * set to 1, and removed again through TrailOver. RestoreHeroWithIAP and RestoreHero restore heroes
 * from purchases. Status 1 marks the main hero: GetMainHero returns the first hero holding it, and
 * SetMainHero clears that one before marking the new one.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;

public class HeroGameDataProxy
{
    //Hero
    public List<HeroData> heroes;
    public HeroGameDataProxy()
    {
        Init();
    }

    public void Init()
    {
        // Shares the list object with the saved player data instead of copying it; calling Init
        // again rebinds to whatever list the player data holds at that moment.
        heroes = PlayerDataPrefs.GetSingleton().GetPlayerData().heroes;
    }

    public void ShowHeroExistTip()
    {
        Utility.ShowPopMessage(TEXT_DEFINES.ID.UI_text_205);
    }

    public void RestoreHeroWithIAP()
    {
        // Each owned product id is lowercased before matching. The owned list is cleared
        // afterwards, so a second call restores nothing until the list is filled again.
        for (int i = 0; i < IAPManager.Instance.OwnedProductList.Count; i++)
        {
            string productid = IAPManager.Instance.OwnedProductList[i].ToLower();
            Debug.Log("idid:" + productid);
            RestoreHero(productid);
        }

        IAPManager.Instance.OwnedProductList.Clear();
    }

    /// <summary>
    /// Only the shop identifier is lowercased here, so sku must already be lowercase to match.
    /// Every matching shop item is restored, not just the first, and an unmatched sku does nothing.
    /// </summary>
    public void RestoreHero(string sku)
    {
        for (int i = 0; i < ProxyManager.shopDataProxy.HeroItemData.Count; i++)
        {
            ShopItemData shopItemData = ProxyManager.shopDataProxy.HeroItemData[i];
            if (shopItemData.ProductIdentifier.ToLower() == sku)
            {
                var shopTemplate = ProxyManager.shopDataProxy.GetTemplateByItemid(shopItemData.Id);
                ProxyManager.shopGameDataProxy.RestoreNewHeroById(shopTemplate.Itemsid, PAYMENT_TYPE.RESTORE);
            }
        }
    }

    /// <summary>
    /// Returns true only when a new entry is added, and a templateid of 0 or below is rejected
    /// before any lookup. An owned hero instead pays back a third of its shop price through a
    /// negative cost to GoldChange: a price of 300 gives GoldChange(-100), adding 100 gold, and a
    /// price of 10 gives -10 / 3 = -3, dropping the remainder.
    /// </summary>
    public bool AddHero(int templateid, bool change = true, bool pop = false)
    {
        if (templateid <= 0) return false;

        // Exist runs with trail true, so a hero held only as a trial copy counts as not owned, and
        // a second, non-trial entry is added beside it.
        if (Exist(templateid))
        {
            var shopTemplate = ProxyManager.shopDataProxy.GetTemplateByItemid(templateid);
            ProxyManager.playerDataProxy.GoldChange(-shopTemplate.Price / 3);

            if (pop)
            {
                ShowHeroExistTip();
            }

            return false;
        }
        else
        {
            heroes.Add(new HeroData(templateid));

            // The full id list, trial entries included, is posted to the ranking under the current
            // user name after each new hero.
            RankManager.Instance.PostHeroScoreData(AccountManager.Instance.UserName, GetUserOwnHeroIds());

            // Passing change as false adds the hero without posting the HeroChange message.
            if (change)
            {
                MessageDispatcher.PostMessage(RSMessageType.HeroChange);
            }

            return true;
        }
    }

    /// <summary>
    /// Ends a hero trial: clears the trial flags, moves the main hero back to template 101 if the
    /// trial hero was main, deletes the trial hero, then saves.
    /// </summary>
    public void TrailOver()
    {
        PlayerDataPrefs.GetSingleton().GetPlayerData().TrailHero = false;
        PlayerDataPrefs.GetSingleton().GetPlayerData().TrailHeroDuration = 0;

        HeroData heroData = ProxyManager.heroGameDataProxy.GetTrailHero();
        if (heroData != null)
        {
            // A trial hero in use hands over to 101 first, so the deleted hero doesn't stay marked as
            // main; another main hero stays.
            if (heroData.status == 1)
            {
                HeroData defaultHero = ProxyManager.heroGameDataProxy.SearchHero(101);
                ProxyManager.heroGameDataProxy.SetMainHero(defaultHero);
            }
            ProxyManager.heroGameDataProxy.DeleteHero(heroData.templateid);
            // GetSingleton is only called when the altar panel reports that it is initialized.
            if (UIHeroAltar.IsInitialized())
            {
                UIHeroAltar.GetSingleton().SetUsedHero();
            }
        }

        Utility.SaveData();
    }

    /// <summary>
    /// Unlike AddHero, this gives no gold for an owned hero and posts no rank data. Only non-trial
    /// copies block the add, so a second trial copy of the same template can be added.
    /// </summary>
    public bool AddHeroByTrail(int templateid)
    {
        if (templateid <= 0) return false;

        if (Exist(templateid))
        {
            return false;
        }
        else
        {
            HeroData heroData = new HeroData(templateid);
            heroData.Trail = 1;
            heroes.Add(heroData);
            MessageDispatcher.PostMessage(RSMessageType.HeroChange);

            return true;
        }
    }

    /// <summary>
    /// Starts a trial for the hero id on the altar's free-ad item by going through the shop proxy
    /// rather than calling AddHeroByTrail directly.
    /// </summary>
    public void OnTrailHero()
    {
        ProxyManager.shopGameDataProxy.AddNewHeroByTrail(UIHeroAltar.GetSingleton().ShopItemFreeAd.HeroId);
    }

    /// <summary>
    /// With trail true, entries whose Trail is 1 are ignored; with trail false, any entry with the
    /// template id counts. The method returns at the first match.
    /// </summary>
    public bool Exist(int templateid, bool trail = true)
    {
        for (int i = 0; i < heroes.Count; i++)
        {
            HeroData heroData = heroes[i];
            if (trail)
            {
                if (heroData.templateid == templateid && heroData.Trail != 1)
                {
                    return true;
                }
            }
            else
            {
                if (heroData.templateid == templateid)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void RemoveHero(HeroData data)
    {
        heroes.Remove(data);
    }

    /// <summary>
    /// Returns the first entry with the template id, trial or not, or null when there is none.
    /// </summary>
    public HeroData SearchHero(int templateid)
    {
        HeroData heroData = null;
        for (int i = 0; i < heroes.Count; i++)
        {
            if (heroes[i].templateid == templateid)
            {
                heroData = heroes[i];
                break;
            }
        }

        return heroData;
    }

    /// <summary>
    /// Returns null when no entry has Trail 1, and TrailOver then skips the deletion.
    /// </summary>
    public HeroData GetTrailHero()
    {
        HeroData data = null;
        for (int i = 0; i < heroes.Count; i++)
        {
            if (heroes[i].Trail == 1)
            {
                data = heroes[i];
                break;
            }
        }

        return data;
    }

    //not save, 
    public void DeleteHero(int templateId)
    {
        // Removes every trial entry for the template and leaves owned copies. The i-- steps back
        // after each removal so the entry that slid into slot i is checked too.
        for (int i = 0; i < heroes.Count; i++)
        {
            if (heroes[i].templateid == templateId && heroes[i].Trail == 1)
            {
                heroes.Remove(heroes[i]);
                i--;
            }
        }
    }

    public void DeleteHeroForDebug(int templateId)
    {
        // Same walk as DeleteHero, but it removes every entry with the template id, whatever its
        // Trail value.
        for (int i = 0; i < heroes.Count; i++)
        {
            if (heroes[i].templateid == templateId)
            {
                heroes.Remove(heroes[i]);
                i--;
            }
        }
    }

    /// <summary>
    /// data must not be null, because its status is set directly. The current main goes to 0 and
    /// data goes to 1; then the hero is reloaded, the data is saved and two messages go out. If
    /// data is already main, it simply ends up at 1 again.
    /// </summary>
    public void SetMainHero(HeroData data)
    {
        HeroData mainHero = GetMainHero();
        if (mainHero != null)
        {
            mainHero.status = 0;
        }

        data.status = 1;
        OperateManager.GetSingleton().LoadHero();

        Utility.SaveData();

        MessageDispatcher.PostMessage(RSMessageType.MainHeroChange);
        MessageDispatcher.PostMessage(RSMessageType.UsedHero);
    }

    public HeroData GetMainHero()
    {
        HeroData data = null;

        int heroCount = heroes.Count;
        for (int i = 0; i < heroCount; i++)
        {
            if (heroes[i].status == 1)
            {
                data = heroes[i];
                break;
            }
        }

        return data;
    }

    public int GetUserOwnHeroCount()
    {
        return heroes.Count;
    }

    public List<int> GetUserOwnHeroIds()
    {
        // Gives null when heroes is null. Otherwise it builds a new list in list order, including
        // trial entries and repeated templates.
        List<int> heroIds;
        if (heroes != null)
        {
            heroIds = new List<int>();
            for (int i = 0; i < heroes.Count; i++)
            {
                heroIds.Add(heroes[i].templateid);
            }

            return heroIds;
        }

        return null;
    }
}
