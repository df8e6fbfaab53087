/// <summary>
/// A yes/no question; the confirm callback runs on yes, the cancel one (if any) on no.
/// </summary>
public class UISecondConfirm : UIDialogBase
{
    public const string UIName = "UISecondConfirm";

    /// <summary>
    /// One no-argument callback type serves both buttons.
    /// </summary>
    public delegate void CallBackConfirmDelegate();

    public UILabel desc;
    public UIButton btnConfirm;
    public UIButton btnCancel;

    /// <summary>
    /// Callbacks of the latest Show; each Show replaces both, and cancel is null when not given.
    /// </summary>
    private CallBackConfirmDelegate mConfirm;
    private CallBackConfirmDelegate mCancel;

    private static UISecondConfirm _instance;

    public static UISecondConfirm GetSingleton()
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
        // Cleared only if it still points at this instance, so a newer dialog's singleton stays.
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Start()
    {
        EventDelegate.Add(btnConfirm.onClick, OnConfirm);
        EventDelegate.Add(btnCancel.onClick, OnCancel);
    }

    public void Show(TEXT_DEFINES.ID index, CallBackConfirmDelegate confirm, CallBackConfirmDelegate cancel = null)
    {
        SetContent(Utility.GetString(index), confirm, cancel);
    }

    /// <summary>
    /// The text of index with value put in (a price, say).
    /// </summary>
    public void Show(string value, TEXT_DEFINES.ID index, CallBackConfirmDelegate confirm, CallBackConfirmDelegate cancel = null)
    {
        string format = Utility.GetString(index);
        // Example: "Pay {0}?" with "50" gives "Pay 50?"; a text without {0}, such as "Buy?", gives
        // "Buy? 50".
        string text = format.Contains("{0}") ? string.Format(format, value) : format + " " + value;
        SetContent(text, confirm, cancel);
    }

    private void SetContent(string text, CallBackConfirmDelegate confirm, CallBackConfirmDelegate cancel)
    {
        desc.text = text;
        mConfirm = confirm;
        mCancel = cancel;
    }

    void OnConfirm()
    {
        // The callback is taken and both fields cleared before closing and calling it. A callback
        // that calls Show again therefore keeps its new callbacks, and a second click finds
        // nothing to run.
        CallBackConfirmDelegate callBack = mConfirm;
        mConfirm = null;
        mCancel = null;
        UIPanelManager.Instance.CloseUI(UIName);
        if (callBack != null)
        {
            callBack();
        }
    }

    void OnCancel()
    {
        // Same order as OnConfirm; the confirm callback is dropped without running.
        CallBackConfirmDelegate callBack = mCancel;
        mConfirm = null;
        mCancel = null;
        UIPanelManager.Instance.CloseUI(UIName);
        if (callBack != null)
        {
            callBack();
        }
    }
}
