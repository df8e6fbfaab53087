/*
 * One dialog class serves four layouts, picked by ComfirmType, and each layout closes itself
 * through UIPanelManager under its own panel name. Start wires whichever buttons the layout has
 * and sets the description text for the RateUs and GuidePower layouts. Callers pass a one-shot
 * action with SetCallBack before the user presses confirm, and OnConfirm runs that action and then
 * closes the dialog. The static _instance points to the instance that last ran Awake and is
 * cleared in OnDestroy.
 */
using System;
using UnityEngine;

public class UIConfirm : UIDialogBase
{
    /// <summary>
    /// Picks the panel name reported by GetUIName and used by OnClose, and decides which text and
    /// sounds Start, OnEnable and OnClose apply.
    /// </summary>
    public enum COMFIRM_TYPE
    {
        Common,
        Item,
        RateUs,
        GuidePower,
    }

    public const string UIName = "UIConfirm";
    public const string UIItemName = "UIItemConfirm";
    public const string UIRATEUSName = "UIRateus";
    public const string UI_GUIDE_POWER_NAME = "UIGuidePower";

    public UILabel desc;
    public UIButton btnConfirm;
    public GameObject spriteObj;
    public GameObject desObj;
    public UIButton btnOk;
    public UIButton ButtonClose;
    public UISprite SpriteItems;
    public UISprite SpriteCoin;
    public UISprite SpriteItemEffect;
    public GameObject BackMask;
    public UIButton ButtonRateUs;
    public UISprite monsterIcon;

    public COMFIRM_TYPE ComfirmType;
    public GameObject PanelPower;
    private static int Depth = 200;
    /// <summary>
    /// The same type-to-name mapping is repeated in OnClose, so a new enum value needs a case in
    /// both places; an unmatched value gives an empty name.
    /// </summary>
    public override string GetUIName()
    {
        string strName = string.Empty;
        switch (ComfirmType)
        {
            case COMFIRM_TYPE.Item:
                strName = UIItemName;
                break;
            case COMFIRM_TYPE.Common:
                strName = UIName;
                break;
            case COMFIRM_TYPE.RateUs:
                strName = UIRATEUSName;
                break;
            case COMFIRM_TYPE.GuidePower:
                strName = UI_GUIDE_POWER_NAME;
                break;
            default:
                break;
        }
        return strName;
    }

    public System.Action CallBack;

    /// <summary>
    /// If several confirm prefabs are alive at once, GetSingleton returns only the one awakened
    /// last.
    /// </summary>
    private static UIConfirm _instance;
    public static UIConfirm GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    void Awake()
    {
        // base.Awake widens the mask anchors in UIDialogBase before this instance becomes the
        // singleton.
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;

    }
    // Use this for initialization
    void Start()
    {
        // Every button is optional because the four layouts use different prefabs, so each one is
        // null-checked before wiring.
        if (btnConfirm != null)
        {
            EventDelegate.Add(btnConfirm.onClick, OnConfirm);
        }
        if (btnOk != null)
        {
            EventDelegate.Add(btnOk.onClick, OnConfirm);
        }
        if (ButtonClose != null)
        {
            EventDelegate.Add(ButtonClose.onClick, OnClose);
        }
        if (BackMask != null)
        {
            // Assigning onClick replaces any handler already on the mask instead of adding to it.
            UIEventListener.Get(BackMask).onClick = OnBackMask;
        }

        // Only RateUs and GuidePower write desc here, and Start runs once; Common and Item leave
        // the text to callers, for example UpdateItem.
        if (ComfirmType == COMFIRM_TYPE.RateUs)
        {
            desc.text = Utility.GetString(TEXT_DEFINES.ID.describe_09);

            if (ButtonRateUs != null)
            {
                EventDelegate.Add(ButtonRateUs.onClick, OnRateUs);
            }
        }
        else if (ComfirmType == COMFIRM_TYPE.GuidePower)
        {
            desc.text = Utility.GetString(TEXT_DEFINES.ID.describe_11);
        }

    }


    /// <summary>
    /// Replaces any earlier action, so only the most recent caller's action runs on confirm.
    /// </summary>
    public void SetCallBack(System.Action callback)
    {
        CallBack = null;
        CallBack = callback;
    }


    /// <summary>
    /// The callback runs once and is cleared before closing, so a second click does nothing extra.
    /// </summary>
    void OnConfirm()
    {
        if (CallBack != null)
        {
            CallBack();
            CallBack = null;
        }
        // The dialog closes whether or not an action was set.
        UIPanelManager.Instance.CloseUI(GetUIName());
    }


    void OnRateUs()
    {
        Debug.Log("A");
    }

    public void OnEnable()
    {
        // Runs on every show, so the pop sound plays each time a RateUs dialog appears.
        if (ComfirmType == COMFIRM_TYPE.RateUs)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_pop_level");
        }
    }

    public void SetItemIcon(string spriteName)
    {
        SpriteItems.spriteName = spriteName;
    }

    /// <summary>
    /// All three sprites are switched on first and the unused ones switched off after. "COIN" keeps
    /// only SpriteCoin and formats the given text id with count, for example (describe_03, "COIN",
    /// 15000) puts 15000 into that string. Any other sprite name keeps the item sprite and its
    /// effect, formats describe_04 with ItemName, and ignores count.
    /// </summary>
    public void UpdateItem(TEXT_DEFINES.ID index, string spriteName, string ItemName, int count)
    {
        if (SpriteItems == null)
            Debug.LogError("AAA");
        SpriteItems.gameObject.SetActive(true);
        SpriteItemEffect.gameObject.SetActive(true);
        SpriteCoin.gameObject.SetActive(true);
        if (spriteName == "COIN")
        {
            SpriteItems.gameObject.SetActive(false);
            SpriteItemEffect.gameObject.SetActive(false);
            desc.text = string.Format(Utility.GetString(index), count);
        }
        else
        {
            SpriteCoin.gameObject.SetActive(false);
            desc.text = string.Format(Utility.GetString(TEXT_DEFINES.ID.describe_04), ItemName);
            SpriteItems.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Closes under the same name that GetUIName maps. For GuidePower it then calls OnEnter on
    /// UIBattleEnterPop, so that singleton must exist when this dialog is closed.
    /// </summary>
    void OnClose()
    {
        string strName = string.Empty;
        switch (ComfirmType)
        {
            case COMFIRM_TYPE.Item:
                strName = UIItemName;
                break;
            case COMFIRM_TYPE.Common:
                strName = UIName;
                break;
            case COMFIRM_TYPE.RateUs:
                strName = UIRATEUSName;
                break;
            case COMFIRM_TYPE.GuidePower:
                strName = UI_GUIDE_POWER_NAME;
                break;
            default:
                break;
        }
        UIPanelManager.Instance.CloseUI(strName);
        if (ComfirmType == COMFIRM_TYPE.GuidePower)
        {
            UIBattleEnterPop.GetSingleton().OnEnter();
        }
    }

    public void OnBackMask(GameObject obj)
    {
        if (ComfirmType == COMFIRM_TYPE.RateUs)
            return;
    }
}
