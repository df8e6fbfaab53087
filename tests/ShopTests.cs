using UnityEngine;
using Xunit;

/// <summary>
/// The shop, in-app purchases through the billing stand-in, rewarded ads.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Path prefixes to the grid rows of the three shop tabs; a row's shop id is appended to reach
    /// its buttons.
    /// </summary>
    const string Heroes = "UIRoot/UIShop/mShopItems_0/Grid/";
    const string Items = "UIRoot/UIShop/mShopItems_1/Grid/";
    const string Coins = "UIRoot/UIShop/mShopItems_2/Grid/";

    /// <summary>
    /// Read live on each access, so every assertion sees the gold after the preceding taps have
    /// been handled.
    /// </summary>
    static int Gold
    {
        get { return ProxyManager.playerDataProxy.mPlayer.gold; }
    }

    /// <summary>
    /// The store's id of a shop row, as IAPManager registered it.
    /// </summary>
    static string Product(int shopId)
    {
        return ProxyManager.shopDataProxy.GetTemplateById(shopId).ProductIdentifier.ToLower();
    }

    /// <summary>
    /// The usable items in the bag (those an ad's random item is drawn from).
    /// </summary>
    static int Props()
    {
        int count = 0;
        // Every item template is visited; rows whose Type is not Prop add 0, so the result is the
        // total count of Prop items held, not the number of kinds.
        foreach (UNetPkg.ItemTemplate item in ProxyManager.itemProxy.mData)
        {
            count += item.Type == (int)BagItemType.Prop ? ProxyManager.bagDataProxy.GetItemCount(item.Id) : 0;
        }
        return count;
    }

    [Fact]
    public void ShopShowsItsTabsAndSellsAHeroForGoldAfterTheConfirmAndAnItemFromItsInfo()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            string shown = Fresh.Do("tap UIRoot/UITown/ButtonShop", "wait 1", "show");
            Assert.Contains("Grid/11/mName: Revive Heart\n", shown);
            Assert.Contains("Grid/11/uiPrice: 500\n", shown);
            Fresh.Do("tap UIRoot/UIShop/mToggleItems_2", "wait 1");
            Assert.Contains("Grid/21/uiPrice: $ 0.99\n", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIShop/mToggleItems_0", "wait 1");
            shown = Fresh.Do("show");
            Assert.Contains("Grid/1/heroinfo/LabelName: Melody\n", shown);
            Assert.Contains("Grid/1/uiPrice: 3000\n", shown);

            // Without enough gold the confirmed buy is refused and the shop turns to its coins.
            Fresh.Do("tap " + Heroes + "1/buttonBuy", "wait 1");
            // The hero's buy button opens a detail popup that shows the gold price before anything
            // is charged.
            Assert.Contains("UIShopPOP/LabelPriceGold: 3000\n", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIShopPOP/btnBuy", "wait 1", "tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            Assert.False(ProxyManager.heroGameDataProxy.Exist(201, true));
            // A fresh town starts with 0 gold, which is below the 3000 price.
            Assert.Equal(0, Gold);
            Assert.Contains("Grid/21/uiPrice: $ 0.99\n", Fresh.Do("show"));

            // Judging by the assertion after the purchase, this call leaves the player with 5000
            // gold: 5000 minus the 3000 hero gives 2000.
            ProxyManager.playerDataProxy.GoldChange(-5000);
            Fresh.Do("tap UIRoot/UIShop/mToggleItems_0", "wait 1");
            Assert.Contains("UISecondConfirm/desc: Buy this hero?\n", Fresh.Do("tap " + Heroes + "1/buttonBuy", "wait 1", "tap UIRoot/UIShopPOP/btnBuy", "wait 1", "show"));
            // The hero is still not owned while the second confirm is open, so the purchase waits
            // for btnConfirm.
            Assert.False(ProxyManager.heroGameDataProxy.Exist(201, true));
            Fresh.Do("tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            Assert.True(ProxyManager.heroGameDataProxy.Exist(201, true));
            Assert.Equal(2000, Gold);
            Assert.True(GameObject.Find(Heroes + "1/hasBuy").activeSelf);

            Fresh.Do("tap UIRoot/UIShop/mToggleItems_1", "wait 1", "tap " + Items + "11/buttonBuy", "wait 1");
            Assert.Contains("UIItemInfo/LabelName: Revive Heart\n", Fresh.Do("show"));
            Assert.Contains("UISecondConfirm/desc: Buy this item?\n", Fresh.Do("tap UIRoot/UIItemInfo/btnBuy", "wait 1", "show"));
            Fresh.Do("tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            Assert.Equal(1, ProxyManager.bagDataProxy.GetItemCount(3));
            // 2000 minus the 500 price of Revive Heart.
            Assert.Equal(1500, Gold);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void StorePurchaseIsGrantedOnlyWhenApprovedAndOnce()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonShop", "wait 1", "tap UIRoot/UIShop/mToggleItems_2", "wait 1");
            Fresh.Do("tap " + Coins + "21/buttonBuy", "wait 1");
            Assert.Equal(0, Gold);

            Stores.StandInStore.ApproveNext(Product(21));
            // Only the first of these two taps is approved, so 5000 gold is granted once and not
            // twice.
            Fresh.Do("tap " + Coins + "21/buttonBuy", "wait 1", "tap " + Coins + "21/buttonBuy", "wait 1");
            Assert.Equal(5000, Gold);

            Fresh.Do("tap " + Coins + "23/buttonBuy", "wait 1");
            // NoAds stays 0 after an unapproved attempt and becomes 1 only after the approved one.
            Assert.Equal(0, PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds);
            Stores.StandInStore.ApproveNext(Product(23));
            Fresh.Do("tap " + Coins + "23/buttonBuy", "wait 1");
            Assert.Equal(1, PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds);
            // Once the no-ads product is owned, its row reads Sold out instead of a price.
            Assert.Contains("Grid/23/uiPrice: Sold out\n", Fresh.Do("show"));

            // A hero through the store, from its detail.
            Fresh.Do("tap UIRoot/UIShop/mToggleItems_0", "wait 1", "tap " + Heroes + "2/buttonBuy", "wait 1");
            // The first IAP tap is unapproved; hero 301 appears only after the approved second
            // tap, and gold stays at 5000 because no gold is spent on it.
            Fresh.Do("tap UIRoot/UIShopPOP/ButtonBuyIAP", "wait 1");
            Assert.False(ProxyManager.heroGameDataProxy.Exist(301, true));
            Stores.StandInStore.ApproveNext(Product(2));
            Fresh.Do("tap UIRoot/UIShopPOP/ButtonBuyIAP", "wait 1");
            Assert.True(ProxyManager.heroGameDataProxy.Exist(301, true));
            Assert.Equal(5000, Gold);
            Assert.Empty(EngineLoop.Exceptions);
            // Hero 201, bought elsewhere: the store reports it owned from its next start.
            Stores.StandInStore.ReportOwned(Product(1));
        });
        // On a restart what was granted stays and nothing is granted again; the owned hero is
        // restored, and is no subscription (on the desktop the store says who is VIP).
        System.Environment.SetEnvironmentVariable("UNITY_PLATFORM", RuntimePlatform.LinuxPlayer.ToString());
        try
        {
            Fresh.Again(() =>
            {
                // Values granted in the first run must carry over unchanged, and hero 201,
                // reported owned, must now be present although it was never bought in the shop.
                Assert.Equal(5000, Gold);
                Assert.True(ProxyManager.heroGameDataProxy.Exist(301, true));
                Assert.True(ProxyManager.heroGameDataProxy.Exist(201, true));
                Assert.Equal(1, PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds);
                Assert.False(ProxyManager.playerDataProxy.IsActivateVIP());
            });
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }

    [Fact]
    public void FreeAdItemAndTheRouletteGrantTheirRewards()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // One free ad item adds one Prop to a bag that starts with none.
            Fresh.Do("tap UIRoot/UITown/ButtonShop", "wait 1", "tap " + Items + "16/ButonAdFreeCoin", "wait 1");
            Assert.Equal(1, Props());
            Fresh.Do("tap UIRoot/UIShop/mBack", "wait 1");

            // Slot 0 holds 5000 gold with 5 percent, the others 200 gold with 15: a draw of 4
            // falls in slot 0, a draw of 5 in slot 1.
            int[] draws = { 4, 5 };
            int[] wins = { 5000, 200 };
            for (int i = 0; i < draws.Length; i++)
            {
                // Rewritten before each spin so both spins start from the same stored wheel data.
                PlayerPrefs.SetString("rouletteData", "2,6,6,6,6,6,6,6");
                Fresh.Do("tap UIRoot/UITown/ButtonFreeCoin", "wait 1");
                int seed = 0;
                // Tries seeds 1, 2, 3 and so on until the first Random.Range(0, 100) after
                // InitState gives the wanted draw; the generator is then seeded again with that
                // seed, so the wheel's own draw gets the same number.
                do
                {
                    Random.InitState(++seed);
                }
                while (Random.Range(0, 100) != draws[i]);
                Random.InitState(seed);
                int gold = Gold;
                Fresh.Do("tap UIRoot/UIPopup_advertisement/ButtonPlay", "wait 10");
                // Measured as the gain over the gold held before the spin, because the first
                // spin's 5000 is still held during the second.
                Assert.Equal(wins[i], Gold - gold);
                Fresh.Do("tap UIRoot/UIPopup_advertisement/ObjBack", "wait 1");
            }
            // Closing the ad popup after the last spin leaves the free-coin panel closed too.
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIFreeCoin.UIName));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheRouletteCoolDownGoesOnAfterARestartUntilItsTimeIsUp()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            for (int i = 0; i < 2; i++)
            {
                // The wheel is played twice in the first run; the restart below must still show
                // the cooldown those spins started.
                Fresh.Do("tap UIRoot/UITown/ButtonFreeCoin", "wait 1", "tap UIRoot/UIPopup_advertisement/ButtonPlay", "wait 10",
                    "tap UIRoot/UIPopup_advertisement/ObjBack", "wait 1");
            }
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UITown/ButtonFreeCoin", "wait 1");
            Assert.Contains("The wheel is cooling down.", Fresh.Do("show"));
            // Five minutes of the device clock.
            PlayerDataPrefs.GetSingleton().GetPlayerData().ConsumeDailyRewardTime -= GameDefine.DAILY_REWARD_AD_TIME_LIMIT;
            Assert.Contains("Watch an ad to spin the wheel!", Fresh.Do("wait 1", "show"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void AdsStopAtTheDailyLimitAndASkippedAdResumesSoundWithoutReward()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonShop", "wait 1");
            // One tap more than the daily limit; the extra tap must grant nothing, so the Prop
            // count equals the limit.
            for (int i = 0; i < GameDefine.AD_LIMIT_SHOP_ITEM + 1; i++)
            {
                Fresh.Do("tap " + Items + "16/ButonAdFreeCoin", "wait 1");
            }
            Assert.Equal(GameDefine.AD_LIMIT_SHOP_ITEM, Props());
            Assert.False(GameObject.Find(Items + "16/ButonAdFreeCoin").GetComponent<UIButton>().isEnabled);

            // The free coins keep their own count, and pay what their row says.
            Assert.Contains("Grid/24/mName: Up to 500 Gold for an ad\n", Fresh.Do("tap UIRoot/UIShop/mToggleItems_2", "wait 1", "show"));
            Fresh.Do("tap " + Coins + "24/ButonAdFreeCoin", "wait 1");
            // Gold was 0 before this ad, and the reward falls between 200 and 500.
            Assert.InRange(Gold, 200, 500);
            int paid = Gold;

            // The ad network shows an ad and closes it before its reward.
            AdNetworksManager.WayofWatch = WAY_OF_WATCH.FreeCoinWithNoMoney;
            Together.TGSDK.AdShowSuccessCallback("skipped");
            // Sound is suspended while the ad is shown and resumed when it closes, and the skipped
            // ad adds no gold over what the earlier ad paid.
            Assert.True(FMODUnity.RuntimeManager.LowlevelSystem.Suspended);
            Together.TGSDK.AdCloseCallback("skipped");
            Assert.False(FMODUnity.RuntimeManager.LowlevelSystem.Suspended);
            Assert.Equal(paid, Gold);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
