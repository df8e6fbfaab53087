/*
 * Feeds replies to HttpNetManager.AddMsgType and checks what each one does to the save, the
 * proxies and the shown text. Each reply is handled during a short Fresh wait after it is queued.
 * A second test follows a VIP subscription across restarts, the last one pointed at a server
 * address where nothing answers. A third checks when the connecting overlay closes and when it
 * times out. The static discounts counter is raised by CountDiscount, which observes
 * RSMessageType.UpdateDiscount.
 */
using System.Text.RegularExpressions;
using GameAnalyticsSDK;
using PBMessage;
using UnityEngine;
using Xunit;

/// <summary>
/// Server replies handed to HttpNetManager.AddMsgType, the game server's VIP check, and the
/// connecting overlay.
/// </summary>
public class ServerTests
{
    /// <summary>
    /// Counts UpdateDiscount messages; the test expects exactly 1 after a single
    /// RequestShopDiscount reply.
    /// </summary>
    static int discounts;

    static void CountDiscount()
    {
        discounts++;
    }

    [Fact]
    public void ARepliesCaseDoesWhatItSays()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            HttpNetManager net = HttpNetManager.Instance;
            int gold = data.MainPlayer.gold;
            ProxyManager.playerDataProxy.AddCoinsByRedeemCode = 300;
            // Two replies queued with 300 set raise gold by 300 in total. With 0 set, a further
            // reply adds nothing and shows the invalid-code text.
            net.AddMsgType(MsgType.RedeemCodeConfirm);
            net.AddMsgType(MsgType.RedeemCodeConfirm);
            Fresh.Do("wait 0.1");
            Assert.Equal(gold + 300, data.MainPlayer.gold);
            ProxyManager.playerDataProxy.AddCoinsByRedeemCode = 0;
            net.AddMsgType(MsgType.RedeemCodeConfirm);
            Fresh.Do("wait 0.1");
            Assert.Equal(gold + 300, data.MainPlayer.gold);
            Assert.Contains("This code is not valid.", Fresh.Do("show"));

            // The observer is added before the reply is queued, so the UpdateDiscount it
            // dispatches is counted.
            MessageDispatcher.AddObserver(CountDiscount, RSMessageType.UpdateDiscount);
            net.AddMsgType(MsgType.RequestShopDiscount);
            Fresh.Do("wait 0.1");
            Assert.Equal(1, discounts);

            // a trial VIP's info reply marks the day's VIP reward as taken
            ProxyManager.playerDataProxy.TrailVIP();
            net.AddMsgType(MsgType.RequestVIPInfo);
            Fresh.Do("wait 0.1");
            Assert.True(data.VipDailyReward);
            Assert.False(ProxyManager.playerDataProxy.ActiviteTripVIP);

            // data sync builds the tables and proxies anew over the same save
            TaskDataProxy tasks = ProxyManager.taskProxy;
            net.AddMsgType(MsgType.GameDataSyncConfirm);
            Fresh.Do("wait 0.1");
            // The sync builds a new task proxy object, yet the player proxy's mPlayer is still the
            // same MainPlayer instance.
            Assert.NotSame(tasks, ProxyManager.taskProxy);
            Assert.Same(data.MainPlayer, ProxyManager.playerDataProxy.mPlayer);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheVipCheckTakesTheServersAnswerAtEachTownLoadAndPlayGoesOnWithoutIt()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            Stores.StandInStore.ApproveNext(GameDefine.PRODUCT_IDENTIFIER_WITH_REIST);
            Fresh.Do("tap UIRoot/UITown/ButtonVIP", "wait 1", "tap UIRoot/UIPopup_vip_android/ButtonDiamond", "wait 1",
                "tap UIRoot/UIPopup_vip_android/ButtonClose", "tap UIRoot/UITown/ButtonVIP", "wait 1");
            UIAndroidVIPSubscription panel = Fresh.Panel<UIAndroidVIPSubscription>(UIAndroidVIPSubscription.UIName);
            Assert.True(panel.ObjDiamondActive.activeSelf);
            Assert.False(panel.ObjGoldActive.activeSelf);
            // The remaining time is in milliseconds, at 86400000 per day. A fresh month-long
            // purchase falls between 29 and 30 days.
            Assert.InRange(ProxyManager.playerDataProxy.VIPRemainingTime, 29 * 86400000L, 30 * 86400000L);

            // A month on, the subscription has lapsed.
            data.VIPReceipts[0] = Regex.Replace(data.VIPReceipts[0], "\"PurchaseTime\":\\d+", "\"PurchaseTime\":0");
            Utility.SaveData();
        });
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Equal(0, ProxyManager.playerDataProxy.VIPType);
            Assert.Equal(100, ProxyManager.playerDataProxy.GetVipDiscount());
            // the title shows the energy against the limit without VIP at once
            Assert.Contains("UITitle/LabelPower: 10/5", Fresh.Do("show"));
        });
        // Nothing answers on this machine's port 1.
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UITown/ButtonMap", "wait 1");
            // The failed call is reported as a GameAnalytics design event, and the map still
            // opens.
            Assert.Contains("design:NetworkError", GameAnalytics.SentEvents);
            Assert.True(UIPanelManager.Instance.IsUIOpened(UIMap.UIName));
            Assert.Empty(EngineLoop.Exceptions);
        }, "http://127.0.0.1:1/gameserver/");
    }

    [Fact]
    public void TheConnectingOverlayClosesOnSuccessAndTimesOutFromEachShow()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // After 5 s the overlay shows Connecting. Setting NetConnectingState to 1 then closes
            // it within 0.1 s.
            Utility.ShowConnectionForAdPrepare();
            Fresh.Do("wait 5");
            Assert.Contains("UINetConnecting/LabelLoading: Connecting", Fresh.Do("show"));
            HttpNetManager.Instance.NetConnectingState = 1;
            Fresh.Do("wait 0.1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UINetConnecting.UIName));

            Utility.ShowConnectionForAdPrepare();
            Fresh.Do("wait 5");
            Assert.True(UIPanelManager.Instance.IsUIOpened(UINetConnecting.UIName));
            // The overlay is still open 5 s after the second show and closed with a failure
            // message 4 s later. The timeout therefore falls between 5 and 9 s counted from that
            // show, not from the first.
            Fresh.Do("wait 4");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UINetConnecting.UIName));
            Assert.Contains("Connection failed.", Fresh.Do("show"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
