/*
 * Free-coin roulette popup with eight reward slots. Slot contents are drawn from the lottery
 * proxy's data by reward level and saved as comma-separated ids under the rouletteData PlayerPrefs
 * key, so Refresh can restore the same wheel on the next enable. Play picks a slot by the slots'
 * probabilities and spins the panel with iTween to an angle inside that slot. When the spin
 * completes it grants the slot's reward and fades the wheel out. A PlayerPrefs counter allows two
 * spins, after which a countdown starts and the countdown panel replaces the wheel; after the
 * first spin the wheel is refilled and faded back in instead. RouletteRuning stays true from Play
 * until the play button has faded back in or the countdown starts.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class UIFreeCoin : UIPanelBase
{
    public const string UIName = "UIPopup_advertisement";
    /// <summary>
    /// Wheel layout is 8 fans of 45 degrees each. ROTATION_SPEED is seconds per 45 degrees of spin,
    /// and BUTTON_DURATION and ROULETTE_DURATION are fade times in seconds.
    /// </summary>
    private const float DEFAULT_ROTATION_CYCLES = 5f;
    private const float FAN_ANGLE = 45f;
    private const float ROTATION_SPEED = 0.15f;
    private const float FAN_COUNT = 8f;
    private const float BUTTON_DURATION = 0.2f;
    private const float ROULETTE_DURATION = 0.8f;
    public UIButton ButtonClose;

    public GameObject ObjBack;
    public UILabel LabelCountDown;

    public UISprite SpriteRouleteePanel;
    public UISprite SpriteRouleteeCountDownPanel;

    public UIButton ButtonPlay;
    public UISprite SpritePlay;

    public UILabel LabelTip1;
    public UILabel LabelTip2;
    public UILabel LabelTimeCountdown;

    private int vv;
    /// <summary>
    /// Z angle at which the last spin tick sounded. While the wheel is idle it follows the wheel,
    /// so the first tick of a spin is measured from the starting angle.
    /// </summary>
    private float angle;
    private int tickCount;
    private float TargetAngle;
    /// <summary>
    /// Winning slot as a 1-based number from 1 to 8, chosen by Play and read back by RotateComplete
    /// as RouletteLists[randomIndex - 1].
    /// </summary>
    private int randomIndex;
    /// <summary>
    /// While this is true, Play, OnClose and CheckAdAvaliable return without doing anything.
    /// </summary>
    public bool RouletteRuning;

    public List<RouletteItem> RouletteLists = new List<RouletteItem>();

    private float PanelAlpha = 1f;

    StringBuilder TimeBuilder = new StringBuilder();
    private static UIFreeCoin _instance;

    public static UIFreeCoin GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public override string GetUIName()
    {
        return UIFreeCoin.UIName;
    }

    float timeDelta = 0f;
    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(UpdateAdDailyReward, RSMessageType.UpdateAdDailyReward);
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        EventDelegate.Add(ButtonClose.onClick, OnClose);

        UIEventListener.Get(ObjBack).onClick += onBack;

        EventDelegate.Add(ButtonPlay.onClick, OnClickPlay);

        MessageDispatcher.AddObserver(UpdateAdDailyReward, RSMessageType.UpdateAdDailyReward);

        LabelTip1.text = string.Format(Utility.GetString(TEXT_DEFINES.ID.describe_42), 5);
        UpdateTip2Text();
        CheckAdAvaliable();
    }

    public void UpdateTip2Text ()
    {
        if (!DriverManager.GetSingleton().CountDown.StopUpdate)
        {
            LabelTip2.text = Utility.GetString(TEXT_DEFINES.ID.describe_43);
        }
        else
        {
            if (ProxyManager.playerDataProxy.IsActivateVIP())
            {
                LabelTip2.text = Utility.GetString(TEXT_DEFINES.ID.describe_45);
            }
            else
            {
                LabelTip2.text = Utility.GetString(TEXT_DEFINES.ID.describe_44);
            }
        }
    }

    void Update()
    {
        // Uses RealTime.deltaTime, so the half-second ad poll does not depend on timeScale.
        timeDelta += RealTime.deltaTime;
        if(timeDelta > 0.5f)
        {
            timeDelta = 0;
            CheckAdAvaliable();
        }

        float eulerZ = SpriteRouleteePanel.transform.localEulerAngles.z;

        if (!RouletteRuning)
        {
            angle = eulerZ;
            return;
        }
        // Plays a spin tick each time the wheel's z angle has moved 67.5 degrees or more since the
        // last tick, for example from 337.5 to 270.
        if (Mathf.Abs(Mathf.Abs(eulerZ) - Mathf.Abs(angle)) >= 67.5f)
        {
            tickCount++;
            angle = eulerZ;

            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/Spin", false, false, false, 120f);
        }
    }

    public void RandomRoulette()
    {
        for (int i = 0; i < RouletteLists.Count; i++)
        {
            RouletteLists[i].Clear();
        }

        // Each levelNEnd is one past the last index that has that RewardLevel. With mData sorted
        // by level, level 1 occupies [0, level1End), level 2 occupies [level1End, level2End) and
        // level 3 occupies [level2End, level3End). For example, levels 1,1,2,2,2,3 give 2, 5 and
        // 6.
        int level1End = 0;
        int level2End = 0;
        int level3End = 0;

        int lotterCount = ProxyManager.lotteryProxy.mData.Count;

        for(int i = 0; i < lotterCount; i ++)
        {
            UNetPkg.LotteryTemplate lotter = ProxyManager.lotteryProxy.mData[i];
            if (lotter.RewardLevel == 1)
            {
                level1End = i + 1;
            }
            if(lotter.RewardLevel == 2)
            {
                level2End = i + 1;
            }
            if(lotter.RewardLevel == 3)
            {
                level3End = i + 1;
            }
        }

        

        // Fills the 8 slots with one level-1 reward at a random slot, then 2 level-2 rewards and 5
        // level-3 rewards. Each later reward retries random slots until it finds one whose ItemId
        // is -1. The integer Random.Range excludes its upper bound, so slots run from 0 to 7.
        int randPos = UnityEngine.Random.Range(0, 8);
        RouletteLists[randPos].SetRewardData(ProxyManager.lotteryProxy.mData[UnityEngine.Random.Range(0,level1End)]);
        int count = 0;
        while (true)
        {
            randPos = UnityEngine.Random.Range(0, 8);
            if(RouletteLists[randPos].ItemId == -1)
            {
                RouletteLists[randPos].SetRewardData(ProxyManager.lotteryProxy.mData[UnityEngine.Random.Range(level1End, level2End)]);
                count++;
            }

            if(count >= 2)
            {
                break;
            }
        }

        count = 0;
        while (true)
        {
            randPos = UnityEngine.Random.Range(0, 8);
            if (RouletteLists[randPos].ItemId == -1)
            {
                RouletteLists[randPos].SetRewardData(ProxyManager.lotteryProxy.mData[UnityEngine.Random.Range(level2End, level3End)]);
                count++;
            }

            if (count >= 5)
            {
                break;
            }
        }

        string str = string.Empty;
        for(int i = 0; i < FAN_COUNT; i ++)
        {
            str += RouletteLists[i].Level + ",";
        }
        Debug.Log("str:" + str);
    }

    public bool IsRewardAdAvaliable()
    {
        if(UITitle.IsInitialized())
        {
            PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
            if (DriverManager.GetSingleton().CountDown.StopUpdate && playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette, false))
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    public void OnClickAd()
    {
       
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // Players with NoAds set to 1 or an active VIP get the roulette ad result immediately,
        // through a direct call to AdFinish.
        if (playerData.NoAds == 1 || ProxyManager.playerDataProxy.IsActivateVIP())
        {
            AdNetworksManager.GetSingleton().AdFinish(WAY_OF_WATCH.Roulette);
            return;
        }
    }

    /// <summary>
    /// Handler for the UpdateAdDailyReward message. With no roulette ad left, it hides the
    /// countdown label and tints the button. Otherwise it starts the countdown, shows its label and
    /// tints the button.
    /// </summary>
    public void UpdateAdDailyReward()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (!playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette, false))
        {
            NoMoreAds();
        }
        else
        {
            DriverManager.GetSingleton().CountDown.StartCountDown();
            ShowTimeCountDown();
            DisableButtonAd();
        }
    }

    public void OnClose()
    {
        // Closing is ignored while a spin is running.
        if (RouletteRuning)
        {
            return;
        }
  
        Close();
    }

    public void Reset()
    {
        // Puts the wheel back at -22.5 degrees, which is half of a 45-degree fan.
        SpriteRouleteePanel.transform.localRotation = Quaternion.Euler(0, 0, -22.5f);
    }

    void OnClickPlay()
    {
        bool isAds = true;
        // Diamond VIP players spin at once; everyone else goes through ShowAdWithIncentivized for
        // the roulette.
        if (ProxyManager.playerDataProxy.IsDiamondVIP())
        {
            isAds = false;
            Play();
            return;
        }

        if (isAds)
        {
            PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
            if (playerData.ShowAdWithIncentivized(WAY_OF_WATCH.Roulette, true))
            {
            }
        }
    }

    public void UpdatePlayAlpha(object value)
    {
        float alpha = (float)value;

        SpritePlay.alpha = alpha;
    }

    public void PlayForce()
    {
        RouletteRuning = false;
        Play();
    }

    public void Play()
    {
        if(RouletteRuning)
        {
            return;
        }
        // roulette_count counts spins since the last countdown, and UpdateAlpha starts the
        // countdown once it reaches 2.
        int rouletteCount = PlayerPrefs.GetInt("roulette_count", 0);
        rouletteCount++;
        PlayerPrefs.SetInt("roulette_count", rouletteCount);

        RouletteRuning = true;

        // Fades the play button out over BUTTON_DURATION as the spin begins.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1,
            "to", 0,
            "time", BUTTON_DURATION,
            "onupdate", "UpdatePlayAlpha",
            "EaseType", "linear"));
        
        // Draws a number from 0 to 99 and walks the running probability total; the first slot
        // whose total exceeds it wins. If the totals never exceed it, slot 0 wins.
        int randomValue = Random.Range(0, 100);

        int probabilityTotal = 0;
        int resultIndex = 0;
        int rouletteCounts = RouletteLists.Count;
        string strProbability = string.Empty;
        for (int i = 0; i < rouletteCounts; i++)
        {
            strProbability += RouletteLists[i].Probability + ",";
        }
        Debug.Log("probability:" + strProbability);
        for (int i = 0; i < rouletteCounts; i ++)
        {
            // Each probability is truncated to int before it is added. For example, probabilities
            // 10, 20 and 30 give totals 10, 30 and 60, so a draw of 25 picks index 1.
            probabilityTotal += (int)RouletteLists[i].Probability;
            if (randomValue < probabilityTotal)
            {
                resultIndex = i;
                break;
            }
        }
        
        randomIndex = resultIndex + 1;
        int index = 0;
        {
            index = randomIndex - 1;
        }
        
        float AngleEnd;
        // End angle is 45 * randomIndex + 22.5 - 360, so slot 1 gives -292.5 and slot 7 gives
        // -22.5. Slot 8 would give 22.5 and is set to -337.5 instead, the same angle one turn
        // lower, which keeps every end angle negative.
        if(randomIndex == FAN_COUNT)
        {
            AngleEnd = -337.5f;
        }else
        {
            AngleEnd = FAN_ANGLE * randomIndex + 22.5f - 360;
        }
        

        Debug.Log("AngleEnd:" + AngleEnd);

        Debug.Log("VAL:" + randomIndex);
        // Adds five full backward turns and subtracts another half fan, so slot 1 gives -2115. A
        // random 1 to 44 degrees is then subtracted, which places the stop strictly between two
        // 45-degree boundaries.
        TargetAngle = DEFAULT_ROTATION_CYCLES * -360 + AngleEnd -22.5f;
        float disturbAngle = Random.Range(1f, FAN_ANGLE - 1f);
        TargetAngle -= disturbAngle;
        // Duration is 0.15 s per 45 degrees of travel. For example, -2115 / 45 * 0.15 = -7.05, and
        // its absolute value is used as the tween time.
        float duration = TargetAngle / FAN_ANGLE * ROTATION_SPEED;
        Debug.Log("final:" + TargetAngle + ",duration:" + duration);
        iTween.RotateTo(SpriteRouleteePanel.gameObject, iTween.Hash("z", TargetAngle,
            "easeType", "easeOutSine",
            "time", Mathf.Abs(duration),
            "oncomplete", "RotateComplete",
            "onupdate", "RR",
            "onupdatetarget", gameObject,
            "oncompletetarget", gameObject));
    }

    /// <summary>
    /// iTween calls this when the spin ends. It starts fading the wheel out and grants the reward
    /// of the winning slot.
    /// </summary>
    void RotateComplete()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", PanelAlpha,
            "to", 0,
            "time", ROULETTE_DURATION,
            "onupdate", "UpdateAlpha",
            "EaseType", "linear"));

        RouletteItem roulette = RouletteLists[randomIndex - 1];

        roulette.GetReward();
    }

    public void UpdateAlpha(object value)
    {
        float alpha = (float)value;
        SpriteRouleteePanel.alpha = alpha;
        // Runs once the fade-out reaches 0. After the second spin (roulette_count 2 or more), the
        // countdown starts, its panel and label show, the running flag clears and the counter is
        // zeroed. After the first spin, the wheel is refilled, saved and faded back in through
        // UpdateAlpha2.
        if(SpriteRouleteePanel.alpha == 0)
        {
            int rouletteCount = PlayerPrefs.GetInt("roulette_count", 0);
            if (rouletteCount >= 2)
            {
                DriverManager.GetSingleton().CountDown.StartCountDown();
                ShowTimeCountDownPanel();
                ShowTimeCountDown();

                RouletteRuning = false;

                PlayerPrefs.SetInt("roulette_count", 0);
                
            }
            else
            {
                ResetRoulette();

                iTween.ValueTo(gameObject, iTween.Hash("from", 0,
                    "to", 1,
                    "time", ROULETTE_DURATION,
                    "onupdate", "UpdateAlpha2",
                    "EaseType", "linear"));
            }
        }
    }

    public void UpdateAlpha2(object value)
    {
        float alpha = (float)value;
        SpriteRouleteePanel.alpha = alpha;
        // When the wheel is fully visible again, the play button fades in, and UpdatePlayAlpha1
        // then clears RouletteRuning.
        if (SpriteRouleteePanel.alpha >= 1)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0,
                    "to", 1,
                    "time", BUTTON_DURATION,
                    "onupdate", "UpdatePlayAlpha1",
                    "EaseType", "linear"));
        }
    }

    public void ShowRounlettePlay()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0,
                    "to", 1,
                    "time", BUTTON_DURATION,
                    "onupdate", "UpdatePlayAlpha1",
                    "EaseType", "linear"));
    }

    public void UpdatePlayAlpha1(object value)
    {
        float alpha = (float)value;
        SpritePlay.alpha = alpha;
        // RouletteRuning is cleared only at full alpha, so new spins stay blocked until the button
        // is fully shown.
        if (SpritePlay.alpha >= 1)
        {
            RouletteRuning = false;
        }
    }

    public void OnBack(GameObject obj)
    {

    }

    public void Close()
    {
        UIPanelManager.Instance.CloseUI(UIFreeCoin.UIName);
    }

    void onBack(GameObject obj)
    {
        Close();
    }

    public void ResetRoulette()
    {
        ShowRouleteePanel();
        Reset();

        
        RandomRoulette();
        SaveRouleData();
    }

    void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// Works like the daily-bonus week-hero check but uses ShowWeekHeroRoutte and argument 1. The
    /// flag is set only when ShowWeekHero returns true.
    /// </summary>
    public IEnumerator ShowWeekHero()
    {
        yield return new WaitForSeconds(0.5f);
        if (DriverManager.ShowWeekHeroRoutte == 0)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Buy_Hero", false, false, false, 120f);
            if (ProxyManager.bagDataProxy.ShowWeekHero(1))
            {
                DriverManager.ShowWeekHeroRoutte = 1;
            }
        }
    }

    public void Refresh()
    {
        Debug.Log("Crush--refresh");
        UpdateTip2Text();
        // While CountDown.StopUpdate is false, only the tip text is updated and the wheel is not
        // loaded.
        if (!DriverManager.GetSingleton().CountDown.StopUpdate)
        {
            
            return;
        }
        
        ResetButtonPlay();

        string str = PlayerPrefs.GetString("rouletteData", string.Empty);

        Debug.Log("Crush--refresh1");

        // With no saved wheel, a new one is generated and saved. A saved wheel containing any id
        // without a lottery template is regenerated instead, and that path returns before
        // CheckAdAvaliable.
        if (str == string.Empty)
        {
            Debug.Log("Crush--roulettedata==null");
            ResetRoulette();
        }
        else
        {
            Debug.Log("Crush--roulettedata!=null");
            str = PlayerPrefs.GetString("rouletteData", string.Empty);
            if(!CheckLotteryId(str))
            {
                str = string.Empty;
                Debug.Log("Crush--存在无效的lotteryId");
                ResetRoulette();
                return;
            }
            // Slot i takes the i-th saved id; a missing template is only logged and leaves that
            // slot as it was.
            string[] strs = str.Split(',');
            for (int i = 0; i < RouletteLists.Count; i++)
            {
                UNetPkg.LotteryTemplate template = ProxyManager.lotteryProxy.GetTemplateById(int.Parse(strs[i]));
                if (template == null)
                {
                    Debug.Log("Crush ID:" + int.Parse(strs[i]));
                }
                else
                {
                    RouletteLists[i].SetRewardData(template);
                }
            }
            Reset();
            ShowRouleteePanel();
        }
        CheckAdAvaliable();
    }

    public void ResetButtonPlay()
    {
        SpritePlay.alpha = 1;
    }

    /// <summary>
    /// The string must hold at least as many comma-separated integers as there are slots, or Split
    /// indexing or int.Parse throws. Returns false at the first id that has no lottery template.
    /// </summary>
    public bool CheckLotteryId(string data)
    {
        string[] strs = data.Split(',');
        for (int i = 0; i < RouletteLists.Count; i++)
        {
            UNetPkg.LotteryTemplate template = ProxyManager.lotteryProxy.GetTemplateById(int.Parse(strs[i]));
            if (template == null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Joins the slot ItemIds in slot order with commas, so ids 3, 5 and 9 become 3,5,9, the format
    /// that Refresh and CheckLotteryId parse.
    /// </summary>
    public void SaveRouleData()
    {
        string str = string.Empty;
        for (int i = 0; i < RouletteLists.Count; i++)
        {
            str += RouletteLists[i].ItemId;
            if(i != RouletteLists.Count-1)
            {
                str += ",";
            }
        }
        Debug.Log("STR:" + str);
        PlayerPrefs.SetString("rouletteData", str);
    }

    public void NoMoreAds()
    {
        LabelCountDown.gameObject.SetActive(false);
        DisableButtonAd();
    }

    public void CheckAdAvaliable()
    {
        // Skipped during a spin so the poll cannot switch to the countdown panel and hide the
        // slots while the wheel turns.
        if (RouletteRuning)
        {
            
            return;
        }

        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();

        if (!playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette, false))
        {
            NoMoreAds();
            return;
        }
        
        // With CountDown.StopUpdate set, the wheel panel is shown. Otherwise the play button is
        // tinted and the countdown panel replaces the wheel.
        if (DriverManager.GetSingleton().CountDown.StopUpdate)
        {
            if (ProxyManager.playerDataProxy.IsActivateVIP())
            {
                ShowRouleteePanel();
            }
           else if (playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette, false))
            {
                ShowRouleteePanel();
            }
            else
            {
                DisableButtonAd();
                ShowRouleteePanel();
            }
        }
        else
        {
            DisableButtonAd();
            ShowTimeCountDownPanel();
        }

        UpdateTip2Text();
    }

    /// <summary>
    /// Switches to the countdown frame at full alpha and hides the play button and every slot item.
    /// </summary>
    public void ShowTimeCountDownPanel()
    {
        SpriteRouleteePanel.alpha = 1f;
        SpriteRouleteePanel.spriteName = "Rotary_frame_time";
        SpriteRouleteeCountDownPanel.gameObject.SetActive(true);
        ButtonPlay.gameObject.SetActive(false);

        for (int i = 0; i < RouletteLists.Count; i++)
        {
            RouletteLists[i].Hide();
        }
    }

    public void ShowRouleteePanel()
    {
        SpriteRouleteePanel.spriteName = "Rotary_frame";
        SpriteRouleteeCountDownPanel.gameObject.SetActive(false);
        ButtonPlay.gameObject.SetActive(true);
        // The button is first tinted as available, then tinted back if no roulette ad remains.
        EnableButtonAd();

        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();

        if (!playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette, false))
        {
            DisableButtonAd();
        }
    }

    

    public void ShowTimeCountDown()
    {
        LabelCountDown.gameObject.SetActive(true);
    }

    /// <summary>
    /// Changes only the red channel of the play sprite's tint (0 here, 255 in EnableButtonAd) and
    /// leaves the button's enabled state alone.
    /// </summary>
    public void DisableButtonAd()
    {
        SpritePlay.red = 0f;
    }

    public void EnableButtonAd()
    {
        SpritePlay.red = 255;
    }
}
