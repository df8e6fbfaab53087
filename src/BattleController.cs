using UnityEngine;

/// <summary>
/// The battle's input panel (UIBattleControl): a touch on the right half of the screen attacks,
/// on the left half defends. The hand of god plays the beats by itself (debug, and the guide's
/// help); while the hero is frozen, touches break the ice.
/// </summary>
public class BattleController : UIPanelBase
{
    public const string UIName = "UIBattleControl";
    public const int ICE_BREAK_TOUCH_COUNT = 3;

    private static BattleController _instance;

    public bool HandOfGod = false;
    public bool GuideOfGod = false;
    public bool DisableOperate = false;
    public bool AllowActionBreak = false;
    public bool IceFreezeVisible = false;
    public int TouchScreenCount = 0;

    private bool mListening = false;

    public override string GetUIName()
    {
        return UIName;
    }

    public override bool IsMainUI
    {
        get { return false; }
    }

    public static BattleController GetSingleton()
    {
        return _instance;
    }

    new void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        Destroy();
    }

    /// <summary>
    /// Turns the reading of touches on or off.
    /// </summary>
    public void SetEventListener(bool listen)
    {
        mListening = listen;
    }

    void Update()
    {
        if (!mListening || !Input.GetMouseButtonDown(0))
        {
            return;
        }
        BattleManager battle = BattleManager.GetSingleton();
        if (battle == null || battle.Pause || battle.LastOneHitSuccess || !BeatManager.IsPlayState(battle.GetBattleState()))
        {
            return;
        }
        if (IceFreezeVisible)
        {
            BreakIce();
            return;
        }
        if (Input.mousePosition.x >= Screen.width * 0.5f)
        {
            DoAttack();
        }
        else
        {
            DoDefence();
        }
    }

    private bool IsOperateAllowed()
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero == null || hero.DisableOperate || !hero.IsAllowOperate() || hero.IsDeath())
        {
            return false;
        }
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && UIGuideGamePlay.DisableHeroAction)
        {
            return false;
        }
        return true;
    }

    public void DoAttack()
    {
        DoAction(BeatType.Attack, false);
    }

    public void DoDefence()
    {
        DoAction(BeatType.Defence, false);
    }

    /// <summary>
    /// The hero makes the move and the front monster's beat is judged; the hand of god's moves
    /// pass even while the player's are locked.
    /// </summary>
    public void DoAction(BeatType type, bool byGod)
    {
        if (!byGod && (DisableOperate || !IsOperateAllowed()))
        {
            return;
        }
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero == null)
        {
            return;
        }
        AllowActionBreak = false;
        hero.SetState(type == BeatType.Attack ? EnumActorState.Attack : EnumActorState.Defence);
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && UIGuideGamePlay.IsInitialized())
        {
            UIGuideGamePlay.GetSingleton().MoveGuideProcess(type == BeatType.Attack ? DIRECTION.RIGHT : DIRECTION.LEFT);
        }
        if (EnemyManager.IsInitialized())
        {
            EnemyManager.GetSingleton().CheckHit(type);
        }
    }

    /// <summary>
    /// Each touch cracks the ice; as many as the ice's hp (or 3) free the hero.
    /// </summary>
    private void BreakIce()
    {
        TouchScreenCount++;
        int need = EffectManager.IsInitialized() ? EffectManager.GetSingleton().FreezeEffect.mActorInfor.OriginalHp : 0;
        if (TouchScreenCount >= (need > 0 ? need : ICE_BREAK_TOUCH_COUNT))
        {
            IceFreezeVisible = false;
            OperateManager.GetSingleton().GetHero().UnFreeze(true);
        }
    }
}
