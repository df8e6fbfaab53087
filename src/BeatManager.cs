using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a level's beat map: a clock per section (paused with the battle), monsters sent so that
/// each arrives on its beat, and the move to the next section when one is done. The guide level
/// repeats a section until the tutorial has passed it; the endless level draws random groups.
/// </summary>
public class BeatManager : MonoBehaviour
{
    private static BeatManager _instance;

    public LevelBeat CurrentLevelBeat;
    public int SectionIndex = 0;
    public bool StopUpdate = false;

    // Endless mode: difficulty and the debug window's fixed group.
    public int InfiniteLevel = 0;
    public int DebugIfniniteGroupId = 0;
    public bool DebugInfinite = false;
    public int InfiniteGroupCount = 8;

    private float mBeatTime = 0;
    private int mNextBeat = 0;
    private bool mBeatOn = false;
    private SectionBeat mSection;

    public static BeatManager GetSingleton()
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

    /// <summary>
    /// Seconds since the current section started.
    /// </summary>
    public float BeatTime
    {
        get { return mBeatTime; }
    }

    public SectionBeat CurrentSection
    {
        get { return mSection; }
    }

    /// <summary>
    /// Reads the beat map "Beats/" + name.
    /// </summary>
    public IEnumerator LoadCottageBeats(string name)
    {
        TextAsset text = Resources.Load<TextAsset>("Beats/" + name);
        if (text == null)
        {
            Debug.LogError("no beat map " + name);
            CurrentLevelBeat = LevelBeat.Parse("section " + GameDefine.BASE_BPM);
        }
        else
        {
            CurrentLevelBeat = LevelBeat.Parse(text.text);
        }
        SectionIndex = 0;
        yield break;
    }

    /// <summary>
    /// Starts or stops the beats; stopping also stops the level's music.
    /// </summary>
    public void StartBeatMusic(bool start)
    {
        mBeatOn = start;
        if (!start)
        {
            FMODAudioPlayer.SharedInstance().StopBackgroundMusic();
        }
    }

    public void ResetCounter()
    {
        mBeatTime = 0;
    }

    /// <summary>
    /// Beats follow the music's section markers: each section (and each repeat) restarts the clock.
    /// </summary>
    public void RegisterMarkerEvent()
    {
        ResetCounter();
    }

    /// <summary>
    /// Starts a section from its first beat and hands its BPM to the battle and the actors.
    /// </summary>
    public void UpdateCottageBeats(int section)
    {
        SectionIndex = section;
        mSection = CurrentLevelBeat.GetItem(section);
        mNextBeat = 0;
        ResetCounter();
        if (mSection == null)
        {
            return;
        }
        BattleManager.GetSingleton().SectionBPM = mSection.BPM;
        UpdateActorTimeLine(mSection.BPM);
    }

    public void UpdateNextCottageBeats()
    {
        if (SectionIndex + 1 < CurrentLevelBeat.Count)
        {
            UpdateCottageBeats(SectionIndex + 1);
        }
    }

