/*
 * Reads the VIP settings once, at construction, from the already loaded
 * ProxyManager.VipConfigProxy rows. It fills a golden and a diamond value for the discount, the
 * daily reward and the gold bonus. Rows are taken in load order: for each of types 5, 4 and 2, the
 * first row fills the golden field and the second fills the diamond field, and any later rows of
 * that type are ignored.
 */
using UnityEngine;
using UNetPkg;
public class VIPSubscriptionDataProxy
{
    public int GoldenVIPDiscount;//黄金会员折扣
    public int DiamondVIPDiscount;//钻石会员折扣
    public int GoldenVIPGoldAdded;//黄金会员金币加成
    public int DiamondVIPGoldAdded;//钻石会员金币加成
    public string GoldenVIPRewardData = string.Empty;//黄金会员每日奖励
    public string DiamondVIPRewardData = string.Empty;//钻石会员每日奖励

    
    public VIPSubscriptionDataProxy()
    {
        for (int i = 0; i < ProxyManager.VipConfigProxy.mData.Count; i++)
        {
            VIPSubscriptionTemplate template = ProxyManager.VipConfigProxy.mData[i];

            if (template.Type == 5)//折扣
            {
                // A slot counts as empty while it holds 0, so a row whose Effect parses to 0
                // leaves it open: Effects "0", "90", "80" give golden 90 and diamond 80.
                if (GoldenVIPDiscount == 0)
                {
                    // int.Parse throws FormatException when Effect is not an integer.
                    GoldenVIPDiscount = int.Parse(template.Effect);
                }
                else if (DiamondVIPDiscount == 0)
                {
                    DiamondVIPDiscount = int.Parse(template.Effect);
                }
            }
            else if (template.Type == 4)//奖励
            {
                // Same order rule as the discount: golden first, then diamond.
                if (GoldenVIPRewardData == string.Empty)
                {
                    GoldenVIPRewardData = template.Effect;
                }
                else if (DiamondVIPRewardData == string.Empty)
                {
                    DiamondVIPRewardData = template.Effect;
                }
            }
            else if (template.Type == 2)//金币加成
            {
                if (GoldenVIPGoldAdded == 0)
                {
                    GoldenVIPGoldAdded = int.Parse(template.Effect);
                }
                else if (DiamondVIPGoldAdded == 0)
                {
                    DiamondVIPGoldAdded = int.Parse(template.Effect);
                }
                else
                { }
            }
        }

        Debug.Log("VIP");
    }
}
