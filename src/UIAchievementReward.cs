/*
 * Shows one achievement reward and grants it when the claim button is pressed. Each time the panel
 * is enabled, the static RewardData string is parsed into a type, id and count. These fill the
 * single reused GiftItem row as gold, an item or a hero. On click the panel closes, the reward
 * goes through the player or bag proxy by type, UISettlement.counter is reset and
 * OnCloseBtnOnClick runs, so RewardData must be set before the panel is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class UIAchievementReward : UIPanelBase
{
    public const string UIName = "UIAchievementReward";

    public UIButton btn_close;

    public GameObject GiftItem;
    GiftData giftData;

    public GameObject GetGiftBtn;
    UIButton btn_getGift;
    BoxCollider GetGiftBtnCol;
    UISprite sGetGiftBtn;

	public System.Action OnCloseBtnOnClick;

    private static UIAchievementReward _instance;

	/// <summary>
	/// Read on every enable as three comma-separated integers: type, id, count.
	/// </summary>
	public static string RewardData;

    public static UIAchievementReward GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    /// <summary>
    /// Sets the singleton before calling the base Awake; GetGiftBtn must carry a UIButton, or
    /// adding the click listener throws.
    /// </summary>
    void Awake()
    {
        _instance = this;
        base.Awake();
        GetGiftBtnCol = GetGiftBtn.GetComponent<BoxCollider>();
        sGetGiftBtn = GetGiftBtn.GetComponent<UISprite>();
        btn_getGift = GetGiftBtn.GetComponent<UIButton>();

        EventDelegate.Add(btn_getGift.onClick, OnBtnGetGiftClick);
    }
    

    public override string GetUIName()
    {
        return UIName;
    }

    void OnEnable()
    {
        Init();
    }

	/// <summary>
	/// Last parsed reward, kept so that the claim click grants what was shown.
	/// </summary>
	int _type;
	int _id;
	int _count;
	private void Init()
    {
		Debug.Log("RewardData[------------------------]:"+RewardData);
		InsitanceGameobject(RewardData);
    }

    private void OnBtnGetGiftClick()
    {
        // The panel closes before the grant; a type outside 1 to 3 grants nothing but still resets
        // the counter and runs the callback.
        UIPanelManager.Instance.CloseUI(UIName);
		switch (_type)
		{
			case 1:
				ProxyManager.playerDataProxy.AddGoldReard(_count, "event:/SFX/UI/UI_Buy_Item", false);
				break;
			case 2:
				ProxyManager.bagDataProxy.AddItemByReward(_id,_count, "event:/SFX/UI/UI_Buy_Item", false);
				break;
			case 3:
				ProxyManager.bagDataProxy.AddHeroByReward(_id);
				break;
		}

        UISettlement.counter = 0;

        if(OnCloseBtnOnClick != null)
            OnCloseBtnOnClick();
    }

	
	private void InsitanceGameobject(string data)
    {
		// For "2,1005,3" this gives _type 2, _id 1005, _count 3; fewer than three fields or a
		// non-integer field makes parsing throw.
		var fields = data.Split(',');
		_type = int.Parse (fields [0]);
		_id = int.Parse (fields [1]);
		_count = int.Parse (fields [2]);

		if (_type == 0 && _count == 0)   //reset data detect
            return;

        GameObject go = GiftItem;
        go.SetActive(true);
        go.transform.localScale = Vector3.one;
        UISprite icon = go.transform.Find("icon").GetComponent<UISprite>();
        UISprite heroIcon = go.transform.Find("icon_hero").GetComponent<UISprite>();
        UISprite bg = go.GetComponent<UISprite>();
        UILabel count = go.GetComponentInChildren<UILabel>();
        UILabel desc = go.transform.Find("desc").GetComponent<UILabel>();

        if (_type == 1)
        {
            heroIcon.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            icon.spriteName = "gold_level_1";
            bg.spriteName = "frame_treasure_trove01";
            count.text = string.Format("X{0}",_count.ToString());
			desc.text = string.Format(Utility.GetString(TEXT_DEFINES.ID.GUI_text_327),(_count));
        }
		else if (_type == 2)
        {
            heroIcon.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
			// With no template, the icon and description keep whatever an earlier reward set.
			UNetPkg.ItemTemplate template = ProxyManager.itemProxy.GetTemplateById(_id);
            if (template != null)
            {
                icon.spriteName = template.Icon;
                desc.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Name));
            }
            bg.spriteName = "frame_treasure_trove01";
            count.text = string.Format("X{0}",_count.ToString());
        }
        else
        {
			// Every type other than 1 and 2 is drawn as a hero.
			UNetPkg.HeroTemplate template = ProxyManager.heroDataProxy.GetTemplateById(_id);

            heroIcon.gameObject.SetActive(true);
            icon.gameObject.SetActive(false);
            heroIcon.spriteName = template.NameIcon;
			bg.spriteName = UIUtility.GetBackBoardByQuality(ParentType.POP_REWARD, (Quality)template.Star);
            // The count label is cleared for a hero; the grant for type 3 uses only the id.
            _count = 1;
            count.text = string.Empty;
			desc.text = string.Format(Utility.GetString(TEXT_DEFINES.ID.GUI_text_332),Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Name)));
		}
    }
}
