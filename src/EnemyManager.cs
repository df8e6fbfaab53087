using UnityEngine;
using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// The level's monsters: their templates, the ones walking in (front first), the judgement of the
/// player's moves against the front one, misses, kills, gold and drops.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    private static EnemyManager _instance;

    public const float PERFECT_WINDOW = 0.1f;    // seconds either side of the beat
    public const float GOOD_WINDOW = 0.25f;
    public const int PERFECT_POINT = 1000;       // score in hundredths
    public const int GOOD_POINT = 500;
    public const float LEAD_BEATS = 4;           // beats a monster walks before its hit
    public const float COIN_FLY_TIME = 0.5f;

    public int KilledMonsterCount = 0;

    private Dictionary<int, MonsterTemplate> mTemplates = new Dictionary<int, MonsterTemplate>();
    private List<int> mMonsterIds = new List<int>();
    private List<Monster> mMonsters = new List<Monster>();
    private List<Monster> mLeaving = new List<Monster>();
    private Monster mBoss;
    private Monster mLastOneMonster;
    private bool mStopUpdate = false;
    private bool mTweenPause = false;

    private List<float> mCoinTimes = new List<float>();
    private List<int> mCoinGolds = new List<int>();

    public static EnemyManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void LoadMonsters(int id, MonsterTemplate template)
    {
        if (!mTemplates.ContainsKey(id))
        {
            mMonsterIds.Add(id);
        }
        mTemplates[id] = template;
        mStopUpdate = false;
    }

    public void InitGoldPool()
    {
        mCoinTimes.Clear();
        mCoinGolds.Clear();
    }

    public float GetLeadTime(float bpm)
    {
        return LEAD_BEATS * 60f / bpm;
    }

    public int GetEnemyCount()
    {
        return mMonsters.Count;
    }

    public Monster GetBoss()
    {
        return mBoss;
    }

    /// <summary>
    /// The monster whose beat comes next.
    /// </summary>
    public Monster GetFrontMonster()
    {
        return mMonsters.Count > 0 ? mMonsters[0] : null;
    }

    private float HitX()
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        return hero == null ? 20f : hero.transform.position.x + hero.GetWidth();
    }

    private float SpawnX()
    {
        return CameraManager.GetSingleton().ActorCameraRect.xMax + 5f;
    }

    public Monster SpawnMonster(BeatInfor beat, float hitTime)
    {
        MonsterTemplate template;
        if (!mTemplates.TryGetValue(beat.MonsterId, out template) && mMonsterIds.Count > 0)
        {
            template = mTemplates[mMonsterIds[0]];
        }
        GameObject prefab = null;
        if (template != null && !string.IsNullOrEmpty(template.Resources))
        {
            prefab = Resources.Load<GameObject>("Actor/Monster/" + template.Resources);
        }
        if (prefab == null)
        {
            prefab = Resources.Load<GameObject>("Actor/Monster/Monster");
        }
        GameObject obj = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject("Monster", typeof(Monster));
        Monster monster = obj.GetComponent<Monster>();
        monster.Init(template, beat, hitTime);
        Hero hero = OperateManager.GetSingleton().GetHero();
        float y = hero != null ? hero.transform.position.y : 0;
        monster.transform.position = new Vector3(SpawnX(), y, hero != null ? hero.transform.position.z : 0);
        if (monster.IsBoss)
        {
            mBoss = monster;
        }
        mMonsters.Add(monster);

        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && UIGuideGamePlay.IsInitialized() && !UIGuideGamePlay.GetSingleton().GuideEnd())
        {
            UIGuideGamePlay.GetSingleton().CurrentBeatType = beat.Type;
            UIGuideGamePlay.GetSingleton().ShowGuideAnimation(beat.Type == BeatType.Attack ? DIRECTION.RIGHT : DIRECTION.LEFT);
        }
        return monster;
    }

    /// <summary>
    /// Judges a move against the front monster: inside the perfect window a Perfect, inside the
    /// good window a Good (a talent may lift it), otherwise nothing. False when nothing was hit.
    /// </summary>
    public bool CheckHit(BeatType type)
    {
        Monster monster = GetFrontMonster();
        if (monster == null || monster.BeatType != type || !BeatManager.IsInitialized())
        {
            return false;
        }
        float dt = Mathf.Abs(BeatManager.GetSingleton().BeatTime - monster.HitTime);
        if (dt > GOOD_WINDOW)
        {
            return false;
        }
        bool perfect = dt <= PERFECT_WINDOW;
        if (!perfect)
        {
            bool talentActive = false;
            perfect = OperateManager.GetSingleton().GetHero().CanGood2Perfect(ref talentActive);
        }
        KillMonster(monster, perfect);
        return true;
    }

    private void KillMonster(Monster monster, bool perfect)
    {
        BattleManager battle = BattleManager.GetSingleton();
        Hero hero = OperateManager.GetSingleton().GetHero();
        mMonsters.Remove(monster);

        hero.SendMessage(ActorMsg.ActorMsg_OperateSuccess, (int)monster.BeatType);
        if (perfect && hero.mData != null)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(hero.mData.AudioEventPerfect);
        }
        battle.CheckAttackResult(perfect ? PopType.Perfect : PopType.Good);
        battle.AddCombo();

        bool talentActive = false;
        int point = perfect ? PERFECT_POINT : GOOD_POINT;
        int realPoint = hero.CheckBuffAndTalent(TalentType.SCORE_ADD, point, ref talentActive);
        battle.AddPoint(realPoint > 0 ? realPoint : point);
        if (!perfect)
        {
            // What a good misses of a perfect: the Good-to-Perfect boost adds it back at the end.
            battle.RecordGoodPoints += PERFECT_POINT - GOOD_POINT;
        }

        if (monster.mTemplate != null)
        {
            int gold = monster.mTemplate.Gold;
            if (gold > 0)
            {
                int realGold = hero.CheckBuffAndTalent(TalentType.GOLD_ADD, gold, ref talentActive);
                mCoinTimes.Add(Time.time + COIN_FLY_TIME);
                mCoinGolds.Add(realGold > 0 ? realGold : gold);
            }
            if (monster.mTemplate.Drop > 0 && Random.Range(0, 100) < monster.mTemplate.DropRatio)
            {
                battle.ProcessBattleDrop(monster.mTemplate.Drop, monster, "Monster");
            }
        }

        if (!ProxyManager.cottageGameDataProxy.IsGuideLevel())
        {
            // A buff talent may start its buff; an attack-drop talent drops its item.
            hero.TalentWork(TalentType.BUFF, 0, ref talentActive);
            int talentDrop = hero.CheckBuffAndTalent(TalentType.ATK_DROP, 0, ref talentActive);
            if (talentDrop > 0)
            {
                battle.ProcessBattleDrop(talentDrop, monster, "Talent");
            }
        }

        KilledMonsterCount++;
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && UIGuideGamePlay.IsInitialized())
        {
            UIGuideGamePlay guide = UIGuideGamePlay.GetSingleton();
            guide.AddKilledMonster();
            guide.StartCoroutine(guide.NextStep());
        }

        if (mMonsters.Count == 0 && battle.CottageBattleState != BattleState.Boss && battle.IsAllowCheckLastOneMonster()
            && BeatManager.GetSingleton().IsLastOneMonster())
        {
            // The last beat of the level: the hero's finishing chain plays on this monster.
            battle.LastOneHitSuccess = true;
            mLastOneMonster = monster;
            monster.SetState(EnumActorState.Injure);
            return;
        }
        monster.SetState(EnumActorState.Dead);
    }

    /// <summary>
    /// The front monster got past its beat: it strikes the hero, who takes the miss.
    /// </summary>
    private void MonsterHit(Monster monster)
    {
        BattleManager battle = BattleManager.GetSingleton();
        mMonsters.Remove(monster);
        mLeaving.Add(monster);
        monster.SetState(EnumActorState.Attack);
        battle.CheckAttackResult(PopType.Miss);
        battle.ClearCombo();
        OperateManager.GetSingleton().GetHero().Injure();
        TDActor guarded = TDActorManager.GetSingleton().GetMainTDActor();
        if (battle.CottageBattleState == BattleState.TD && !guarded.NoDamageStatus)
        {
            // The monster strikes the guarded actor: its hp is the level's.
            guarded.SetState(EnumActorState.Injure);
            OperateManager.GetSingleton().GetHero().HpChange(-battle.HurtHpNeed());
        }
        // A monster of darkness leaves the hero frozen until touches break the ice.
        if (monster.HasSkill(SkillType.Dark) && EffectManager.IsInitialized())
        {
            EffectManager.GetSingleton().FreezeHero();
        }
    }

    void Update()
    {
        UpdateCoins(false);
        BattleManager battle = BattleManager.GetSingleton();
        if (mStopUpdate || mTweenPause || battle == null || battle.Pause || !BeatManager.IsInitialized())
        {
            return;
        }
        BeatManager beat = BeatManager.GetSingleton();
        SectionBeat section = beat.CurrentSection;
        float bpm = section != null ? section.BPM : GameDefine.BASE_BPM;
        float hitX = HitX();
        float speed = (SpawnX() - hitX) / GetLeadTime(bpm);
        float now = beat.BeatTime;

        for (int i = 0; i < mMonsters.Count; i++)
        {
            Monster monster = mMonsters[i];
            Vector3 pos = monster.transform.position;
            monster.transform.position = new Vector3(hitX + (monster.HitTime - now) * speed, pos.y, pos.z);
        }

        Monster front = GetFrontMonster();
        if (front == null || !BeatManager.IsPlayState(battle.GetBattleState()))
        {
            return;
        }
        float dt = now - front.HitTime;
        BattleController controller = BattleController.GetSingleton();
        if (controller != null && controller.HandOfGod)
        {
            // The hand of god answers the beat: on time, or (in the guide) when the player did not.
            if ((!controller.GuideOfGod && dt >= 0) || (controller.GuideOfGod && dt >= GOOD_WINDOW - PERFECT_WINDOW))
            {
                controller.DoAction(front.BeatType, true);
                return;
            }
        }
        if (dt > GOOD_WINDOW)
        {
            MonsterHit(front);
        }
    }

    private void UpdateCoins(bool all)
    {
        for (int i = 0; i < mCoinTimes.Count; i++)
        {
            if (all || Time.time >= mCoinTimes[i])
            {
                Hero hero = OperateManager.GetSingleton().GetHero();
                if (hero != null)
                {
                    hero.SendMessage(ActorMsg.ActorMsg_GoldGet, mCoinGolds[i]);
                }
                mCoinTimes.RemoveAt(i);
                mCoinGolds.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Gold still flying to the counter is counted at once (the endless level ends on death).
    /// </summary>
    public void CalcLeftGoldImmediatly()
    {
        UpdateCoins(true);
    }

    /// <summary>
    /// True when the hero was struck by the level's last monster (nothing is left to come).
    /// </summary>
    public bool IsLastOneHit(int hp)
    {
        return BeatManager.GetSingleton().IsLastOneMonster() && GetEnemyCount() == 0 && hp <= 0;
    }

    public void PlayMonsterHurtByLastOneHit()
    {
        if (mLastOneMonster != null)
        {
            mLastOneMonster.SetState(EnumActorState.Injure);
        }
    }

    public void RemoveMonsterByLastOneHit()
    {
        if (mLastOneMonster != null)
        {
            mLastOneMonster.SetState(EnumActorState.Dead);
            mLastOneMonster = null;
        }
    }

    public void PauseMonsterAnimation()
    {
        ForAll(m => m.PauseAnimation());
    }

    public void ResumeMonsterAnimation()
    {
        ForAll(m => m.ResumeAnimation());
    }

    /// <summary>
    /// Holds the monsters where they are (a paused guide) or lets them go on.
    /// </summary>
    public void SetiTweenPause(bool pause)
    {
        mTweenPause = pause;
    }

    public void StopMonsterUpdate()
    {
        mStopUpdate = true;
    }

    public void PauseMonsterState()
    {
        mStopUpdate = true;
        PauseMonsterAnimation();
    }

    /// <summary>
    /// The hero fell: every monster turns and runs off.
    /// </summary>
    public void SetMonsterRunAway()
    {
        ForAll(m => m.SetState(EnumActorState.Runback, EnumActorSubState.None, true));
        mLeaving.AddRange(mMonsters);
        mMonsters.Clear();
    }

    /// <summary>
    /// Drops a jump-up still running on the hero (a level left in the middle of one).
    /// </summary>
    public void ResetQTEJumpUp()
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero != null)
        {
            iTween.Stop(hero.gameObject);
            hero.PreviousTimeLine = 0;
            hero.DisableOperate = false;
        }
    }

    public void Clear()
    {
        ForAll(m => Destroy(m.gameObject));
        mMonsters.Clear();
        mLeaving.Clear();
        mBoss = null;
        mLastOneMonster = null;
    }

    /// <summary>
    /// Forgets the level's monsters and their pending gold.
    /// </summary>
    public void ClearMonsterData()
    {
        mTemplates.Clear();
        mMonsterIds.Clear();
        mCoinTimes.Clear();
        mCoinGolds.Clear();
    }

    private void ForAll(System.Action<Monster> action)
    {
        mLeaving.RemoveAll(m => m == null);
        List<Monster> all = new List<Monster>(mMonsters);
        all.AddRange(mLeaving);
        if (mLastOneMonster != null && !all.Contains(mLastOneMonster))
        {
            all.Add(mLastOneMonster);
        }
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] != null)
            {
                action(all[i]);
            }
        }
    }
}
