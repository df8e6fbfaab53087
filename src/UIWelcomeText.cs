/// <summary>
/// A text alert with an OK button (and a cancel button when asked): the tutorial's welcome text
/// ("UIWelcome_popup") and the plain text alert ("UIText_popup", whose view sets PanelName).
/// </summary>
public class UIWelcomeText : UIDialogBase
{
    public delegate void CallBack();

    public string PanelName = UIUtility.WelcomeAlertName;

    public UILabel content;
    public UIButton btnConfirm;
    public UIButton btnCancel;

    private CallBack mCallBack;

    public override string GetUIName()
    {
        return PanelName;
    }

    void Start()
    {
        EventDelegate.Add(btnConfirm.onClick, OnConfirm);
        EventDelegate.Add(btnCancel.onClick, OnCancel);
    }

    public void Show(string text, CallBack callBack, bool showCancel)
    {
        content.text = text;
        mCallBack = callBack;
        btnCancel.gameObject.SetActive(showCancel);
    }

    /// <summary>
    /// Closes, then runs the callback once.
    /// </summary>
    void OnConfirm()
    {
        CallBack callBack = mCallBack;
        mCallBack = null;
        UIPanelManager.Instance.CloseUI(GetUIName());
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        if (callBack != null)
        {
            callBack();
        }
    }

    void OnCancel()
    {
        mCallBack = null;
        UIPanelManager.Instance.CloseUI(GetUIName());
    }
}
