/*
 * Base for mail list rows. Awake hooks the button to the subclass click handler. `SetData` stores
 * the mail before calling the subclass `InitMailItem`, so `mailData` is always set when that runs.
 */
using UnityEngine;
using PBMessage;

public abstract class MailItemBase : MonoBehaviour
{

    public UIButton btn_mail;
    public Mail mailData;


    protected virtual void Awake()
    {

        EventDelegate.Add(btn_mail.onClick, OnBtnMailClick);
    }

    public virtual void SetData(Mail _mail)
    {
        Debug.LogError("DBG::Mail____" + _mail.fromName + "__" + _mail.fromAccount + "_____" + _mail.mailId);
        mailData = _mail;
        InitMailItem();
    }

    protected abstract void InitMailItem();

    protected abstract void OnBtnMailClick();
}
