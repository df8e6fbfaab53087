/*
 * Shows one mail's title from its type and, when confirmed, hands its attached items to the
 * player. Awake registers the panel as the singleton and wires both buttons. `mailData` must be
 * assigned before `InitMialContent` or a confirm click, because neither method checks it.
 */
using UnityEngine;
using PBMessage;

public class MailContentPanel : UIPanelBase {
    public const string UIName = "UIMailContentPanel";

    private static MailContentPanel _instance;

    public UIButton btn_close;
    public UIButton btn_confirm;
    public UILabel lbl_title, lbl_content;


    public Mail mailData;

    public static MailContentPanel GetSingleton ()
    {
        return _instance;
    }

    public static bool IsInitialized ()
    {
        return _instance != null;
    }

    public override string GetUIName ()
    {
        return UIName;
    }

    void Awake ()
    {
        base.Awake ();

        _instance = this;

        EventDelegate.Add(btn_close.onClick, Close);
        EventDelegate.Add(btn_confirm.onClick, OnBtnConfirmClick);
    }

    public void InitMialContent()
    {
        // Type 0 picks `describe_08` and any other type picks `describe_09`; `lbl_content` is not
        // set here.
        lbl_title.text = Utility.GetString(mailData.type == 0 ? TEXT_DEFINES.ID.describe_08 : TEXT_DEFINES.ID.describe_09);
    }

    void OnBtnConfirmClick()
    {
        // A mail whose item list is null or empty is neither credited to the bag nor passed to
        // `ReceiveMail`, so confirming it does nothing.
        if (mailData.item!=null && mailData.item.Count>0)
        {
            for (int i = 0;i< mailData.item.Count;i++)
            {
                ProxyManager.bagDataProxy.AddItem(mailData.item[i].id, mailData.item[i].count); 
            }
            SingletonMonoBehaviour<MailManager>.Instance.ReceiveMail(mailData);
        }
    }
}
