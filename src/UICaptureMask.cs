/*
 * A dialog whose one behavior is replaying its mask tween from the beginning each time it is
 * enabled; the tween is reset first so it never resumes from its end. It exposes itself through a
 * static instance that is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class UICaptureMask : UIDialogBase
{
    public const string UIName = "UICaptureMask";

    public UITweener TweenerMask;

    private static UICaptureMask _instance;

    public override string GetUIName()
    {
        return "UICaptureMask";
    }

    public static UICaptureMask GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        TweenerMask.ResetToBeginning();
        TweenerMask.PlayForward();
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
