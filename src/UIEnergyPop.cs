/// <summary>
/// Energy potion popup; it closes by itself once energy is full again.
/// </summary>
public class UIEnergyPop : UIPanelBase
{
    public const string UIName = "UIEnergy_potionPOP";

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
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public void CloseEnergyUIAutomaticly()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }
}
