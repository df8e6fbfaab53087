/*
 * Friend panel. Awake wires the close button and subscribes InitFriend to the InitFriendItems
 * message; OnDestroy removes that subscription. Closing goes through UIPanelManager by UIName.
 */
using UnityEngine;

public class UIFriend : UIPanelBase
{
    private static UIFriend _instance;
    public const string UIName = "UIFriend";

    public GameObject friendItemPrefab;
    public GameObject UIGrid;
    public UIButton btn_close;

    public static UIFriend GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    public override string GetUIName()
    {
        return UIName;
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        EventDelegate.Add(btn_close.onClick, OnBtnCloseClick);
        // Paired with the RemoveObserver in OnDestroy, which uses the same delegate and message
        // type.
        MessageDispatcher.AddObserver(InitFriend, RSMessageType.InitFriendItems);
    }

    void OnDestroy()
    {
        base.Destroy();
        MessageDispatcher.RemoveObserver(InitFriend, RSMessageType.InitFriendItems);
    }

    void OnEnable()
    {
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }

    void InitFriend()
    {
    }

    void OnBtnCloseClick()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }
}
