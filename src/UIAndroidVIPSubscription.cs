using UnityEngine;

/// <summary>
/// VIP subscription popup (Android): the gold and diamond subscriptions, bought from the store, and
/// the mark of the tier in force (VIPType 1 or 3 gold, 2 diamond), shown once the server's VIP check
/// asked at each opening has answered.
/// </summary>
public class UIAndroidVIPSubscription : UIPanelBase
{
    public const string UIName = "UIPopup_vip_android";

    public GameObject ObjGoldActive;
    public GameObject ObjDiamondActive;
    public UIButton ButtonGold;
    public UIButton ButtonDiamond;
    public UIButton ButtonClose;

    private static UIAndroidVIPSubscription _instance;

    public static UIAndroidVIPSubscription GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public override string GetUIName()
    {
        return UIName;
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void Start()
    {
        EventDelegate.Add(ButtonGold.onClick, () => IAPManager.Instance.BuyConsumable(GameDefine.PRODUCT_IDENTIFIER_WITH_KERDOS));
        EventDelegate.Add(ButtonDiamond.onClick, () => IAPManager.Instance.BuyConsumable(GameDefine.PRODUCT_IDENTIFIER_WITH_REIST));
        EventDelegate.Add(ButtonClose.onClick, Close);
    }

    protected override void OnPlayOpenAnimBegine()
    {
        UpdateState(false);
        ProxyManager.playerDataProxy.RequestCheckVIPMsg();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// vipInfoReceived: the server's VIP info has arrived, so the marks can be trusted; until then
    /// none shows.
    /// </summary>
    public void UpdateState(bool vipInfoReceived)
    {
        int type = ProxyManager.playerDataProxy.VIPType;
        ObjGoldActive.SetActive(vipInfoReceived && (type == 1 || type == 3));
        ObjDiamondActive.SetActive(vipInfoReceived && type == 2);
    }
}
