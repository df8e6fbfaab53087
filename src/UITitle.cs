/// <summary>
/// The town's top bar: gold, energy and the time to the next energy point, kept up to date by the
/// gold, power and energy-time messages.
/// </summary>
public class UITitle : UIPanelBase
{
    public const string UIName = "UITitle";

    public UILabel LabelGold;
    public UILabel LabelPower;
    public UILabel LabelEnergyTime;

    private static UITitle _instance;

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public override string GetUIName()
    {
        return UIName;
    }

    public override bool IsMainUI
    {
        get { return false; }
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        MessageDispatcher.AddObserver(UpdateGold, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.AddObserver(UpdatePower, RSMessageType.PowerChange);
        MessageDispatcher.AddObserverWithParam(UpdateEnergyTime, RSMessageType.UpdateEnergy);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        MessageDispatcher.RemoveObserver(UpdateGold, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.RemoveObserver(UpdatePower, RSMessageType.PowerChange);
        MessageDispatcher.RemoveObserverWithParam(UpdateEnergyTime, RSMessageType.UpdateEnergy);
    }

    void OnEnable()
    {
        UpdateGold();
        UpdatePower();
    }

    void UpdateGold()
    {
        LabelGold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();
    }

    void UpdatePower()
    {
        LabelPower.text = ProxyManager.playerDataProxy.mPlayer.power + "/" + PlayerDataPrefs.GetSingleton().GetPlayerData().GetPowerLimit();
    }

    /// <summary>
    /// The time left as a text, or the recovery time in seconds.
    /// </summary>
    void UpdateEnergyTime(object time)
    {
        LabelEnergyTime.text = time == null ? string.Empty : time.ToString();
    }
}
