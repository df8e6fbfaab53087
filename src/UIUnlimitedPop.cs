/// <summary>
/// The entry of a special cottage ("UIPlot_popup"): the endless level unless SetCottageID names an
/// event cottage; shows its best score and enters it.
/// </summary>
public class UIUnlimitedPop : UIDialogBase
{
    public const string UIName = "UIPlot_popup";

    public UILabel LabelHighScore;
    public UIButton btnEnter;
    public UIButton btnClose;

    private int mCottageID = GameDefine.INFINITE_COTTAGE_ID;

    private static UIUnlimitedPop _instance;

    public static UIUnlimitedPop GetSingleton()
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
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Start()
    {
        EventDelegate.Add(btnEnter.onClick, OnEnter);
        EventDelegate.Add(btnClose.onClick, OnClose);
    }

    void OnEnable()
    {
        Refresh();
    }

    void OnDisable()
    {
        // The next opening is the endless level unless a cottage is named again.
        mCottageID = GameDefine.INFINITE_COTTAGE_ID;
    }

    public void SetCottageID(int cottageId)
    {
        mCottageID = cottageId;
        Refresh();
    }

    private void Refresh()
    {
        CottageGameDataProxy proxy = ProxyManager.cottageGameDataProxy;
        CottageData data = proxy.GetCottageData(DIFFICULTY_MODE.EASY, mCottageID);
        int best = mCottageID == GameDefine.INFINITE_COTTAGE_ID ? proxy.GetInfinteLevelHighestScore() : (data == null ? 0 : data.highScore);
        LabelHighScore.text = best.ToString();
    }

    /// <summary>
    /// Plays the cottage as a level (its template says it is endless or an event), coming back
    /// the way it was entered.
    /// </summary>
    void OnEnter()
    {
        FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_UI_INFINITE_COTTAGE);
        ProxyManager.cottageGameDataProxy.CottageID = mCottageID;
        BattleManager.GetSingleton().SetBattleMode(BattleMode.Common);
        BattleManager.GetSingleton().SetBackType(ProxyManager.playerDataProxy.GetBackTypeWithSpecialCottage());
        UIPanelManager.Instance.CloseUI(UIName);
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
    }

    void OnClose()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }
}
