/// <summary>
/// Whether the level being loaded is the tutorial one (set by BattleManager.LoadBattleCottage).
/// </summary>
public class GuideDataProxy
{
    public bool isGuide = false;
}
