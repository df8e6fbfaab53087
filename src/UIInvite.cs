using System.Collections.Generic;
using UnityEngine;

using UNetPkg;

/// <summary>
/// Invite panel; the row prefab and grid parent are looked up in Start, so they are null before
/// Start runs.
/// </summary>
public class UIInvite : MonoBehaviour
{
    private Object UIInviteItemObj;
    private Transform ItemParent;

    public UIButton btn_invite;
    public UIButton btn_activityContent;

    private List<UIFacebookItemBase> Items = new List<UIFacebookItemBase>();

    void Awake()
    {
        // Registered in Awake so an invite count message that arrives before Start still reaches
        // RefreshUI.
        MessageDispatcher.AddObserver(RefreshUI, RSMessageType.GotInviteCount);
    }

    void Start()
    {
        UIInviteItemObj = Resources.Load("UI/popup_facebook_invite_item");
        ItemParent = transform.Find("scrollView/Grid");
        EventDelegate.Add(btn_invite.onClick,OnbtnInviteClick);
        EventDelegate.Add(btn_activityContent.onClick,OnbtnActivityContentClick);

        Init();
    }

    private void Init()
    {
    }

    private void OnbtnInviteClick()
    {
    }

    private void OnbtnActivityContentClick()
    {

        string msg = Utility.GetString(TEXT_DEFINES.ID.GUI_text_239);


        // Shows the activity text in a confirm popup with no callback.
        UIUtility.PopupConfirm(msg, null, false, 1.5f);
    }
    public void RefreshUI()
    {
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(RefreshUI, RSMessageType.GotInviteCount);
    }
}
