/*
 * Mail panel. Enabling it, or switching to a tab, asks MailManager to load mail from the server.
 * InitMail fills UIGrid using the friend or system item prefab that matches mailType.
 */
using UnityEngine;

public class UIMail : UIPanelBase
{
    private static UIMail _instance;
    public const string UIName = "UIMail";

    public GameObject mailSystemItemPrefab;
    public GameObject mailFriendItemPrefab;
    public GameObject UIGrid;
    public UIButton btn_close;

    public MailType mailType = MailType.Friend;

    public static UIMail GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    public override string GetUIName()
    {
        return UIName;
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        EventDelegate.Add(btn_close.onClick, OnBtnCloseClick);
    }

    void OnEnable()
    {
        SingletonMonoBehaviour<MailManager>.Instance.LoadMailDataFromServer();
    }

    public void InitMail()
    {
        Debug.LogError("XYZ::UIMail.InitMail_____" + mailType);
        // Friend uses the friend prefab; any other type, System included, uses the system prefab.
        if (mailType == MailType.Friend)
        {
            SingletonMonoBehaviour<MailManager>.Instance.InitMail(UIGrid, mailFriendItemPrefab, mailType);
        }
        else
        {
            SingletonMonoBehaviour<MailManager>.Instance.InitMail(UIGrid, mailSystemItemPrefab, mailType);
        }
    }

    void OnBtnCloseClick()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    public void MailFriendToggle()
    {
        // Acts only when the toggle that fired is now on, so the handler for the toggle being
        // switched off does nothing.
        if (UIToggle.current.value)
        {
            // mailType is set before the load request, so any later InitMail call uses the new
            // tab's prefab.
            mailType = MailType.Friend;
            Debug.LogError(mailType);
            SingletonMonoBehaviour<MailManager>.Instance.LoadMailDataFromServer();
        }
    }

    public void MailSystemToggle()
    {
        if (UIToggle.current.value)
        {
            mailType = MailType.System;
            Debug.LogError(mailType);
            SingletonMonoBehaviour<MailManager>.Instance.LoadMailDataFromServer();
        }
    }
}
