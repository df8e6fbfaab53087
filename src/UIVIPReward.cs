/// <summary>
/// The diamond VIP's daily reward, opened once a day by PlayerDataProxy.CheckVIPDailyReward: the
/// config's reward ("id,count" entries), paid when claimed.
/// </summary>
public class UIVIPReward : UIPanelBase
{
    public const string UIName = "UIVIPReward";

    public UIButton ButtonGet;

    public override string GetUIName()
    {
        return UIName;
    }

    void Start()
    {
        EventDelegate.Add(ButtonGet.onClick, OnGet);
    }

    void OnGet()
    {
        ProxyManager.playerDataProxy.GetReward(ProxyManager.VipSubscriptionDataProxy.DiamondVIPRewardData);
        Utility.SaveData();
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/GoldDrop");
        Close();
    }
}
