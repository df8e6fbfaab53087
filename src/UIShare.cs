/*
 * Facebook share tab. The copy button puts the store download link for the current platform on the
 * clipboard, and the share button calls FaceBookManager. The reward button opens the share gift
 * bag for the share mission, which is read once in Awake. The reward button is tinted on enable
 * and on each FBShareLink message.
 */
using UnityEngine;

using UNetPkg;


public class UIShare : MonoBehaviour
{
    public UIButton btn_CopyLink;
    public UIButton btn_fbShare;
    public UIButton btn_GetReward;

    private BoxCollider col_GetRewardBtn;
    private UISprite spr_GetRewardBtn;
    private TaskTemplate shareTaskData;

    void Awake()
    {
        shareTaskData = ProxyManager.taskGameDataProxy.FacebookShareMission;
        col_GetRewardBtn = btn_GetReward.GetComponent<BoxCollider>();
        spr_GetRewardBtn = btn_GetReward.GetComponent<UISprite>();
        EventDelegate.Add(btn_CopyLink.onClick,OnCopyLink);
        EventDelegate.Add(btn_fbShare.onClick,OnfbShare);
        EventDelegate.Add(btn_GetReward.onClick,OnGetReward);
        MessageDispatcher.AddObserver(UpdateSprite, RSMessageType.FBShareLink);
    }

    void OnEnable()
    {
        UpdateSprite();
    }

    private void OnCopyLink()
    {
        // iPhone players get the App Store link; every other platform gets the Google Play link.
        GUIUtility.systemCopyBuffer = Application.platform == RuntimePlatform.IPhonePlayer ? GameDefine.APP_STORE_DOWNLOAD_URL : GameDefine.GOOGLE_PLAY_DOWNLOAD_URL;
    }
    private void OnfbShare()
    {
        FaceBookManager.Instance.Share();
    }

    void OnGetReward()
    {
        SingletonMonoBehaviour<GiftBagManager>.Instance.ShowShareGiftBag(shareTaskData);
    }

    private void UpdateSprite()
    {
        // White only after sharing and before the reward is claimed; only the color changes, so
        // clicks still reach OnGetReward.
        if( ProxyManager.playerDataProxy.IsFacebookShare() &&
            !ProxyManager.playerDataProxy.IsGotFacebookShareReward() )
        {
            spr_GetRewardBtn.color = Color.white;
        }
        else
        {
            spr_GetRewardBtn.color = Color.gray;
        }
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(UpdateSprite, RSMessageType.FBShareLink);
    }

}
