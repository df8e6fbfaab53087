/// <summary>
/// Energy potion popup: the potions held, one used through the bag, and close; it closes by
/// itself once energy is full again.
/// </summary>
public class UIEnergyPop : UIPanelBase
{
    public const string UIName = "UIEnergy_potionPOP";

    public UILabel LabelCount;
    public UIButton btnUse;
    public UIButton btnClose;

    private static UIEnergyPop _instance;

    public static UIEnergyPop GetSingleton()
    {
        return _instance;
    }

    public override string GetUIName()
    {
        return UIName;
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        EventDelegate.Add(btnUse.onClick, () => ProxyManager.bagDataProxy.UseItem((int)ITEM_TYPE.ENERGY));
        EventDelegate.Add(btnClose.onClick, Close);
        MessageDispatcher.AddObserver(UpdateCount, RSMessageType.UpdateItemCount);
    }

    void OnDestroy()
    {
        _instance = null;
        MessageDispatcher.RemoveObserver(UpdateCount, RSMessageType.UpdateItemCount);
    }

    void OnEnable()
    {
        UpdateCount();
    }

    void UpdateCount()
    {
        LabelCount.text = ProxyManager.bagDataProxy.GetItemCount((int)ITEM_TYPE.ENERGY).ToString();
    }

    public void CloseEnergyUIAutomaticly()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }
}
