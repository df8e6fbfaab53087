using System.Collections;
using UnityEngine;

/// <summary>
/// The town part of the tutorial, one arrow at a time: after the welcome text, to the town's map
/// button (STEP_2), to the guide's chapter on the map (STEP_3), to the guide's cottage (STEP_4);
/// tapping it starts the guide level (the battle finishes the flow at STEP_5).
/// </summary>
public class UIGuideGameFlow : UIPanelBase
{
    public const string UIName = "UIGuideGameFlow";

    /// <summary>
    /// Set when the guide level is done: the next cottage popup ends that part of the tutorial.
    /// </summary>
    public static bool NewCottageGuideFlag = false;

    public GameObject ArrowMapButton;
    public GameObject ArrowMapStage;
    public GameObject ArrowMapCottage;

    private static UIGuideGameFlow _instance;

    public static UIGuideGameFlow GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public override string GetUIName()
    {
        return UIName;
    }

    public override bool IsMainUI
    {
        get { return false; }
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
        ShowArrow(null);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// The welcome text was read: point at the map button.
    /// </summary>
    public void OnClickNPCTalk()
    {
        if (PlayerGuideManager.GetSingleton().GetGuideFlowStep() == GUIDE_STEP.STEP_1)
        {
            StartCoroutine(NextStep());
        }
    }

    /// <summary>
    /// Moves the flow one step on from where the save says it is.
    /// </summary>
    public IEnumerator NextStep()
    {
        PlayerGuideManager guide = PlayerGuideManager.GetSingleton();
        GUIDE_STEP step = guide.GetGuideFlowStep();
        switch (step)
        {
            case GUIDE_STEP.STEP_1:
                guide.SetGuideFlowStep(GUIDE_STEP.STEP_2);
                ShowArrow(ArrowMapButton);
                break;
            case GUIDE_STEP.STEP_2:
                guide.SetGuideFlowStep(GUIDE_STEP.STEP_3);
                // The map opens this frame; its chapters are there the next one.
                yield return null;
                if (UIMap.IsInitialized())
                {
                    UIMap.GetSingleton().UnLockMaps(false);
                }
                EventLockerManager.GetSingleton().Open(EVENT_ID.MAP_CHAPTER_1);
                ShowArrow(ArrowMapStage);
                break;
            case GUIDE_STEP.STEP_3:
                guide.SetGuideFlowStep(GUIDE_STEP.STEP_4);
                ShowArrow(ArrowMapCottage);
                break;
            case GUIDE_STEP.STEP_4:
                // The guide's cottage was tapped: the town part of the tutorial is over.
                guide.SetGuideFlowState(GUIDE_STATE.Complete);
                ShowArrow(null);
                break;
        }
        yield break;
    }

    private void ShowArrow(GameObject arrow)
    {
        ArrowMapButton.SetActive(arrow == ArrowMapButton);
        ArrowMapStage.SetActive(arrow == ArrowMapStage);
        ArrowMapCottage.SetActive(arrow == ArrowMapCottage);
    }
}
