using UnityEngine;
using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// A monster bringing one beat: it walks in to arrive at the hero on its hit time, dies when the
/// player answers the beat, or strikes the hero and runs off when the beat is missed.
/// </summary>
public class Monster : Actor
{
    public BeatType BeatType = BeatType.Attack;
    public MonsterTemplate mTemplate;
    public float HitTime;
    public bool IsBoss = false;
    public float RunAwaySpeed = 30f;

    public override void Awake()
    {
        base.Awake();
        // Added in Awake so mSkillInfors exists before Init and InitSkill use it.
        mAICommponent = gameObject.AddComponent<AICommpnent>();
        mAICommponent.mParent = this;
        mAICommponent.mSkillInfors = new List<SkillInfor>();
    }

    public void Init(MonsterTemplate template, BeatInfor beat, float hitTime)
    {
        mTemplate = template;
        HitTime = hitTime;
        BeatType = beat.Type;
        if (template != null)
        {
            // Hp of 0 or below becomes 1, so a monster never starts without hp.
            mActorInfor.mHp = template.hp > 0 ? template.hp : 1;
            mActorInfor.mAttack = template.Attack;
            // Boss is told only by a Resources name starting with "boss", case-sensitive.
            IsBoss = template.Resources != null && template.Resources.StartsWith("boss");
        }
        else
        {
            mActorInfor.mHp = 1;
        }
        // Taken after the clamp, so OriginalHp is at least 1.
        mActorInfor.OriginalHp = mActorInfor.mHp;
        SetState(EnumActorState.Run);
        InitSkill();
    }

    /// <summary>
    /// The template's skills ("id,id"), each started as the monster comes in.
    /// </summary>
    private void InitSkill()
    {
        // Cleared so calling Init again does not stack skills.
        mAICommponent.mSkillInfors.Clear();
        if (mTemplate == null || string.IsNullOrEmpty(mTemplate.Skill))
        {
            return;
        }
        string[] ids = mTemplate.Skill.Split(',');
        for (int i = 0; i < ids.Length; i++)
        {
            int id;
            // Non-numeric ids and ids with no template are skipped.
            SkillTemplate skill = int.TryParse(ids[i], out id) ? ProxyManager.skillDataProxy.GetTemplateById(id) : null;
            if (skill != null)
            {
                mAICommponent.mSkillInfors.Add(new SkillInfor(skill));
            }
        }
        // Searched only after the list is complete, so every skill is already in mSkillInfors.
        for (int i = 0; i < mAICommponent.mSkillInfors.Count; i++)
        {
            mAICommponent.SearchSkill(mAICommponent.mSkillInfors[i].mSkillId);
        }
    }

    public bool HasSkill(SkillType type)
    {
        return mAICommponent.mSkillInfors.Exists(x => x.mSkillType == type);
    }

    public override bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
    {
        // Animations change only when the base accepted the new state.
        if (!base.SetState(_state, _subState, forceSet, param))
        {
            return false;
        }
        switch (_state)
        {
            case EnumActorState.Run:
            case EnumActorState.Runback:
                mAnimation.SetDefaultAnimation(mAnimation.DefaultLayerAnim[0], true);
                break;
            case EnumActorState.Idle:
                mAnimation.SetDefaultAnimation(mAnimation.DefaultIdle, true);
                break;
            case EnumActorState.Weak:
                mAnimation.SetAnimation("weak", true, true);
                break;
            case EnumActorState.Attack:
                mAnimation.SetAnimation(mAnimation.DefaultAttackAnimStart[0], false, true);
                break;
            case EnumActorState.Injure:
                mAnimation.SetAnimation(GameDefine.ANI_NAME_HURT, false, true);
                break;
            case EnumActorState.Dead:
                // Dead always forces hp to 0, whatever brought it here.
                mActorInfor.mHp = 0;
                mAnimation.SetAnimation("dead", false, true);
                break;
        }
        return true;
    }

    /// <summary>
    /// The boss is frozen where it fell (a hero event asks for it).
    /// </summary>
    public void DeadFreeze()
    {
        // The one shared FreezeEffect is moved onto this monster, so only one freeze shows at a
        // time.
        PauseAnimation();
        IceFreeze freeze = EffectManager.GetSingleton().FreezeEffect;
        freeze.gameObject.SetActive(true);
        freeze.transform.position = mCachedTransform.position;
        freeze.SetState(EnumActorState.Action, EnumActorSubState.None, false, IceFreeze.ACTION_START);
    }

    void Update()
    {
        switch (mState.State)
        {
            case EnumActorState.Dead:
                if (mAnimation.IsAnimationOver())
                {
                    // Marked Over before Destroy, which takes effect at the end of the frame.
                    mState.State = EnumActorState.Over;
                    Destroy(gameObject);
                }
                break;
            case EnumActorState.Attack:
                if (mAnimation.IsAnimationOver())
                {
                    // An attack is always followed by running off.
                    SetState(EnumActorState.Runback);
                }
                break;
            case EnumActorState.Runback:
                if (BattleManager.GetSingleton() != null && BattleManager.GetSingleton().Pause)
                {
                    // While the battle is paused, the retreat stops in place.
                    break;
                }
                // Moves right at RunAwaySpeed units per second. It is destroyed once past the
                // camera rect's right edge by its own width, fully off view.
                mCachedTransform.position += new Vector3(RunAwaySpeed * Time.deltaTime, 0, 0);
                if (mCachedTransform.position.x > CameraManager.GetSingleton().ActorCameraRect.xMax + GetWidth())
                {
                    Destroy(gameObject);
                }
                break;
        }
    }
}
