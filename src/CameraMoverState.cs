/// <summary>
/// Named states for camera movement, plus which border side is meant.
/// </summary>
public enum CameraMoverState
{
    Idle,
    Move,
    ReachMove,
    PreMove,
}

public enum CameraState
{
    CameraState_Idle,
    CameraState_Move,
    /// <summary>
    /// ResumeCameraMove acts only from this state and always returns to CameraState_Move.
    /// </summary>
    CameraState_Pause,
}

public enum Border
{
    None,
    Left,
    Right,
}
