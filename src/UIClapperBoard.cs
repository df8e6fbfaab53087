/// <summary>
/// The clapper board shown as a level's play begins: chapter and level number and the song.
/// Interrupt is set when play is left before the board came up, so it stays away.
/// </summary>
public class UIClapperBoard : UIPanelBase
{
    public const string UIName = "UIClapperBoard";

    private static UIClapperBoard _instance;
    public static bool Interrupt = false;

    public UILabel LabelLevel;
    public UILabel LabelMusic;

    public override string GetUIName()
    {
        return UIName;
    }

    public override bool IsMainUI
    {
        get { return false; }
    }

    public static UIClapperBoard GetSingleton()
    {
        return _instance;
    }

    new void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        Destroy();
    }

    /// <summary>
    /// "chapter-level" from the cottage id (1003 -> "1-3") and the song's name.
    /// </summary>
    public void SetText(int cottageId)
    {
        LabelLevel.text = (cottageId / 1000) + "-" + (cottageId % 1000);
        UNetPkg.CottageTemplate template = ProxyManager.cottageDataProxy.GetTemplateById(cottageId);
        LabelMusic.text = template != null ? template.MusicName : string.Empty;
    }
}
