/*
 * Facebook like tab. Start loads the row prefab, creates one row per like task and fills them.
 * RefreshUI shows the like count and refills the rows, and runs again whenever a GotLikeCount
 * message arrives. The like button opens the Facebook page and asks FaceBookManager to read the
 * like count.
 */
using System.Collections.Generic;
using UnityEngine;

using UNetPkg;

public class UILike : MonoBehaviour
{
    private Object UILikeItemObj;
    private Transform ItemParent;

    public UIButton btn_like;
    public UIButton btn_activityContent;

    List<UIFacebookItemBase> Items = new List<UIFacebookItemBase>();

    public UILabel lab_likeCount;
    void Awake()
    {
        // Added in Awake and removed in OnDestroy, so refreshes stop once the tab is destroyed.
        MessageDispatcher.AddObserver(RefreshUI, RSMessageType.GotLikeCount);
    }

    void Start()
    {
        UILikeItemObj = Resources.Load("UI/popup_facebook_like_item");
        ItemParent = transform.Find("scrollView/Grid");
        EventDelegate.Add(btn_like.onClick,OnbtnLikeClick);
        EventDelegate.Add(btn_activityContent.onClick,OnbtnActivityContentClick);
        Init();
    }

    /// <summary>
    /// One row per like task under the grid.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < ProxyManager.taskProxy.GetLikeTaskCount(); i++)
        {
            GameObject item = (GameObject)Instantiate(UILikeItemObj, ItemParent);
            Items.Add(item.GetComponent<UIFacebookItemBase>());
        }
        RefreshUI();
    }

    private void OnbtnLikeClick()
    {
        // The page is opened before the count is read; the label changes only when RefreshUI runs.
        Application.OpenURL(GameDefine.FACEBOOK_URL);
        FaceBookManager.Instance.ReadLikeCount();
    }
    private void OnbtnActivityContentClick()
    {
        string msg = Utility.GetString(TEXT_DEFINES.ID.GUI_text_238);

        UIUtility.PopupConfirm(msg, null, false, 1.5f);
    }

    /// <summary>
    /// The like count and the rows of the like tasks counted to it.
    /// </summary>
    public void RefreshUI()
    {
        int count = ProxyManager.taskGameDataProxy.LikeCount;
        lab_likeCount.text = count.ToString();
        // The same like count drives both the label and the task list; rows take tasks by index,
        // so there must be at least one task per row.
        List<TaskData> tasks = ProxyManager.taskGameDataProxy.GetSocialTasks(300000, count);
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].SetData(tasks[i]);
        }
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(RefreshUI, RSMessageType.GotLikeCount);
    }
}
