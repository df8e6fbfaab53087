/*
 * List row for a friend mail. Its button label and sprite depend on whether `bType` equals
 * `POWER_SEND`. A click removes the row and asks `MailManager` to reposition the list.
 */
using UnityEngine;
using UNetPkg;

public class MailFriendItem : MailItemBase {

    public UISprite spr_btn;
    public UILabel lbl_btnMail, lbl_name;

    protected override void InitMailItem()
    {
        Debug.LogError("DBG:: ____FromName___" + mailData.fromName + "____BType___" + mailData.bType);
        lbl_name.text = mailData.fromName;
        lbl_btnMail.text = Utility.GetString(mailData.bType == (int)MailType.POWER_SEND ? TEXT_DEFINES.ID.describe_07 : TEXT_DEFINES.ID.describe_06);
        Debug.LogError("DBG:: ___lbl_btnMail.text___" + lbl_btnMail.text);
        spr_btn.spriteName = mailData.bType == (int)MailType.POWER_SEND ? "btn_pop_s_green" : "btn_options_pop";
    }

    protected override void OnBtnMailClick()
    {
        if (mailData.bType == (int)MailType.POWER_SEND)
        {
            Debug.LogError("DBG:: _____MailFriend_____SendPower!!!");
        }
        if (mailData.bType == (int)MailType.POWER_Accept)
        {
            Debug.LogError("DBG:: _____MailFriend_____GetPower!!!");
        }
        // Unity defers `Destroy` to the end of the frame, so this row still exists while
        // `Reposition` runs.
        Destroy(gameObject);
        MailManager.Instance.Reposition();
    }
}