    /// <summary>
    /// Hero animations run at the section's speed against the base BPM.
    /// </summary>
    public void UpdateActorTimeLine(float bpm)
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero != null && bpm > 0)
        {
            hero.UpdateTimeLine(bpm / GameDefine.BASE_BPM);
        }
    }

    /// <summary>
    /// Endless mode: fills the section with random groups, harder ones as InfiniteLevel grows.
    /// </summary>
    public void InitRandomGroupCount()
    {
        SectionBeat source = CurrentLevelBeat.GetItem(0);
        if (source == null || source.InfiniteGroupBeatsList.Count == 0)
        {
            UpdateCottageBeats(0);
            return;
        }
        SectionBeat section = new SectionBeat();
        section.BPM = source.BPM;
        int groups = source.InfiniteGroupBeatsList.Count;
        for (int g = 0; g < InfiniteGroupCount; g++)
        {
            int index = DebugInfinite ? DebugIfniniteGroupId : Random.Range(0, Mathf.Min(groups, InfiniteLevel + 2));
            List<BeatInfor> group = source.InfiniteGroupBeatsList[Mathf.Clamp(index, 0, groups - 1)];
            for (int i = 0; i < group.Count; i++)
            {
                BeatInfor beat = new BeatInfor();
                beat.Beat = group[i].Beat + g * GameDefine.INFINITE_BEATS_LENGTH;
                beat.Type = group[i].Type;
                beat.MonsterId = group[i].MonsterId;
                section.Beats.Add(beat);
            }
        }
        SectionIndex = 0;
        mSection = section;
        mNextBeat = 0;
        ResetCounter();
        BattleManager.GetSingleton().SectionBPM = section.BPM;
        UpdateActorTimeLine(section.BPM);
    }

    /// <summary>
    /// True once the last section has sent all its beats (the monster on screen is the last one).
    /// </summary>
    public bool IsLastOneMonster()
    {
        if (mSection == null || CurrentLevelBeat == null)
        {
            return false;
        }
        if (BattleManager.GetSingleton().CottageBattleState == BattleState.Infinite)
        {
            return false;
        }
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && !BattleManager.GetSingleton().IsAllowCheckLastOneMonster())
        {
            return false;
        }
        return SectionIndex >= CurrentLevelBeat.Count - 1 && mNextBeat >= mSection.Beats.Count;
    }

    /// <summary>
    /// Stops sending beats (the boss comes instead).
    /// </summary>
    public void Clear()
    {
        mSection = null;
        mNextBeat = 0;
    }

    public static bool IsPlayState(BattleState state)
    {
        return state <= BattleState.Festival;
    }

    /// <summary>
    /// The guide stops its clock while the hero walks in and while a dialogue is up.
    /// </summary>
    private bool IsGuideWaiting()
    {
        if (!ProxyManager.cottageGameDataProxy.IsGuideLevel())
        {
            return false;
        }
        if (UIGuideGamePlay.DisableHeroAction)
        {
            return true;
        }
        return UIPanelManager.Instance.IsUIOpened(UINpcTalking.UIName);
    }

    void Update()
    {
        BattleManager battle = BattleManager.GetSingleton();
        if (!mBeatOn || StopUpdate || mSection == null || battle == null || battle.Pause)
        {
            return;
        }
        if (!IsPlayState(battle.GetBattleState()) || IsGuideWaiting())
        {
            return;
        }
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero != null && hero.mActorInfor.mHp <= 0)
        {
            StopUpdate = true;
            return;
        }

        mBeatTime += Time.deltaTime;

        EnemyManager enemy = EnemyManager.GetSingleton();
        float lead = enemy.GetLeadTime(mSection.BPM);
        while (mNextBeat < mSection.Beats.Count && mSection.Beats[mNextBeat].GetHitTime(mSection.BPM) - lead <= mBeatTime)
        {
            BeatInfor beat = mSection.Beats[mNextBeat];
            mNextBeat++;
            enemy.SpawnMonster(beat, beat.GetHitTime(mSection.BPM));
        }

        if (mNextBeat >= mSection.Beats.Count && enemy.GetEnemyCount() == 0 && mBeatTime >= mSection.GetDuration())
        {
            OnSectionEnd();
        }
    }

    private void OnSectionEnd()
    {
        BattleManager battle = BattleManager.GetSingleton();
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && UIGuideGamePlay.IsInitialized())
        {
            UIGuideGamePlay guide = UIGuideGamePlay.GetSingleton();
            guide.StartCoroutine(guide.NextStep());
            if (!guide.GuideEnd())
            {
                // The tutorial has not passed this section yet: play it again.
                UpdateCottageBeats(SectionIndex);
                return;
            }
        }
        if (battle.CottageBattleState == BattleState.Infinite)
        {
            InfiniteLevel++;
            InitRandomGroupCount();
            return;
        }
        if (SectionIndex + 1 < CurrentLevelBeat.Count)
        {
            UpdateNextCottageBeats();
            return;
        }
        // Every beat is done without a last hit (it was missed with hp to spare): the level ends.
        mSection = null;
        if (battle.isScenseActive() && !battle.LastOneHitSuccess)
        {
            battle.EndBattle();
        }
    }
}
