using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// Chooses the boost item of the level brief's current slot among the items that act in a level
/// (gold, score, Good-to-Perfect). The reply is CottageItemConfirm with the item template id, or -1
/// when the slot is emptied; the bag keeps the choices (its delayed uses) until the battle starts.
/// </summary>
public class UIItemChoose : UIDialogBase
{
    public const string UIName = "UIItemChoose";

    public List<UIItem> items;
    public UIButton btnConfirm;
    public UIButton btnClose;
    public UIButton btnDisable;
    public UILabel desc;

    private int mChooseId = -1;

    public override string GetUIName()
    {
        return UIName;
    }

    void Awake()
    {
        base.Awake();
        MessageDispatcher.AddObserverWithParam(OnItemChoose, RSMessageType.CottageItemChoose);
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserverWithParam(OnItemChoose, RSMessageType.CottageItemChoose);
    }

    void Start()
    {
        EventDelegate.Add(btnConfirm.onClick, OnConfirm);
        EventDelegate.Add(btnClose.onClick, OnClose);
        EventDelegate.Add(btnDisable.onClick, OnDisableItem);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].actionCallBack = OnClickItem;
        }
    }

    void OnEnable()
    {
        Refresh();
        // After the tutorial level the map and brief stay locked; the chooser opens its own buttons.
        if (IsGuide())
        {
            EventLockerManager.GetSingleton().Open(EVENT_ID.ITEM_CHOOSE_CLOSE | EVENT_ID.ITEM_CHOOSE_COMFIRM | EVENT_ID.ITEM_CHOOSE_DISABLE);
        }
    }

    /// <summary>
    /// One cell per boost item; an item the bag holds none of can't be chosen.
    /// </summary>
    public void Refresh()
    {
        mChooseId = -1;
        desc.text = string.Empty;

        List<ItemTemplate> boosts = GetBoostItems();
        for (int i = 0; i < items.Count; i++)
        {
            if (i >= boosts.Count)
            {
                items[i].gameObject.SetActive(false);
                continue;
            }
            int count = ProxyManager.bagDataProxy.GetItemCount(boosts[i].Id);
            items[i].gameObject.SetActive(true);
            items[i].Init(boosts[i].Id);
            items[i].SetCount(count);
            items[i].btn.isEnabled = count > 0;
        }
    }

    public static List<ItemTemplate> GetBoostItems()
    {
        List<ItemTemplate> list = new List<ItemTemplate>();
        List<ItemTemplate> all = ProxyManager.itemProxy.mData;
        for (int i = 0; i < all.Count; i++)
        {
            switch ((BagiItemType)all[i].effect)
            {
                case BagiItemType.GoldAdd:
                case BagiItemType.PointAdd:
                case BagiItemType.Good2Perfect:
                    list.Add(all[i]);
                    break;
            }
        }
        return list;
    }

    void OnClickItem(UIItem item)
    {
        mChooseId = item.mID;
        ItemTemplate template = ProxyManager.itemProxy.GetTemplateById(item.mID);
        if (template != null && !string.IsNullOrEmpty(template.Description))
        {
            desc.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Description));
        }
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
    }

    void OnConfirm()
    {
        if (!IsOpen(EVENT_ID.ITEM_CHOOSE_COMFIRM) || mChooseId < 0)
        {
            return;
        }
        Reply(mChooseId);
    }

    void OnDisableItem()
    {
        if (!IsOpen(EVENT_ID.ITEM_CHOOSE_DISABLE))
        {
            return;
        }
        Reply(-1);
    }

    void OnClose()
    {
        if (!IsOpen(EVENT_ID.ITEM_CHOOSE_CLOSE))
        {
            return;
        }
        CloseChooser();
    }

    /// <summary>
    /// In the tutorial's brief the next step is to enter the level: its arrow shows and enter opens.
    /// </summary>
    private void CloseChooser()
    {
        UIPanelManager.Instance.CloseUI(UIName);
        if (IsGuide() && UIBattleEnterPop.IsInitialized())
        {
            UIBattleEnterPop.GetSingleton().ObjArrowConfirm.SetActive(true);
            EventLockerManager.GetSingleton().Open(EVENT_ID.PLOT_START);
        }
    }

    private static bool IsGuide()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete;
    }

    /// <summary>
    /// The bag's delayed uses are made again from the brief's slots, with this slot's new choice,
    /// so a replaced or emptied choice is dropped.
    /// </summary>
    private void Reply(int itemId)
    {
        BagDataProxy bag = ProxyManager.bagDataProxy;
        bag.ClearDelayUse();
        if (UIBattleEnterPop.IsInitialized())
        {
            UIBattleEnterPop brief = UIBattleEnterPop.GetSingleton();
            for (int i = 0; i < brief.items.Count; i++)
            {
                bag.SetDelayUse(i, i == brief.CurrentChooseItemId ? itemId : brief.items[i].mID);
            }
        }
        else if (itemId >= 0)
        {
            bag.UseItem(itemId);
        }
        CloseChooser();
        MessageDispatcher.PostMessageWithParam(RSMessageType.CottageItemConfirm, itemId);
    }

    /// <summary>
    /// The brief closed: nothing is chosen any more.
    /// </summary>
    void OnItemChoose(object param)
    {
        mChooseId = -1;
    }
}
