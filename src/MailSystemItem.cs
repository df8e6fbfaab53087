/*
 * System-mail list row that shows the sender name; its click only writes a log line.
 */
using UnityEngine;

public class MailSystemItem : MailItemBase {

    public UILabel lbl_name;
    public GameObject tip;

    protected override void InitMailItem()
    {
        lbl_name.text = mailData.fromName;
    }

    protected override void OnBtnMailClick()
    {
        Debug.Log("mail");
    }
}
