/*
 * Mail list row holding a button, a tip object and a mail; Awake routes button clicks to
 * `OnBtnMailClick`.
 */
using UnityEngine;
using PBMessage;

public class MailItem : MonoBehaviour {

    public UIButton btn_mail;
    public GameObject tip;

    private Mail mailData;

    void Awake ()
    {
        EventDelegate.Add(btn_mail.onClick, OnBtnMailClick);
    }

    void InitMailItem()
    {
    }

    void OnBtnMailClick()
    {
    }
}
