using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shortcuts for the common dialogs: the map, the confirm popups (UIConfirm under its names), the
/// text alerts (UIWelcomeText) and small view helpers.
/// </summary>
public static class UIUtility
{
    public const string TextAlertName = "UIText_popup";
    public const string WelcomeAlertName = "UIWelcome_popup";

    public static void OpenUIMap()
    {
        if (UIPanelManager.Instance.OpenUI(UIMap.UIName))
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_MAP);
        }
    }

    /// <summary>
    /// Shows a message with an OK button; callBack runs on OK. With showIcon the monster icon
    /// iconName is shown beside it; a duration above 0 closes the popup by itself after that many
    /// seconds.
    /// </summary>
    public static void PopupConfirm(string desc, Action callBack, bool showIcon = false, float duration = 0, string iconName = null)
    {
        UIConfirm confirm = OpenPanel(UIConfirm.UIName) as UIConfirm;
        if (confirm == null)
        {
            return;
        }
        confirm.desc.text = desc;
        confirm.SetCallBack(callBack);
        if (confirm.monsterIcon != null)
        {
            confirm.monsterIcon.gameObject.SetActive(showIcon);
            if (showIcon)
            {
                confirm.monsterIcon.spriteName = iconName;
            }
        }
        if (duration > 0)
        {
            // Runs on the popup, so it ends when the popup is closed before.
            confirm.StartCoroutine(CloseLater(UIConfirm.UIName, duration));
        }
    }

    public static void PopupConfirmWithIcon(string desc, string iconName)
    {
        PopupConfirm(desc, null, true, 0, iconName);
    }

    /// <summary>
    /// Shows what was received: "COIN" with the amount in the text index, or an item icon.
    /// </summary>
    public static void ShowItemConfirm(TEXT_DEFINES.ID index, string spriteName, int count, string itemName = "")
    {
        UIConfirm confirm = OpenPanel(UIConfirm.UIItemName) as UIConfirm;
        if (confirm == null)
        {
            return;
        }
        confirm.UpdateItem(index, spriteName, itemName, count);
    }

    /// <summary>
    /// Shows a text alert; confirming closes it and hands data to callBack. showCancel adds a button
    /// that only closes.
    /// </summary>
    public static void ShowTextAlert(TEXT_DEFINES.ID index, Action<object> callBack, object data = null, bool showCancel = false)
    {
        UIWelcomeText alert = OpenPanel(TextAlertName) as UIWelcomeText;
        if (alert == null)
        {
            return;
        }
        alert.Show(Utility.GetString(index), delegate
        {
            if (callBack != null)
            {
                callBack(data);
            }
        }, showCancel);
    }

    /// <summary>
    /// The welcome text of the tutorial; callBack runs when it is confirmed.
    /// </summary>
    public static void ShowWelcomeAlert(TEXT_DEFINES.ID index, UIWelcomeText.CallBack callBack)
    {
        UIWelcomeText alert = OpenPanel(WelcomeAlertName) as UIWelcomeText;
        if (alert == null)
        {
            return;
        }
        alert.Show(Utility.GetString(index), callBack, false);
    }

    /// <summary>
    /// Sets obj active or not after the given number of frames, on host's coroutines.
    /// </summary>
    public static void DelayFrameActive(int frames, GameObject obj, bool active, MonoBehaviour host)
    {
        host.StartCoroutine(DelayActive(frames, obj, active));
    }

    /// <summary>
    /// The frame sprite of a quality: "frame_treasure_trove" + two digits (01 for the plain one).
    /// </summary>
    public static string GetBackBoardByQuality(ParentType parent, Quality quality)
    {
        int level = Mathf.Max(1, (int)quality);
        switch (parent)
        {
            case ParentType.POP_REWARD:
            default:
                return string.Format("frame_treasure_trove{0:00}", level);
        }
    }

    /// <summary>
    /// The panel of that name, opened when it is not open yet (an open one gets the new content).
    /// </summary>
    private static UIPanelBase OpenPanel(string name)
    {
        if (!UIPanelManager.Instance.IsUIOpened(name))
        {
            UIPanelManager.Instance.OpenUI(name);
        }
        return UIPanelManager.Instance.GetUI(name);
    }

    private static IEnumerator CloseLater(string name, float duration)
    {
        yield return new WaitForSeconds(duration);
        UIPanelManager.Instance.CloseUI(name);
    }

    private static IEnumerator DelayActive(int frames, GameObject obj, bool active)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }
}
