/// <summary>
/// Tutorial steps; the order matters (GuideEnd and IsGuideFlowEnd compare them). The town flow
/// ends at STEP_5.
/// </summary>
public enum GUIDE_STEP
{
    NONE = 0,
    STEP_1 = 1,
    STEP_2 = 2,
    STEP_3 = 3,
    STEP_4 = 4,
    STEP_5 = 5,
    STEP_6 = 6,
    STEP_7 = 7,
    STEP_8 = 8,
    GUIDE_FLOW_END = STEP_5,
}

public enum GUIDE_STATE
{
    None,
    Running,
    Complete,
}

public enum DIALOG_TYPE
{
    NONE,
    LEFT_ARROW,
    RIGHT_ARROW,
    CLICK_ARROW,
}
