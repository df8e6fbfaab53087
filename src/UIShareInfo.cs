/// <summary>
/// Share overlay shown while the settlement takes its screenshot, so it is part of the image.
/// </summary>
public class UIShareInfo : UIPanelBase
{
    public const string UIName = "UIShareInfo";

    public override string GetUIName()
    {
        return UIName;
    }
}
