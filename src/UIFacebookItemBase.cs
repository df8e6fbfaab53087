/*
 * Base row for a Facebook social task. SetData stores the task and writes its description,
 * formatting the subclass's DescriptionId text with the task target value, then sets the claim
 * button. The button state is recomputed on enable, on each click and whenever a GotFBGiftBag
 * message arrives; the observer added in Awake is removed in OnDestroy.
 */
using UnityEngine;


public class UIFacebookItemBase : MonoBehaviour
{
    public UILabel lbl_description;
    public UIButton btn_GetReward;

    private UISprite spr_GetReward;
    public UILabel lbl_GetReward;

    private BoxCollider bc_GetReward;

    protected TaskData taskData;

    /// <summary>
    /// Subclasses override this to pick the description text; its format receives the task target
    /// value.
    /// </summary>
    public virtual TEXT_DEFINES.ID DescriptionId { get; set; }

    void Awake()
    {
        spr_GetReward = btn_GetReward.GetComponent<UISprite>();
        bc_GetReward = btn_GetReward.GetComponent<BoxCollider>();
        EventDelegate.Add(btn_GetReward.onClick, OnGetAward);
        MessageDispatcher.AddObserver(UpdateBtnState, RSMessageType.GotFBGiftBag);
    }

    /// <summary>
    /// Before SetData there is no task, so the refresh is skipped.
    /// </summary>
    void OnEnable()
    {
        if(taskData != null)
            UpdateBtnState();
    }

    public void SetData(TaskData td)
    {
        taskData = td;
        Init();
    }

    private void Init()
    {
        lbl_description.text = string.Format(Utility.GetString(DescriptionId),taskData.taskTargetVal);
        UpdateBtnState();
    }

    /// <summary>
    /// The base only refreshes the button; subclasses call it and then open their gift bag.
    /// </summary>
    public virtual void OnGetAward()
    {
        UpdateBtnState();
    }

    private void UpdateBtnState()
    {
        bool isgot = ProxyManager.playerDataProxy.IsFacebookGiftBagGot(taskData.taskId);
        // The button is dimmed and its collider off while the task is unfinished and after the gift
        // bag is claimed.
        bool claimable = !isgot && taskData.IsFinished();
        spr_GetReward.color = claimable ? Color.white : Color.black;
        bc_GetReward.enabled = claimable;

        // A claimed bag takes precedence over a finished task in the label.
        if(isgot)
            lbl_GetReward.text = Utility.GetString(TEXT_DEFINES.ID.UI_text_2);
        else if(taskData.IsFinished())
            lbl_GetReward.text = Utility.GetString(TEXT_DEFINES.ID.UI_text_206);
        else
            lbl_GetReward.text = Utility.GetString(TEXT_DEFINES.ID.UI_text_206);
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(UpdateBtnState, RSMessageType.GotFBGiftBag);
    }
}
