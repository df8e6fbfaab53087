using UnityEngine;
using UNetPkg;

/// <summary>
/// A tower-defence actor (the one the hero guards, or a partner cheering): it takes the hits of a
/// TD level, and its Offset places it (and the camera) from the hero's start point.
/// </summary>
public class TDActor : Actor
{
    public Vector3 Offset;
    public string CheerAnim = "cheer";

    public void Init(TowerDefenceTemplate template)
    {
        mActorInfor.mHp = template.hp;
        mActorInfor.OriginalHp = template.hp;
        string[] values = (template.offset ?? "0,0").Split(',');
        Offset = new Vector2(float.Parse(values[0]), values.Length > 1 ? float.Parse(values[1]) : 0);
        ParseEventAfx(template.EventAfx);
        SetState(EnumActorState.None);
    }

    public override bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
    {
        base.SetState(_state, _subState, forceSet, param);
        switch (_state)
        {
            case EnumActorState.TDAppear:
                mAnimation.SetAnimation(mAnimation.DefaultAppearAnim, false, true);
                mAnimation.SetDefaultAnimation(mAnimation.DefaultIdle);
                break;
            case EnumActorState.Idle:
                mAnimation.SetDefaultAnimation(mAnimation.DefaultIdle, true);
                break;
            case EnumActorState.Injure:
                mAnimation.SetAnimation(GameDefine.ANI_NAME_HURT, false, true);
                break;
            case EnumActorState.Dead:
                mAnimation.SetAnimation(mAnimation.defaultFailAnim, false, true);
                break;
        }
        return true;
    }

    /// <summary>
    /// A partner cheers a good move of the hero.
    /// </summary>
    public void PlayPartnerAction(bool success)
    {
        if (success)
        {
            mAnimation.SetAnimation(CheerAnim, false, false);
        }
    }

    /// <summary>
    /// Animations follow the section's BPM like the hero's.
    /// </summary>
    public void UpdateTimeLine()
    {
        if (BattleManager.GetSingleton() != null && BattleManager.GetSingleton().SectionBPM > 0)
        {
            SetTimeScale(BattleManager.GetSingleton().GetTimeScaleRatio());
        }
    }
}
