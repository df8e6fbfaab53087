using System;
using UnityEngine;

/// <summary>
/// One item cell: a boost slot of the level brief (locked until bought when it has a price) or an
/// item of the item chooser. A tap hands the cell to actionCallBack.
/// </summary>
public class UIItem : MonoBehaviour
{
    /// <summary>
    /// The slot's place in the brief (0..2), set by the view.
    /// </summary>
    public int UDID;
    /// <summary>
    /// The item template shown, -1 for none.
    /// </summary>
    public int mID = -1;
    public int UnlockPrice = 0;
    public bool mLocked = false;

    public UIButton btn;
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel countLabel;
    public UILabel priceLabel;
    public GameObject lockObj;

    public Action<UIItem> actionCallBack;

    void Awake()
    {
        lockObj.SetActive(mLocked);
    }

    void Start()
    {
        EventDelegate.Add(btn.onClick, OnClickItem);
    }

    void OnClickItem()
    {
        if (actionCallBack != null)
        {
            actionCallBack(this);
        }
    }

    /// <summary>
    /// Locks the slot until it is bought for price gold.
    /// </summary>
    public void SetSlotPrice(int price)
    {
        UnlockPrice = price;
        priceLabel.text = price.ToString();
        mLocked = true;
        lockObj.SetActive(true);
    }

    public void Unlock()
    {
        mLocked = false;
        lockObj.SetActive(false);
        if (mID < 0)
        {
            Reset();
        }
    }

    public void Init(int templateId)
    {
        mID = templateId;
        UNetPkg.ItemTemplate template = ProxyManager.itemProxy.GetTemplateById(templateId);
        if (template == null)
        {
            return;
        }
        icon.spriteName = template.Icon;
        nameLabel.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Name));
    }

    public void SetCount(int count)
    {
        countLabel.text = "X" + count;
    }

    /// <summary>
    /// Back to the empty slot: no item chosen.
    /// </summary>
    public void Reset()
    {
        mID = -1;
        icon.spriteName = "icon_plot_choose";
        nameLabel.text = Utility.GetString(TEXT_DEFINES.ID.describe_19);
        btn.isEnabled = true;
    }
}
