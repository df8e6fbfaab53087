/*
 * Facebook invite tab. Start loads the row prefab, creates one row per invite task and fills them.
 * RefreshUI refills the rows whenever a GotInviteCount message arrives. The invite button asks
 * FaceBookManager to invite, and the other button pops up the activity text.
 */
using System.Collections.Generic;
using UnityEngine;

using UNetPkg;

public class UIInvite : MonoBehaviour
{
    private Object UIInviteItemObj;
    private Transform ItemParent;

    public UIButton btn_invite;
    public UIButton btn_activityContent;

    private List<UIFacebookItemBase> Items = new List<UIFacebookItemBase>();

    void Awake()
    {
        // Registered in Awake, before Start builds the rows; a message that comes first refreshes
        // an empty list and does nothing.
        MessageDispatcher.AddObserver(RefreshUI, RSMessageType.GotInviteCount);
    }

    void Start()
    {
        // The prefab is loaded from Resources, and the grid is found by path under this object.
        UIInviteItemObj = Resources.Load("UI/popup_facebook_invite_item");
        ItemParent = transform.Find("scrollView/Grid");
        EventDelegate.Add(btn_invite.onClick,OnbtnInviteClick);
        EventDelegate.Add(btn_activityContent.onClick,OnbtnActivityContentClick);

        Init();
    }

    /// <summary>
    /// One row per invite task under the grid.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < ProxyManager.taskProxy.GetInviteTaskCount(); i++)
        {
            GameObject item = (GameObject)Instantiate(UIInviteItemObj, ItemParent);
            Items.Add(item.GetComponent<UIFacebookItemBase>());
        }
        RefreshUI();
    }

    private void OnbtnInviteClick()
    {
        FaceBookManager.Instance.Invite();
    }

    private void OnbtnActivityContentClick()
    {

        string msg = Utility.GetString(TEXT_DEFINES.ID.GUI_text_239);


        UIUtility.PopupConfirm(msg, null, false, 1.5f);
    }
    /// <summary>
    /// The rows show the invite tasks counted to the friends invited so far.
    /// </summary>
    public void RefreshUI()
    {
        // Tasks are matched to rows by index, so the list must hold at least as many tasks as
        // there are rows.
        List<TaskData> tasks = ProxyManager.taskGameDataProxy.GetSocialTasks(200000, ProxyManager.taskGameDataProxy.InviteCount);
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].SetData(tasks[i]);
        }
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(RefreshUI, RSMessageType.GotInviteCount);
    }
}
