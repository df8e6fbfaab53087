using System;
using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// The bag: item counts kept in the save (PlayerData.items), the boost items chosen in a level's
/// brief (used when the level loads) and the items in effect in the current level (CottageItem).
/// </summary>
public class BagDataProxy
{
    /// <summary>
    /// Boost items in effect in the level being played.
    /// </summary>
    public List<ItemTemplate> CottageItem = new List<ItemTemplate>();

    /// <summary>
    /// Boost item chosen in each slot of the brief (-1 none), taken from the bag when the level
    /// loads.
    /// </summary>
    private int[] mDelayUse = new int[] { -1, -1, -1 };

    private PlayerData Data
    {
        get
        {
            return PlayerDataPrefs.GetSingleton().GetPlayerData();
        }
    }

    public int GetItemCount(int id)
    {
        return Data.GetItemCount(id);
    }

    /// <summary>
    /// Gold (ITEM_TYPE.GOLD) goes to the player's gold, any other item to the bag. Not saved here.
    /// </summary>
    public void AddItem(int id, int count)
    {
        if (id == (int)ITEM_TYPE.GOLD)
        {
            ProxyManager.playerDataProxy.GoldChange(-count, "Item");
            return;
        }
        Data.AddItem(id, count);
        MessageDispatcher.PostMessage(RSMessageType.UpdateItemCount);
    }

    /// <summary>
    /// A reward: added, shown (pop), saved, with a sound.
    /// </summary>
    public void AddItemByReward(int id, int count, string audioName = GameDefine.AUDIO_EVENT_ITEM_DROP, bool pop = true)
    {
        AddItem(id, count);

        if (pop)
        {
            ItemTemplate template = ProxyManager.itemProxy.GetTemplateById(id);
            if (id == (int)ITEM_TYPE.GOLD)
            {
                UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, GameDefine.COIN_NAME, count);
            }
            else if (template != null)
            {
                UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_04, template.Icon, count,
                    Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Name)));
            }
        }

        Utility.SaveData();

        FMODAudioPlayer.SharedInstance().PlaySoundEffect(audioName, false, false, false, 120);
    }

    /// <summary>
    /// A hero reward; an owned hero is refunded in gold (HeroGameDataProxy.AddHero). The hero confirm
    /// then offers the new hero as the hero in use, or tells that it was owned.
    /// </summary>
    public void AddHeroByReward(int heroId)
    {
        bool added = ProxyManager.heroGameDataProxy.AddHero(heroId, true, false);
        Utility.SaveData();
        if (UIPanelManager.Instance.OpenUI(UIHeroConfirm.UIName))
        {
            UIHeroConfirm.GetSingleton().SetHeroData(heroId, !added, null);
        }
    }

    /// <summary>
    /// One random usable item (BagItemType.Prop) as a reward; returns its id, 0 when there is none.
    /// </summary>
    public int GetRandomItem()
    {
        List<ItemTemplate> props = ProxyManager.itemProxy.mData.FindAll(x => x.Type == (int)BagItemType.Prop);
        if (props.Count == 0)
        {
            return 0;
        }
        ItemTemplate template = props[UnityEngine.Random.Range(0, props.Count)];
        AddItemByReward(template.Id, 1);
        return template.Id;
    }

    /// <summary>
    /// Takes one from the bag and uses it now; nothing happens without it in the bag.
    /// </summary>
    public void UseItem(int id)
    {
        if (ProxyManager.itemProxy.GetTemplateById(id) == null || GetItemCount(id) <= 0)
        {
            return;
        }

        Data.AddItem(id, -1);
        ProcessItemUse(id);
        MessageDispatcher.PostMessage(RSMessageType.UpdateItemCount);
        Utility.SaveData();
    }

    /// <summary>
    /// Applies an item now, whether it came from the bag or was bought: revive the hero, one
    /// energy, or a boost for the current level.
    /// </summary>
    public void ProcessItemUse(int id)
    {
        ItemTemplate template = ProxyManager.itemProxy.GetTemplateById(id);
        if (template == null)
        {
            return;
        }

        switch ((ITEM_TYPE)id)
        {
            case ITEM_TYPE.REVIVE:
                if (BattleManager.IsInitialized())
                {
                    BattleManager.GetSingleton().Revive();
                }
                break;
            case ITEM_TYPE.ENERGY:
                ProxyManager.playerDataProxy.PowerChange(-1, true);
                break;
            default:
                if (template.effect != (int)BagiItemType.None)
                {
                    CottageItem.Add(template);
                }
                break;
        }
    }

    /// <summary>
    /// When the level loads: the chosen items still in the bag are taken and take effect.
    /// </summary>
    public void ProcessDelayUse()
    {
        if (IsDelayUseClear())
        {
            return;
        }

        for (int i = 0; i < mDelayUse.Length; i++)
        {
            int id = mDelayUse[i];
            if (id >= 0 && GetItemCount(id) > 0)
            {
                Data.AddItem(id, -1);
                ProcessItemUse(id);
            }
        }

        ClearDelayUse();
        MessageDispatcher.PostMessage(RSMessageType.UpdateItemCount);
        Utility.SaveData();
    }

    /// <summary>
    /// The item chosen in a slot of the brief (-1: none), taken from the bag when the level loads.
    /// </summary>
    public void SetDelayUse(int slot, int id)
    {
        mDelayUse[slot] = id;
    }

    public bool IsDelayUseClear()
    {
        return Array.TrueForAll(mDelayUse, x => x < 0);
    }

    public void ClearDelayUse()
    {
        for (int i = 0; i < mDelayUse.Length; i++)
        {
            mDelayUse[i] = -1;
        }
    }

    public void ClearCottageItem()
    {
        CottageItem.Clear();
    }

    /// <summary>
    /// The week's heroes: up to three shop heroes not owned yet, changing each week. Opened from
    /// the daily bonus (from 0) or the roulette (from 1); false when there is none to show or the
    /// panel did not open.
    /// </summary>
    public bool ShowWeekHero(int from)
    {
        List<int> heroes = new List<int>();
        List<ShopItemData> shopHeroes = ProxyManager.shopDataProxy.HeroItemData;
        if (shopHeroes == null || shopHeroes.Count == 0)
        {
            return false;
        }

        int start = DateTime.Now.DayOfYear / 7;
        for (int i = 0; i < shopHeroes.Count && heroes.Count < 3; i++)
        {
            int heroId = shopHeroes[(start + i) % shopHeroes.Count].Id;
            if (!ProxyManager.heroGameDataProxy.Exist(heroId) && !heroes.Contains(heroId))
            {
                heroes.Add(heroId);
            }
        }

        if (heroes.Count == 0 || !UIPanelManager.Instance.OpenUI(UIWeekHero.UIName))
        {
            return false;
        }
        UIWeekHero.GetSingleton().Init(heroes);
        return true;
    }
}
