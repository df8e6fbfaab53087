/// <summary>
/// Hero altar panel: shows the hero in use and holds the free-ad trial slot; back closes it.
/// </summary>
public class UIHeroAltar : UIPanelBase
{
    public const string UIName = "UIHeroAltar";

    public UIHeroTrailItem ShopItemFreeAd;
    public UISprite SpriteUsedHero;
    public UIButton btnBack;

    private static UIHeroAltar _instance;

    public static UIHeroAltar GetSingleton()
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
        MessageDispatcher.AddObserver(SetUsedHero, RSMessageType.UsedHero);
        EventDelegate.Add(btnBack.onClick, Close);
    }

    void OnDestroy()
    {
        _instance = null;
        MessageDispatcher.RemoveObserver(SetUsedHero, RSMessageType.UsedHero);
    }

    void OnEnable()
    {
        SetUsedHero();
    }

    /// <summary>
    /// Shows the main hero's icon; redrawn when the hero in use changes (UsedHero).
    /// </summary>
    public void SetUsedHero()
    {
        HeroData mainHero = ProxyManager.heroGameDataProxy.GetMainHero();
        if (mainHero == null)
        {
            return;
        }
        UNetPkg.HeroTemplate template = ProxyManager.heroDataProxy.GetTemplateById(mainHero.templateid);
        if (template != null)
        {
            SpriteUsedHero.spriteName = template.Icon;
        }
    }
}
