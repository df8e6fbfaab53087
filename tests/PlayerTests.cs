using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 20, 21 and 22: energy, VIP, heroes. Energy and trials keep the device clock, so time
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
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            // A level's cost (the brief charges none: the first commit sets it to 0).
            ProxyManager.playerDataProxy.PowerChange(2);
            Fresh.Do("wait 1");
            Assert.Contains("UITitle/LabelPower: 3/5", Fresh.Do("show"));

            Data.ConsumeEnergyTime -= ProxyManager.dataConfigDataProxy.PowerReveal;
            Fresh.Do("wait 1");
            Assert.Contains("UITitle/LabelPower: 4/5", Fresh.Do("show"));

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

    [Fact]
    public void DiamondVipHasTheConfigDiscountAndBonusAndADailyReward()
    {
        Fresh.Run(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Data.GuideFlowStep = GUIDE_STEP.STEP_5;
            // The subscription confirmed by the store.
            ProxyManager.playerDataProxy.ActiviteVIPSubscription(2);
            Fresh.Do("wait 1", "tap UIRoot/UIVIPReward/ButtonGet", "wait 1");
            Assert.Contains("UITitle/LabelGold: 2000", Fresh.Do("show"));
            Assert.Contains("UITitle/LabelPower: 10/10", Fresh.Do("show"));
            Assert.Equal(1, Data.GetItemCount((int)ITEM_TYPE.ENERGY));

            Assert.Equal(20, ProxyManager.playerDataProxy.GetVIPGoldAdded());
            ProxyManager.playerDataProxy.GoldChange(-1000);
            Assert.True(ProxyManager.shopGameDataProxy.Buy(ProxyManager.shopDataProxy.GetTemplateById(1), 1, PAYMENT_TYPE.COIN));
            Assert.Equal(3000 - 3000 * 80 / 100, Data.MainPlayer.gold);
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            // The same day: no second reward.
            Assert.DoesNotContain("[UIVIPReward]", Fresh.Do("show"));
            Data.Day--;
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UIVIPReward/ButtonGet", "wait 1");
            Assert.Equal(600 + 2000, Data.MainPlayer.gold);

            // A gold VIP has the first rows of the config.
            ProxyManager.playerDataProxy.ActiviteVIPSubscription(1);
            Assert.Equal(90, ProxyManager.playerDataProxy.GetVipDiscount());
            Assert.Equal(10, ProxyManager.playerDataProxy.GetVIPGoldAdded());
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
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            ProxyManager.playerDataProxy.GoldChange(-3000);
            // The shop's hero row bought with gold.
            Assert.True(ProxyManager.shopGameDataProxy.Buy(ProxyManager.shopDataProxy.GetTemplateById(1), 1, PAYMENT_TYPE.COIN));
            ConfirmNewHero();
            Assert.Equal(201, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Assert.Equal(0, Data.heroes.Find(x => x.templateid == 101).status);

            // The same hero as a reward (the roulette's): a third of its price comes back.
            ProxyManager.bagDataProxy.AddHeroByReward(201);
            Assert.Contains("You already own this hero", Fresh.Do("wait 1", "show"));
            Assert.Equal(1000, Data.MainPlayer.gold);
            Assert.Equal(2, Data.heroes.Count);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void ATrialHeroFromTheAltarEndsAtItsExpiry()
    {
        Fresh.Run(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Data.GuideFlowStep = GUIDE_STEP.STEP_5;
            // Nothing in the town opens the altar.
            UIPanelManager.Instance.OpenUI(UIHeroAltar.UIName);
            Fresh.Do("wait 1", "tap UIRoot/UIHeroAltar/ShopItemFreeAd");
            ConfirmNewHero();
            HeroData trial = ProxyManager.heroGameDataProxy.GetMainHero();
            Assert.Equal(401, trial.templateid);
            Assert.Equal(1, trial.Trail);
            Assert.InRange(Data.TrailHeroDuration - Utility.GetCurrentLocalTime(), 1790, 1800);

            // Restarted before the expiry: the trial goes on.
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Equal(401, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Data.TrailHeroDuration = Utility.GetCurrentLocalTime();
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Null(ProxyManager.heroGameDataProxy.SearchHero(401));
            Assert.Equal(101, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Assert.False(Data.TrailHero);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
