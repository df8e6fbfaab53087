using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Energy, VIP, heroes. Energy and trials keep the device clock, so time
/// passing is a saved clock moved back.
/// </summary>
public class PlayerTests
{
    static PlayerData Data
    {
        get { return PlayerDataPrefs.GetSingleton().GetPlayerData(); }
    }

    [Fact]
    public void SpentEnergyComesBackWithTimeAlsoAfterARestart()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // The first login reward's 500 gold buys an energy potion in the shop.
            Fresh.Do("tap UIRoot/UITown/ButtonDailyBonus", "wait 1", "tap UIRoot/UIPopup_weekhero/back",
                "tap UIRoot/UIPopup_dailybonus/loginreward_0/ButtonGet", "tap UIRoot/UIPopup_dailybonus/back",
                "tap UIRoot/UITown/ButtonShop", "wait 1", "tap UIRoot/UIShop/mShopItems_1/Grid/15/buttonBuy", "wait 1",
                "tap UIRoot/UIItemInfo/btnBuy", "wait 1", "tap UIRoot/UISecondConfirm/btnConfirm", "wait 1", "tap UIRoot/UIShop/mBack", "wait 1");
            // A level's cost (the brief charges none: the first commit sets it to 0).
            ProxyManager.playerDataProxy.PowerChange(2);
            Fresh.Do("wait 1");
            Assert.Contains("UITitle/LabelPower: 3/5", Fresh.Do("show"));

            Data.ConsumeEnergyTime -= ProxyManager.dataConfigDataProxy.PowerReveal;
            Fresh.Do("wait 1");
            Assert.Contains("UITitle/LabelPower: 4/5", Fresh.Do("show"));

