/*
 * Like row: it uses the facebook_001 description and, after refreshing the button, shows the like
 * gift bag for its task.
 */
using UnityEngine;


public class UILikeItem : UIFacebookItemBase
{
    public override void OnGetAward()
    {
        base.OnGetAward();
        SingletonMonoBehaviour<GiftBagManager>.Instance.ShowFacebookLikeGiftBag(taskData);
    }

    public override TEXT_DEFINES.ID DescriptionId{
        get{
            return TEXT_DEFINES.ID.facebook_001;
        }
    }
}
