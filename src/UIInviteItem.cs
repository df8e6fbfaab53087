/*
 * Invite row: it uses the facebook_002 description and, after refreshing the button, shows the
 * invite gift bag for its task.
 */
using UnityEngine;


public class UIInviteItem : UIFacebookItemBase
{
    public override void OnGetAward()
    {
        base.OnGetAward();
        SingletonMonoBehaviour<GiftBagManager>.Instance.ShowFacebookInviteGiftBag(taskData);
    }

    public override TEXT_DEFINES.ID DescriptionId{
        get{
            return TEXT_DEFINES.ID.facebook_002;
        }
    }
}