            // The energy popup shows the potions held and uses one; it closes by itself once energy
            // is full, and at full energy by its close button.
            Assert.Contains("UIEnergy_potionPOP/LabelCount: 1\n", Fresh.Do("tap UIRoot/UITown/ButtonPower", "wait 1", "show"));
            Fresh.Do("tap UIRoot/UIEnergy_potionPOP/btnUse", "wait 1");
            Assert.Contains("UITitle/LabelPower: 5/5", Fresh.Do("show"));
            Assert.Equal(0, Data.GetItemCount((int)ITEM_TYPE.ENERGY));
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIEnergyPop.UIName));
            Fresh.Do("tap UIRoot/UITown/ButtonPower", "wait 1", "tap UIRoot/UIEnergy_potionPOP/btnClose", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIEnergyPop.UIName));
            ProxyManager.playerDataProxy.PowerChange(1);

            // One more point's time passes while the game is closed.
            Data.ConsumeEnergyTime -= ProxyManager.dataConfigDataProxy.PowerReveal;
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Contains("UITitle/LabelPower: 5/5", Fresh.Do("show"));
            Assert.Equal(0, Data.ConsumeEnergyTime);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    /// <summary>
    /// Level 1-1 won by the battle's auto-play, from the town and back; returns the gold it gave.
    /// </summary>
    static int WinFirstLevel()
    {
        int gold = Data.MainPlayer.gold;
        Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
            "tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 2", "tap UIRoot/UITarget_plot/enter", "wait 6");
        BattleController.GetSingleton().HandOfGod = true;
        Fresh.Do("wait 45", "tap UIRoot/UISettlement/btn_back", "wait 5", "tap UIRoot/UIMap/mBack", "wait 1");
        return Data.MainPlayer.gold - gold;
    }

    /// <summary>
    /// The shop's first hero (201) bought with gold.
    /// </summary>
    static string BuyHero()
    {
        return Fresh.Do("tap UIRoot/UITown/ButtonShop", "wait 1", "tap UIRoot/UIShop/mToggleItems_0", "wait 1",
            "tap UIRoot/UIShop/mShopItems_0/Grid/1/buttonBuy", "wait 1", "show",
            "tap UIRoot/UIShopPOP/btnBuy", "wait 1", "tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
    }

    /// <summary>
    /// A subscription from the town's VIP panel, its purchase approved by the store.
    /// </summary>
    static void Subscribe(string sku, string button)
    {
        Stores.StandInStore.ApproveNext(sku);
        Fresh.Do("tap UIRoot/UITown/ButtonVIP", "wait 1", "tap UIRoot/UIPopup_vip_android/" + button, "wait 1",
            "tap UIRoot/UIPopup_vip_android/ButtonClose");
    }

    [Fact]
    public void DiamondVipWinsMoreGoldAndPaysLessAsTheConfigSays()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            int won = WinFirstLevel();
            // Unpaid, the store makes no VIP.
            Fresh.Do("tap UIRoot/UITown/ButtonVIP", "wait 1", "tap UIRoot/UIPopup_vip_android/ButtonGold",
                "tap UIRoot/UIPopup_vip_android/ButtonDiamond", "tap UIRoot/UIPopup_vip_android/ButtonClose");
            Assert.Equal(100, ProxyManager.playerDataProxy.GetVipDiscount());
            Subscribe(GameDefine.PRODUCT_IDENTIFIER_WITH_REIST, "ButtonDiamond");
            Assert.Contains("UITitle/LabelPower: 10/10", Fresh.Do("show"));
            Assert.Equal(won * 120 / 100, WinFirstLevel());

            ProxyManager.playerDataProxy.GoldChange(Data.MainPlayer.gold - 3000);
            Assert.Contains("UIShopPOP/LabelPriceGold: 2400", BuyHero());
            Assert.True(ProxyManager.heroGameDataProxy.Exist(201));
            Assert.Equal(600, Data.MainPlayer.gold);

            // A gold VIP has the first rows of the config.
            Subscribe(GameDefine.PRODUCT_IDENTIFIER_WITH_KERDOS, "ButtonGold");
            Assert.Equal(90, ProxyManager.playerDataProxy.GetVipDiscount());
            Assert.Equal(10, ProxyManager.playerDataProxy.GetVIPGoldAdded());
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheDiamondVipRewardIsPaidOnceADay()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            Subscribe(GameDefine.PRODUCT_IDENTIFIER_WITH_REIST, "ButtonDiamond");
            Fresh.Do("tap UIRoot/UIVIPReward/ButtonGet", "wait 1");
            Assert.Contains("UITitle/LabelGold: 2000", Fresh.Do("show"));
            Assert.Equal(1, Data.GetItemCount((int)ITEM_TYPE.ENERGY));
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.DoesNotContain("[UIVIPReward]", Fresh.Do("show"));
            // The next day.
            Data.Day--;
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UIVIPReward/ButtonGet", "wait 1");
            Assert.Equal(4000, Data.MainPlayer.gold);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    static string ConfirmNewHero()
    {
        return Fresh.Do("wait 1", "tap UIRoot/UIHeroConfirm/ButtonComfirm", "wait 1", "tap UIRoot/UIText_popup/btnConfirm", "wait 1");
    }

    [Fact]
    public void ANewHeroBecomesMainAndADuplicateRefundsAThirdOfItsPrice()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            ProxyManager.playerDataProxy.GoldChange(-3000);
            BuyHero();
            ConfirmNewHero();
            Assert.Equal(201, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Assert.Equal(0, Data.heroes.Find(x => x.templateid == 101).status);

            // A wheel of hero 301 in every slot: the hero won is offered as the hero in use; the
            // second spin's, owned, refunds a third of its price.
            for (int i = 0; i < 2; i++)
            {
                PlayerPrefs.SetString("rouletteData", "1,1,1,1,1,1,1,1");
                Fresh.Do("tap UIRoot/UITown/ButtonFreeCoin", "wait 1", "tap UIRoot/UIPopup_advertisement/ButtonPlay", "wait 10",
                    "tap UIRoot/UIPopup_advertisement/ObjBack");
                ConfirmNewHero();
            }
            Assert.Equal(301, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Assert.Contains("You already own this hero", Fresh.Do("show"));
            Assert.Equal(8000 / 3, Data.MainPlayer.gold);
            Assert.Equal(new[] { 101, 201, 301 }, Data.heroes.ConvertAll(x => x.templateid));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void ATrialHeroFromTheAltarEndsAtItsExpiry()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // The altar's ad lends the day's hero ad: the first shop hero not owned.
            Fresh.Do("tap UIRoot/UITown/ButtonHero", "wait 1", "tap UIRoot/UIHeroAltar/ShopItemFreeAd");
            ConfirmNewHero();
            HeroData trial = ProxyManager.heroGameDataProxy.GetMainHero();
            Assert.Equal(201, trial.templateid);
            Assert.Equal(1, trial.Trail);
            Assert.Equal("head_201", Fresh.Panel<UIHeroAltar>(UIHeroAltar.UIName).SpriteUsedHero.spriteName);
            // A second tap on the slot gives an item, not the held hero again.
            int items = Data.items.Sum();
            Fresh.Do("tap UIRoot/UIHeroAltar/ShopItemFreeAd", "wait 1");
            Assert.Equal(new[] { 101, 201 }, Data.heroes.ConvertAll(x => x.templateid));
            Assert.Equal(items + 1, Data.items.Sum());
            Fresh.Do("tap UIRoot/UIHeroAltar/btnBack", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIHeroAltar.UIName));
            Assert.InRange(Data.TrailHeroDuration - Utility.GetCurrentLocalTime(), 1790, 1800);

            // Restarted before the expiry: the trial goes on.
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Equal(201, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Data.TrailHeroDuration = Utility.GetCurrentLocalTime();
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Null(ProxyManager.heroGameDataProxy.SearchHero(201));
            Assert.Equal(101, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Assert.False(Data.TrailHero);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void AChosenPetWalksBesideTheHeroAndThePetsGoRound()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            PetGameDataProxy pets = ProxyManager.petGameDataProxy;
            pets.AddPet(1);
            pets.AddPet(2);
            Assert.Same(pets.pets[0], pets.GetNextPet(pets.pets[1]));
            Assert.Same(pets.pets[1], pets.GetPreviousPet(pets.pets[0]));

            pets.SetCurPet(pets.pets[0]);
            Hero hero = OperateManager.GetSingleton().GetHero();
            Assert.NotNull(hero.mPet);
            Assert.Same(hero.transform, hero.mPet.transform.parent);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
