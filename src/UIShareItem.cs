/*
 * FriendItemData carries one friend's fields, and FriendItem shows them as a row. SetData copies
 * the two statuses into properties that tint the request and help buttons, then writes the name.
 */
using UnityEngine;


public class FriendItemData 
{
    public string Id;
    public string Name;
    public int ResStatus;
    public int HelpStatus;
    public int AccountType;
    
}

public class FriendItem : MonoBehaviour
{
    public UILabel name;

    public UIButton btn_request;

    public UISprite spr_btnRequest;

    public UIButton btn_help;

    public UISprite spr_btnHelp;

    public FriendItemData friendItemData;

    private int resStatus;
    private int helpStatus;

    /// <summary>
    /// The tint changes only when the value changes: 0 gives white, anything else black. Since the
    /// field starts at 0, a first status of 0 leaves the prefab's color.
    /// </summary>
    public int ResStatus
    {
        get { return resStatus; }
        set
        {
            if(resStatus != value)
            {
                resStatus = value;
                spr_btnRequest.color = resStatus == 0 ? Color.white :Color.black;
            }
        }
    }

    /// <summary>
    /// Same rule as ResStatus, applied to the help button.
    /// </summary>
    public int HelpStatus
    {
        get { return helpStatus; }
        set
        {
            if(helpStatus != value)
            {
                helpStatus = value;
                spr_btnHelp.color = helpStatus == 0 ? Color.white : Color.black;
            }
        }
    }

    void Awake()
    {
        EventDelegate.Add(btn_request.onClick,OnBtnRequestClick );
        EventDelegate.Add(btn_help.onClick,OnBtnHelpClick);
    }

    /// <summary>
    /// Statuses are set through the properties so that their tint updates.
    /// </summary>
    public void SetData(FriendItemData _friendItemData)
    {
        friendItemData = _friendItemData;
        ResStatus = friendItemData.ResStatus;
        HelpStatus = friendItemData.HelpStatus;
        InitFriendItemUI();
    }

    private void InitFriendItemUI()
    {
        name.text = friendItemData.Name;
        
    }

    private void OnBtnRequestClick()
    {
    }

    private void OnBtnHelpClick()
    {
    }
}
