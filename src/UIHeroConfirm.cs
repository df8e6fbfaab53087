/*
 * Hero confirmation dialog. SetHeroData stores a hero id, whether that hero is already in the bag
 * and a callback, plays a click sound, and fills the icon and quality frame from the hero
 * template. Confirming closes the dialog, then either offers to set up the new hero through a text
 * alert bound to the shop proxy or shows the hero-exists tip.
 */
using UnityEngine;

public class UIHeroConfirm : UIDialogBase
{
    public const string UIName = "UIHeroConfirm";

    public UISprite SpriteIcon;
    public UISprite SpriteQuality;
    public UILabel LabelText;
    public UIButton ButtonComfirm;

    //CAllBack
    public CallBack CallBack;
    //HeroId
    public int HeroId;
    //ExistInBag
    public bool ExistInBag = false;

    private static UIHeroConfirm _instance;

    public override string GetUIName()
    {
        return UIName;
    }
    public static UIHeroConfirm GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    public void SetHeroData(int heroid, bool existInBag, CallBack callBack)
    {
        if (CallBack != null)
        {
            CallBack = null;
        }
        CallBack = callBack;
        HeroId = heroid;
        ExistInBag = existInBag;

        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");

        // Expects a template to exist for heroid; its Star value picks the frame.
        UNetPkg.HeroTemplate template = ProxyManager.heroDataProxy.GetTemplateById(heroid);
        SpriteIcon.spriteName = template.NameIcon;
        SpriteQuality.spriteName = GetSpriteNameByQuality(template.Star);
    }

    /// <summary>
    /// Star 4 maps to frame_avatar_01, 3 to frame_avatar_02 and 2 to frame_avatar_03; any other
    /// value, such as 1 or 5, gives an empty sprite name.
    /// </summary>
    public string GetSpriteNameByQuality(int star)
    {
        switch (star)
        {
            case 4:
                return "frame_avatar_01";
            case 3:
                return "frame_avatar_02";
            case 2:
                return "frame_avatar_03";
            default:
                return string.Empty;
        }
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        EventDelegate.Add(ButtonComfirm.onClick, OnConfirm);
    }

    void OnDestroy()
    {
        _instance = null;

    }
    // Use this for initialization
    void Start()
    {
       
    }


    void OnConfirm()
    {
        UIPanelManager.Instance.CloseUI(UIName);
        // The dialog is already closed at this point. A new hero gets an alert that passes HeroId
        // to SetUpNewHeroDirectly, plus the buy sound.
        if (!ExistInBag)
        {
            UIUtility.ShowTextAlert(TEXT_DEFINES.ID.IDC_setup_new_hero, ProxyManager.shopGameDataProxy.SetUpNewHeroDirectly,
               HeroId,true);
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Buy_Hero");
        }
        else
        {
           ProxyManager.heroGameDataProxy.ShowHeroExistTip();
        }
        

    }
}
