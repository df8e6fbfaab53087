using UnityEngine;
using System.Collections;

/// <summary>
/// The battle's HUD (UIBattle): score, gold, hp, combo, the pause button, talent flashes, the
/// start and boss-appear animations. The start animation hands the battle from Ready to play.
/// </summary>
public class UIBattleMain : UIPanelBase
{
    public const string UIName = "UIBattle";
    public const float START_ANIM_TIME = 1.5f;

    private static UIBattleMain _instance;

    public UILabel score;
    public UILabel gold;
    public UILabel hp;
    public UISprite icon;
    public UIButton pauseButton;
    public UIButton captureButton;
    public GameObject combo;
    public UILabel comboLabel;
    public UISprite mask;
    public GameObject startAnim;
    public GameObject bossAppearAnim;
    public GameObject beatPoint;
    public TalentActiveItem talentItem;

    public override string GetUIName()
    {
        return UIName;
    }

    public override bool IsMainUI
    {
        get { return false; }
    }

    public static UIBattleMain GetSingleton()
    {
        return _instance;
    }

    new void Awake()
    {
        base.Awake();
        _instance = this;
        EventDelegate.Add(pauseButton.onClick, OnClickPause);
        MessageDispatcher.AddObserver(RefreshGold, RSMessageType.GoldOrMoneyChange);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        MessageDispatcher.RemoveObserver(RefreshGold, RSMessageType.GoldOrMoneyChange);
        Destroy();
    }

    void OnEnable()
    {
        score.text = "0";
        gold.text = "0";
        combo.SetActive(false);
        startAnim.SetActive(false);
        bossAppearAnim.SetActive(false);
        talentItem.HideImmediately();
        ShowPauseButton();
        RefreshActorHp();
    }

    private void OnClickPause()
    {
        BattleManager.GetSingleton().PauseAndShowUI();
    }

    public void RefreshGold()
    {
        gold.text = (BattleManager.GetSingleton().GoldCountInGame / 100).ToString();
    }

    public void RefreshHp(int value)
    {
        hp.text = Mathf.Max(value, 0).ToString();
    }

    /// <summary>
    /// The hp of the one the misses hurt: the guarded actor in tower defence, else the hero.
    /// </summary>
    private void RefreshActorHp()
    {
        Actor actor = BattleManager.GetSingleton().CottageBattleState == BattleState.TD
            ? (Actor)TDActorManager.GetSingleton().GetMainTDActor() : OperateManager.GetSingleton().GetHero();
        if (actor != null)
        {
            RefreshHp(actor.mActorInfor.mHp);
        }
    }

    public void ShowComboAnimation(int count)
    {
        combo.SetActive(true);
        comboLabel.text = count.ToString();
    }

    public void HideComboAnimation()
    {
        combo.SetActive(false);
    }

    /// <summary>
    /// Flashes the icon of a talent or buff that just worked.
    /// </summary>
    public void TalentActive(string name)
    {
        talentItem.gameObject.SetActive(true);
        talentItem.Show(name);
    }

    public void ShowPauseButton()
    {
        pauseButton.gameObject.SetActive(true);
    }

    public void HidePauseButton()
    {
        pauseButton.gameObject.SetActive(false);
    }

    public void HideCapture()
    {
        captureButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// The scene's foreground mask (the map's mask sprite name).
    /// </summary>
    public void SetMask(string maskName)
    {
        mask.spriteName = maskName;
    }

    public void ActivateMask(bool active)
    {
        mask.gameObject.SetActive(active);
    }

    /// <summary>
    /// Hides the beat marks shown for the current section.
    /// </summary>
    public void ClearBeat()
    {
        beatPoint.SetActive(false);
    }

    /// <summary>
    /// After a revive: hp back, combo gone, pause button back.
    /// </summary>
    public void Reset()
    {
        RefreshActorHp();
        HideComboAnimation();
        ShowPauseButton();
    }

    /// <summary>
    /// "Ready ... go": when it ends the level's play state begins and the camera moves on.
    /// </summary>
    public void ShowBattleStartAnim()
    {
        startAnim.SetActive(true);
        BattleState state = BattleManager.GetSingleton().CottageBattleState;
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero != null && !ProxyManager.cottageGameDataProxy.IsGuideLevel())
        {
            hero.ResetDefaultAnimation();
            if (state == BattleState.TD)
            {
                // The hero is at its post: the TD story brings the actors out.
                hero.SetState(EnumActorState.TDMoveComplete);
            }
            else if (state != BattleState.Jump)
            {
                hero.SetState(EnumActorState.Appear);
            }
        }
        StartCoroutine(BattleStart());
    }

    private IEnumerator BattleStart()
    {
        yield return new WaitForSeconds(START_ANIM_TIME);
        startAnim.SetActive(false);
        BattleManager battle = BattleManager.GetSingleton();
        // A pause in the animation resumes to the last play state, not to Ready; a quit stays paused.
        if (battle.GetBattleState() != BattleState.Pause && battle.isScenseActive())
        {
            if (battle.CottageBattleState != BattleState.Boss)
            {
                battle.SetBattleState(battle.CottageBattleState);
                yield break;
            }
            // A boss level opens on its boss: its ink darkens the screen, then it appears.
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_OCTOPUS_INK);
            battle.SetBattleState(BattleState.Blind);
            yield return new WaitForSeconds(START_ANIM_TIME);
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_BOSS_1_APPEAR);
            battle.SetBattleState(BattleState.BossAppear);
        }
    }

    public void ShowBattleBossAppearAnim()
    {
        bossAppearAnim.SetActive(true);
        StartCoroutine(BossAppear());
    }

    private IEnumerator BossAppear()
    {
        yield return new WaitForSeconds(START_ANIM_TIME);
        bossAppearAnim.SetActive(false);
        // The appearance stopped the level's music; the fight plays it again.
        BattleManager.GetSingleton().PlayLevelBgMusic();
        BattleManager.GetSingleton().SetBattleState(BattleState.Boss);
    }
}
