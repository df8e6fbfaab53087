using UnityEngine;

/// <summary>
/// One slot of the UIFreeCoin wheel. It holds a lottery row: its Reward is "type,id,count" with
/// type 1 gold, 2 an item and 3 a hero, as in UIAchievementReward. A cleared slot has ItemId -1.
/// </summary>
public class RouletteItem : MonoBehaviour
{
    public UISprite SpriteIcon;
    public UILabel LabelCount;

    /// <summary>
    /// -1 marks an empty slot.
    /// </summary>
    public int ItemId = -1;
    public int Level;
    public float Probability;

    int rewardType;
    int rewardId;
    int rewardCount;

    /// <summary>
    /// Resets the data only; Hide clears the visuals.
    /// </summary>
    public void Clear()
    {
        ItemId = -1;
        Level = 0;
        Probability = 0;
        rewardType = 0;
        rewardId = 0;
        rewardCount = 0;
    }

    public void SetRewardData(UNetPkg.LotteryTemplate template)
    {
        ItemId = template.ID;
        Level = template.RewardLevel;
        Probability = template.Probability;

        // Reward needs three integer parts, e.g. "2,105,3" is three of item 105. Fewer parts or
        // non-numbers throw.
        string[] strs = template.Reward.Split(',');
        rewardType = int.Parse(strs[0]);
        rewardId = int.Parse(strs[1]);
        rewardCount = int.Parse(strs[2]);

        SpriteIcon.gameObject.SetActive(true);
        LabelCount.gameObject.SetActive(true);
        if (rewardType == 1)
        {
            SpriteIcon.spriteName = "gold_level_1";
            LabelCount.text = string.Format("X{0}", rewardCount);
        }
        else if (rewardType == 2)
        {
            UNetPkg.ItemTemplate item = ProxyManager.itemProxy.GetTemplateById(rewardId);
            // An unknown item keeps the sprite the slot showed before.
            if (item != null)
            {
                SpriteIcon.spriteName = item.Icon;
            }
            LabelCount.text = string.Format("X{0}", rewardCount);
        }
        else
        {
            // Any type other than 1 and 2 is shown as a hero, with no count.
            UNetPkg.HeroTemplate hero = ProxyManager.heroDataProxy.GetTemplateById(rewardId);
            if (hero != null)
            {
                SpriteIcon.spriteName = hero.NameIcon;
            }
            LabelCount.text = string.Empty;
        }
    }

    public void Hide()
    {
        SpriteIcon.gameObject.SetActive(false);
        LabelCount.gameObject.SetActive(false);
    }

    public void GetReward()
    {
        // Only types 1 to 3 grant anything; the event below is logged in every case.
        switch (rewardType)
        {
            case 1:
                ProxyManager.playerDataProxy.AddGoldReard(rewardCount, "event:/SFX/UI/UI_Buy_Item", true);
                break;
            case 2:
                ProxyManager.bagDataProxy.AddItemByReward(rewardId, rewardCount, "event:/SFX/UI/UI_Buy_Item", true);
                break;
            case 3:
                ProxyManager.bagDataProxy.AddHeroByReward(rewardId);
                break;
        }
        GameAnalyticsManager.GetSingleton().OnShop(GameDefine.KEY_ITEM_ROULETTE, ItemId);
    }
}
