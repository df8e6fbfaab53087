using UnityEngine;
using Spine.Unity;

/// <summary>
/// An actor's animation player over its Spine skeleton: one action at a time on track 0, and a
/// default loop (idle or walk, the continuous action) that comes back when a one-shot action ends.
/// </summary>
public class ActorAnimation : MonoBehaviour
{
    public string DefaultIdle = "idle";
    public string[] DefaultLayerAnim = new string[] { "walk" };
    public string DefaultAppearAnim = "appear";
    public string DefaultJumpAction = "jump";
    public string[] DefaultAttackAnimStart = new string[] { "attack" };
    public string[] DefaultContinuousAnim = new string[] { "attack_1", "attack_2", "attack_3", "attack_4" };
    public string defaultDefence = "defense";
    public string defaultDefenceSuccess = "defense_success";
    public string defaultFailAnim = "fail";

    // Events keyed on the skeleton's animations, "animation:time:event" (the event named like
    // "Event_Afx:freeze2"); lengths "animation:time" set an animation's duration.
    public string[] AnimationEvents = new string[0];
    public string[] AnimationLengths = new string[0];

    [HideInInspector]
    public Actor mOwner;

    private SkeletonAnimation mSkeleton;
    private Spine.TrackEntry mCurrent;
    private string mDefaultAnimation;
    private CONTINUOUS_ACTION mContinuousAction = CONTINUOUS_ACTION.WALK;
    private bool mOver = true;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (mSkeleton != null)
        {
            return;
        }
        mSkeleton = GetComponent<SkeletonAnimation>();
        if (mSkeleton == null)
        {
            mSkeleton = gameObject.AddComponent<SkeletonAnimation>();
        }
        mSkeleton.AnimationState.Complete += OnComplete;
        mSkeleton.AnimationState.Event += OnEvent;
        Spine.SkeletonData data = mSkeleton.Skeleton.Data;
        for (int i = 0; i < AnimationLengths.Length; i++)
        {
            string[] parts = AnimationLengths[i].Split(':');
            data.FindAnimation(parts[0]).Duration = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
        }
        for (int i = 0; i < AnimationEvents.Length; i++)
        {
            string[] parts = AnimationEvents[i].Split(new char[] { ':' }, 3);
            float time = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
            data.FindAnimation(parts[0]).Events.Add(new Spine.Event(time, new Spine.EventData(parts[2])));
        }
    }

    public SkeletonAnimation Skeleton
    {
        get { Init(); return mSkeleton; }
    }

    /// <summary>
    /// Plays an animation now. A one-shot is over at its end, then the default loop comes back.
    /// Without force, the same one-shot still running is not restarted.
    /// </summary>
    public void SetAnimation(string aniName, bool loop, bool force = false)
    {
        Init();
        if (string.IsNullOrEmpty(aniName))
        {
            return;
        }
        if (!force && !loop && !mOver && mCurrent != null && mCurrent.Animation.Name == aniName)
        {
            return;
        }
        mOver = false;
        mCurrent = mSkeleton.AnimationState.SetAnimation(0, aniName, loop);
    }

    /// <summary>
    /// Sets the loop played between actions; it starts at once when asked, or when nothing else runs.
    /// </summary>
    public void SetDefaultAnimation(string aniName, bool playNow = false)
    {
        mDefaultAnimation = aniName;
        if (playNow || mOver || mCurrent == null || mCurrent.Loop)
        {
            PlayDefault();
        }
    }

    public string GetDefaultAnimation()
    {
        return mDefaultAnimation;
    }

    public void PlayDefault()
    {
        Init();
        if (string.IsNullOrEmpty(mDefaultAnimation))
        {
            return;
        }
        bool over = mOver;
        if (mCurrent == null || mCurrent.Animation.Name != mDefaultAnimation || !mCurrent.Loop)
        {
            mCurrent = mSkeleton.AnimationState.SetAnimation(0, mDefaultAnimation, true);
        }
        mOver = over || mCurrent.Loop;
    }

    public void SetContinuousAction(CONTINUOUS_ACTION action)
    {
        mContinuousAction = action;
    }

    /// <summary>
    /// Makes the continuous action (idle or walk) the default loop after the current action.
    /// </summary>
    public void SetUpDefaultContinuousAction()
    {
        mDefaultAnimation = mContinuousAction == CONTINUOUS_ACTION.IDLE ? DefaultIdle : DefaultLayerAnim[0];
        if (mOver)
        {
            PlayDefault();
        }
    }

    /// <summary>
    /// Drops the running action, so a new one starts clean.
    /// </summary>
    public void CleanContinousAnim()
    {
        Init();
        if (mCurrent != null && !mCurrent.Loop)
        {
            mSkeleton.AnimationState.ClearTrack(0);
            mCurrent = null;
            mOver = true;
        }
    }

    public bool IsAnimationOver()
    {
        return mOver;
    }

    public void SetTimeScale(float scale)
    {
        Skeleton.timeScale = scale;
    }

    public float GetTimeScale()
    {
        return Skeleton.timeScale;
    }

    public void Pause()
    {
        Skeleton.AnimationState.TimeScale = 0;
    }

    public void Resume()
    {
        Skeleton.AnimationState.TimeScale = 1;
    }

    public void SetAlpha(float alpha)
    {
        Skeleton.Skeleton.A = alpha;
    }

    private void OnComplete(Spine.TrackEntry entry)
    {
        if (entry != mCurrent)
        {
            return;
        }
        mOver = true;
        // The fall holds its last pose; other one-shots go back to the loop.
        if (!entry.Loop && entry.Animation.Name != defaultFailAnim)
        {
            PlayDefault();
        }
    }

    private void OnEvent(Spine.TrackEntry entry, Spine.Event e)
    {
        if (mOwner != null)
        {
            mOwner.ProcessSpineEvent(e);
        }
    }
}
