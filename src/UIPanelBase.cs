using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every panel UIPanelManager opens by name: the open animations, the focus notice when a
/// panel opens above or closes, and the event-lock check for its buttons.
/// </summary>
public abstract class UIPanelBase : MonoBehaviour
{
    /// <summary>
    /// Tweens played forward from the start each time the panel opens.
    /// </summary>
    public List<UITweener> OpenAnims = new List<UITweener>();

    private UIPanelState mState = UIPanelState.Closed;

    public UIPanelState State
    {
        get { return mState; }
    }

    /// <summary>
    /// The name the panel is opened and closed by.
    /// </summary>
    public abstract string GetUIName();

    /// <summary>
    /// A main panel covers the town: while one is open the town camera does not drag.
    /// </summary>
    public virtual bool IsMainUI
    {
        get { return true; }
    }

    protected void Awake()
    {
        mState = UIPanelState.Closed;
    }

    public virtual void Close()
    {
        UIPanelManager.Instance.CloseUI(GetUIName());
    }

    /// <summary>
    /// Told when this panel gets the focus (it opened, or the one above it closed) or loses it to a
    /// panel opened above; ui is the panel that opened or closed.
    /// </summary>
    public virtual void OnFocusStateChange(bool gotFocus, UIPanelBase ui)
    {
    }

    protected virtual void OnPlayOpenAnimBegine()
    {
    }

    /// <summary>
    /// A panel kept hidden (preloaded, or closed) still runs what its callers start on it, on the
    /// panel manager: GameLoading starts the guide arrow's gift bag on the preloaded map.
    /// </summary>
    public new Coroutine StartCoroutine(IEnumerator routine)
    {
        return gameObject.activeInHierarchy ? base.StartCoroutine(routine) : UIPanelManager.Instance.StartCoroutine(routine);
    }

    public bool IsOpen(EVENT_ID id)
    {
        return EventLockerManager.GetSingleton().IsOpen(id);
    }

    /// <summary>
    /// Takes the panel off the manager's lists when it is destroyed.
    /// </summary>
    protected void Destroy()
    {
        if (UIPanelManager.Instance != null)
        {
            UIPanelManager.Instance.Forget(this);
        }
    }

    internal void PlayOpenAnim()
    {
        mState = UIPanelState.Opening;
        OnPlayOpenAnimBegine();
        for (int i = 0; i < OpenAnims.Count; i++)
        {
            if (OpenAnims[i] != null)
            {
                OpenAnims[i].ResetToBeginning();
                OpenAnims[i].PlayForward();
            }
        }
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(WaitOpenAnims());
        }
        else
        {
            mState = UIPanelState.Opened;
        }
    }

    internal void SetClosed()
    {
        mState = UIPanelState.Closed;
    }

    private IEnumerator WaitOpenAnims()
    {
        while (IsAnyOpenAnimPlaying())
        {
            yield return null;
        }
        if (mState == UIPanelState.Opening)
        {
            mState = UIPanelState.Opened;
        }
    }

    private bool IsAnyOpenAnimPlaying()
    {
        for (int i = 0; i < OpenAnims.Count; i++)
        {
            UITweener tw = OpenAnims[i];
            if (tw != null && tw.enabled && tw.style == UITweener.Style.Once && tw.gameObject.activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }
}
