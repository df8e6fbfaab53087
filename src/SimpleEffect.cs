using UnityEngine;

/// <summary>
/// A plain animated effect (a tutorial hand, a hit spark): DefaultAction plays the animation named
/// in param[0], looping when param[1] is true; a one-shot that ends hides the effect when asked.
/// </summary>
public class SimpleEffect : Actor
{
    public bool HideOnOver = false;

    public void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, 1);
    }

    public override bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
    {
        base.SetState(_state, _subState, forceSet, param);
        switch (_state)
        {
            case EnumActorState.DefaultAction:
            case EnumActorState.Action:
                if (param.Length > 0)
                {
                    bool loop = param.Length > 1 && (bool)param[1];
                    mAnimation.SetAnimation((string)param[0], loop, true);
                }
                break;
        }
        return true;
    }

    public void Play(string aniName, bool hideOnOver)
    {
        HideOnOver = hideOnOver;
        gameObject.SetActive(true);
        SetState(EnumActorState.Action, EnumActorSubState.None, true, aniName, false);
    }

    void Update()
    {
        if (HideOnOver && mState.State == EnumActorState.Action && mAnimation.IsAnimationOver())
        {
            HideOnOver = false;
            Destroy(gameObject);
        }
    }
}
