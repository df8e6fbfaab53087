using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every battle actor (hero, monsters, tower-defence actors, pets, effects): hp, state,
/// Spine animation, sound-event names, flags, no-damage blinking and the message entry.
/// </summary>
public class Actor : MonoBehaviour
{
    [HideInInspector]
    public ActorInfor mActorInfor;
    [HideInInspector]
    public ActorState mState;
    [HideInInspector]
    public ActorState mStatePrev;
    [HideInInspector]
    public ActorAnimation mAnimation;
    [HideInInspector]
    public Transform mCachedTransform;
    [HideInInspector]
    public AICommpnent mAICommponent;

    /// <summary>
    /// Set by a talent that fired during the last hp change; the reader clears it.
    /// </summary>
    public bool TalentActive = false;
    public bool NoDamageStatus = false;

    // Size in world units (scaled by the object's scale).
    public float Width = 4f;
    public float Height = 6f;

    protected bool mFaceRight = false;
    protected ActorFlag mFlag = ActorFlag.None;

    private Dictionary<string, string> mEventAfx = new Dictionary<string, string>();

    public virtual void Awake()
    {
        mCachedTransform = transform;
        mActorInfor = new ActorInfor();
        mState = new ActorState();
        mStatePrev = new ActorState();
        mAnimation = GetComponent<ActorAnimation>();
        if (mAnimation == null)
        {
            mAnimation = gameObject.AddComponent<ActorAnimation>();
        }
        mAnimation.mOwner = this;
    }

    public virtual ActorType mActorType
    {
        get { return ActorType.None; }
    }

    /// <summary>
    /// Whether the actor may change to the state; the base allows every change.
    /// </summary>
    public virtual bool EnterState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None)
    {
        return true;
    }

    public virtual bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
    {
        if (!EnterState(_state, _subState) && !forceSet)
        {
            return false;
        }
        mStatePrev.State = mState.State;
        mStatePrev.SubState = mState.SubState;
        mState.State = _state;
        mState.SubState = _subState;
        return true;
    }

    public virtual bool CustomUpdate(ActorMsg message, params object[] param)
    {
        return true;
    }

    /// <summary>
    /// Hands a message to the actor's own handling (CustomUpdate).
    /// </summary>
    public bool SendMessage(ActorMsg message, params object[] param)
    {
        return CustomUpdate(message, param);
    }

    public virtual void Death()
    {
    }

    public virtual void Attack()
    {
    }

    public bool IsDeath()
    {
        return mState.State == EnumActorState.Dead || mState.State == EnumActorState.Over;
    }

    public void ResetHp()
    {
        mActorInfor.mHp = mActorInfor.OriginalHp;
    }

    /// <summary>
    /// No damage is taken while set; with blink the actor flashes blinkCount times (0.1 s each)
    /// and the status ends with the blinking.
    /// </summary>
    public void SetNoDamageStatus(bool status, bool blink = false, int blinkCount = 0)
    {
        NoDamageStatus = status;
        StopCoroutine("NoDamageBlink");
        mAnimation.SetAlpha(1);
        if (status && blink && gameObject.activeInHierarchy)
        {
            StartCoroutine("NoDamageBlink", blinkCount);
        }
    }

    private IEnumerator NoDamageBlink(int count)
    {
        for (int i = 0; i < count; i++)
        {
            mAnimation.SetAlpha(i % 2 == 0 ? 0.3f : 1f);
            yield return new WaitForSeconds(0.1f);
        }
        mAnimation.SetAlpha(1);
        NoDamageStatus = false;
    }

    public void PauseAnimation()
    {
        mAnimation.Pause();
    }

    public void ResumeAnimation()
    {
        mAnimation.Resume();
    }

    public void ShowAnimation()
    {
        gameObject.SetActive(true);
        mAnimation.PlayDefault();
    }

    public float GetWidth()
    {
        return Width * Mathf.Abs(transform.localScale.x);
    }

    public float GetHeight()
    {
        return Height * Mathf.Abs(transform.localScale.y);
    }

    public void SetFlag(ActorFlag flag)
    {
        mFlag |= flag;
    }

    public void SetTimeScale(float scale)
    {
        mAnimation.SetTimeScale(scale);
    }

    public float GetTimeLine()
    {
        return mAnimation.GetTimeScale();
    }

    public void PlayTalentMissEffect()
    {
        if (EffectManager.IsInitialized())
        {
            EffectManager.GetSingleton().PlayEffect("talent_miss", mCachedTransform.position + new Vector3(0, GetHeight(), 0));
        }
    }

    /// <summary>
    /// Reads the sound events of the actor's Spine events: "name=event:/path" entries split by ','.
    /// </summary>
    public void ParseEventAfx(string str)
    {
        mEventAfx.Clear();
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] entries = str.Split(',');
        for (int i = 0; i < entries.Length; i++)
        {
            int index = entries[i].IndexOf('=');
            if (index > 0)
            {
                mEventAfx[entries[i].Substring(0, index).Trim()] = entries[i].Substring(index + 1).Trim();
            }
        }
    }

    /// <summary>
    /// The sound event for a Spine event parameter, or an empty string.
    /// </summary>
    public string GetEventAfxName(string param)
    {
        string name;
        if (param != null && mEventAfx.TryGetValue(param, out name))
        {
            return name;
        }
        return string.Empty;
    }
}
