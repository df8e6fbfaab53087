/*
 * Moves one tk2d camera across a TileMapSegment and reports when it reaches the segment's ends.
 * Standby and StandbyPrevious place the camera at the segment's start or one view before it, and
 * pick the min and max markers. SetState starts motion, which LateUpdate applies each frame
 * according to mState. Horizontal, Pingpong and Vertical styles translate by the signed speed
 * times frame time, while StepByStep tweens with iTween to one m_StepPoint entry per Move call and
 * uses OnMoveEnd as the completion callback. Reaching a marker switches to ReachMove and raises
 * OnReachMax or OnReachMin; the camera then moves on to PreMove, which parks it again, and the
 * owner TileMapMover sets the style and tracks which camera is main.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraMover : MonoBehaviour
{
    #region variables

    public delegate void OnReachMaxHandler();

    public delegate void OnReachMinHandler();

    public delegate void OnReachLashStepHandler();

    private tk2dCamera mCamera;

    private Transform mCachedTransform;

    /// <summary>
    /// World size of the view, measured in Awake. The edge checks treat the transform's x as the
    /// view's left edge and its y as its top edge, so they add the width or subtract the height to
    /// find the far edge.
    /// </summary>
    private float mCameraWidth;
    private float mCameraHeight;

    public TileMapMover mOwner;

    /// <summary>
    /// Set by Standby or StandbyPrevious for the current style and read by the per-frame checks, so
    /// one of those must run before the camera moves.
    /// </summary>
    private Transform mMoverMax;

    private Transform mMoverMin;

    public TileMapSegment mMoverTile;

    //Move Step by Step pass path.
    private List<Vector3> mMovePaths;

    //Horizontal Move
    private float mHoriSpeed;

    private float mHoriSpeedPrev;

    /// <summary>
    /// Per-frame offset reused from frame to frame: horizontal styles write only x, and the
    /// vertical style writes only y.
    /// </summary>
    private Vector3 mMoveDistance;

    //move step info
    public int m_CurrentSubIndex;

    /// <summary>
    /// Latch so OnReachLastStep fires once per pass; it is cleared on any frame when the step index
    /// is not on the last point.
    /// </summary>
    private bool mLastStepReached;

    //camera state
    private CameraMoverState mState;

    /// <summary>
    /// SetState assigns this at its end, so inside SetState it still holds the state that came
    /// before the current one.
    /// </summary>
    private CameraMoverState mStatePrev;

    //iTween ease type
    public iTween.EaseType type = iTween.EaseType.easeInOutCirc;

    #endregion

    #region event handler

    public event OnReachMaxHandler OnReachMax;

    public event OnReachMinHandler OnReachMin;

    public event OnReachLashStepHandler OnReachLastStep;
    #endregion

    #region public interface

    /// <summary>
    /// Converts viewport corners (0,0), (1,0) and (0,1) at distance -10 to world points. The width
    /// is the x span of the bottom edge and the height is the y span of the left edge.
    /// </summary>
    void Awake()
    {
        mMovePaths = new List<Vector3>();
        mCamera = GetComponent<tk2dCamera>();
        mCachedTransform = transform;
        Vector3 leftDownCorner = mCamera.ScreenCamera.ViewportToWorldPoint(new Vector3(0, 0, -10));
        Vector3 rightDownCorner = mCamera.ScreenCamera.ViewportToWorldPoint(new Vector3(1, 0, -10));
        mCameraWidth = rightDownCorner.x - leftDownCorner.x;

        Vector3 leftUpCorner = mCamera.ScreenCamera.ViewportToWorldPoint(new Vector3(0, 1, -10));
        Vector3 leftDownCorner2 = mCamera.ScreenCamera.ViewportToWorldPoint(new Vector3(0, 0, -10));
        mCameraHeight = leftUpCorner.y - leftDownCorner2.y;
    }

    public void SetSpeed(float _speed)
    {
        // The previous speed is kept so Resume can restore it after Pause sets zero.
        mHoriSpeedPrev = mHoriSpeed;
        mHoriSpeed = _speed;
    }

    public void Pause()
    {
        // A camera already stopped keeps the speed it had, so a second Pause doesn't lose it.
        if (mHoriSpeed != 0)
        {
            SetSpeed(0);
        }
    }

    public void Resume()
    {
        SetSpeed(mHoriSpeedPrev);
    }

    /// <summary>
    /// Runs after every Update, so the movement for a frame is applied once, after other scripts
    /// have updated.
    /// </summary>
    void LateUpdate()
    {
        UpdateCameraMove();
    }

    /// <summary>
    /// Acts on Idle, Move and PreMove, then records the change. ReachMove only changes the recorded
    /// state, which UpdateCameraMove handles on later frames.
    /// </summary>
    public void SetState(CameraMoverState _state, params object[] param)
    {
        switch (_state)
        {
            case CameraMoverState.Idle:
                SetIdle();
                break;
            case CameraMoverState.Move:
                // Coming from PreMove or Idle, the owner makes this camera its main one, and the
                // step-by-step depth swap below reads that.
                if (mStatePrev == CameraMoverState.PreMove
                    || mStatePrev == CameraMoverState.Idle)
                {
                    mOwner.MainCamera = this;
                }
                if (mOwner.moveStyle == CameraMoveStyle.StepByStep)
                {
                    // The index is 1 here, for example, after StandbyPrevious set it to 0 and one
                    // Move ran. This camera is then drawn over OffCamera, and OffCamera starts
                    // moving too.
                    if (m_CurrentSubIndex == 1)
                    {
                        mOwner.MainCamera.GetCamera().ScreenCamera.depth = 5;
                        mOwner.OffCamera.GetCamera().ScreenCamera.depth = 4;
                        mOwner.OffCamera.SetState(CameraMoverState.Move);                       
                    }
                    mMovePaths.Clear();
                    // Past the last point the index wraps to 1. The index-1 check above has
                    // already run, so a wrap does not repeat the depth swap.
                    if (m_CurrentSubIndex >= mMoverTile.m_StepPoint.Count)
                    {
                        m_CurrentSubIndex = 1;
                    }
                    var stepPoint = mMoverTile.m_StepPoint[m_CurrentSubIndex];

                    
                    // The path holds the same target twice, so the tween goes straight to that
                    // point and keeps the camera's own z.
                    mMovePaths.Add(new Vector3(stepPoint.position.x, stepPoint.position.y, mCachedTransform.position.z));
                    mMovePaths.Add(new Vector3(stepPoint.position.x, stepPoint.position.y, mCachedTransform.position.z));

                    // Tweens for one second and calls OnMoveEnd on this object when done;
                    // afterwards the index names the next point. With five points and Standby's
                    // start of 2, Move calls target points 2, 3 and 4. After the second call the
                    // index is 4, which equals count - 1, so OnReachMax fires if anyone listens.
                    iTween.MoveTo(gameObject, iTween.Hash("path", mMovePaths.ToArray(), "time", 1, "easeType", type, "oncomplete", "OnMoveEnd"));
                    m_CurrentSubIndex++;
                    if (m_CurrentSubIndex == (mMoverTile.m_StepPoint.Count - 1))
                    {
                        if (OnReachMax != null && OnReachMax.GetInvocationList().Length > 0)
                        {
                            ReachMax();
                        }
                    }
                }
                else
                {
                    //获取速度参数
                    if (param.Length > 0)
                    {
                        // param[0] must be a boxed float, because unboxing another numeric type
                        // throws InvalidCastException. Its sign picks the direction.
                        SetSpeed((float)param[0]);
                    }
                    else
                    {
                        SetSpeed(mOwner.mMoveSpeed);
                    }

                }
                break;
            // StandbyPrevious calls SetState(Idle) inside this call, so after the outer assignment
            // mStatePrev is Idle and mState is PreMove.
            case CameraMoverState.PreMove:
                SetIdle();
                StandbyPrevious();
                break;
            default:
                break;
        }
        mStatePrev = mState;
        mState = _state;
    }

    /// <summary>
    /// Step-by-step cameras stop their iTween. Other styles drop the speed to zero, which stores
    /// the old speed so Resume can restart it; with no owner the speed path is taken.
    /// </summary>
    public void SetIdle()
    {
        if (mOwner != null && mOwner.moveStyle == CameraMoveStyle.StepByStep)
        {
            iTween.Stop(gameObject);
        }
        else
        {
            SetSpeed(0);
        }
    }

    public bool IsOnState(CameraMoverState state)
    {
        return mState == state;
    }

    /// <summary>
    /// Keeps the current z. A duration of exactly 0 jumps to the position; any other value tweens
    /// linearly for that many seconds.
    /// </summary>
    public void SetFixedPosition(float x, float y, float duration = 0)
    {
        Vector3 position = new Vector3(x, y, mCachedTransform.position.z);
        if (duration == 0)
        {
            mCachedTransform.position = position;
        }
        else
        {
            iTween.MoveTo(mCachedTransform.gameObject, iTween.Hash("position", position, "time", duration, "EaseType", "linear"));
        }
    }

    private void UpdateCameraMove()
    {
        // Speed-driven styles do nothing at zero speed. StepByStep is moved by iTween, so its
        // marker checks still run. PreMove has no case, so the camera stays still in that state.
        if (mHoriSpeed == 0 && mOwner.moveStyle != CameraMoveStyle.StepByStep)
        {
            return;
        }

        switch (mState)
        {
            case CameraMoverState.Idle:
                break;
            case CameraMoverState.Move:
                ProcesCameraMove();
                break;
            case CameraMoverState.ReachMove:
                ProcesCameraMoveReach();
                break;
        }
    }

    /// <summary>
    /// Abs makes the direction independent of the sign of mMoveSpeed: forward is positive and back
    /// is negative.
    /// </summary>
    public void MoveForward()
    {
        SetState(CameraMoverState.Move, Mathf.Abs(mOwner.mMoveSpeed));
    }

    public void PreActive()
    {
        mCamera.gameObject.SetActive(true);
    }

    public void MoveBack()
    {
        SetState(CameraMoverState.Move, -1 * Mathf.Abs(mOwner.mMoveSpeed));
    }

    /// <summary>
    /// Set to initial state of camera active.
    /// </summary>
    public void Standby()
    {
        // Does nothing without an owner. Moving styles start moving at once, while StepByStep and
        // None wait for a later SetState.
        if (mOwner == null)
        {
            return;
        }
        switch (mOwner.moveStyle)
        {
            case CameraMoveStyle.Horiznal:
            case CameraMoveStyle.Pingpong:
                SetState(CameraMoverState.Move);
                mMoverMax = mMoverTile.m_TileMapRight;
                mMoverMin = mMoverTile.m_TileMapLeft;
                mCachedTransform.position = new Vector3(mMoverMin.position.x, mMoverMin.position.y, mCachedTransform.position.z);
                break;
            case CameraMoveStyle.Vertical:
                SetState(CameraMoverState.Move);
                mMoverMax = mMoverTile.m_TileMapTop;
                mMoverMin = mMoverTile.m_TileMapBottom;
                mCachedTransform.position = new Vector3(mMoverMin.position.x, mMoverMin.position.y, mCachedTransform.position.z);
                break;
            case CameraMoveStyle.StepByStep:
                // Starts at step index 2 with y at step point 1, so the segment needs at least two
                // step points; the first SetState(Move) then targets point 2.
                m_CurrentSubIndex = 2;
                mMoverMax = mMoverTile.m_TileMapTop;
                mMoverMin = mMoverTile.m_TileMapBottom;
                mCachedTransform.position = new Vector3(mMoverMin.position.x, mMoverTile.m_StepPoint[1].position.y, mCachedTransform.position.z);
                break;
            case CameraMoveStyle.None:
                mMoverMax = mMoverTile.m_TileMapRight;
                mMoverMin = mMoverTile.m_TileMapLeft;
                SetState(CameraMoverState.Idle);
                mCachedTransform.position = new Vector3(mMoverMin.position.x, mMoverMin.position.y, mCachedTransform.position.z);
                break;
        }
    }

    /// <summary>
    /// To fit camera preloading.
    /// </summary>
    public void StandbyPrevious()
    {
        // Stops the camera first, then parks it one full view left of the min marker, or one view
        // below it for the vertical and step styles. CameraMoveStyle.None has no case and leaves
        // the position alone.
        SetState(CameraMoverState.Idle);
        switch (mOwner.moveStyle)
        {
            case CameraMoveStyle.Horiznal:
            case CameraMoveStyle.Pingpong:
                mMoverMax = mMoverTile.m_TileMapRight;
                mMoverMin = mMoverTile.m_TileMapLeft;
                // With a view 10 wide and the left marker at x = 50, the camera waits at x = 40,
                // so its right edge touches the marker.
                mCachedTransform.position = new Vector3(mMoverMin.position.x - mCameraWidth, mMoverMin.position.y, mCachedTransform.position.z);
                break;
            case CameraMoveStyle.Vertical:
                mMoverMax = mMoverTile.m_TileMapTop;
                mMoverMin = mMoverTile.m_TileMapBottom;
                mCachedTransform.position = new Vector3(mMoverMin.position.x, mMoverMin.position.y - mCameraHeight, mCachedTransform.position.z);
                break;
            case CameraMoveStyle.StepByStep:
                mMoverMax = mMoverTile.m_TileMapTop;
                mMoverMin = mMoverTile.m_TileMapBottom;
                mCachedTransform.position = new Vector3(mMoverMin.position.x, mMoverMin.position.y - mCameraHeight, mCachedTransform.position.z);
                m_CurrentSubIndex = 0;
                break;
        }
    }

    public void SetMapSegment(TileMapSegment map)
    {
        // A null segment keeps the current one.
        if (map != null)
        {
            mMoverTile = map;
        }
    }

    public void ReachMax()
    {
        // Invoking an event with no subscribers throws NullReferenceException, which is why the
        // callers in this class check the invocation list first.
        OnReachMax();
    }

    public void ReachMin()
    {
        OnReachMin();
    }
    

    public tk2dCamera GetCamera()
    {
        return mCamera;
    }
    #endregion

    #region private utilities

    /// <summary>
    /// Moves the camera one frame and raises a reach event when it crosses a marker while heading
    /// toward it. The state becomes ReachMove before the event fires, so handlers see it; with no
    /// listener the camera stays in Move and keeps going.
    /// </summary>
    private void ProcesCameraMove()
    {
        switch (mOwner.moveStyle)
        {
            case CameraMoveStyle.Horiznal:
            case CameraMoveStyle.Pingpong:
                mMoveDistance.x = mHoriSpeed * Time.deltaTime;
                mCachedTransform.Translate(mMoveDistance);
                // Moving left past the min marker reaches min. Moving right, the view's right edge
                // at or beyond max reaches max: with width 10 and max at 100, x = 90.2 triggers
                // it.
                if (mCachedTransform.position.x < mMoverMin.position.x
                    && mHoriSpeed < 0)
                {
                    if (OnReachMin != null && OnReachMin.GetInvocationList().Length > 0)
                    {
                        SetState(CameraMoverState.ReachMove);
                        ReachMin();
                    }
                }
                if ((mCachedTransform.position.x + mCameraWidth) >= mMoverMax.position.x
                    && mHoriSpeed > 0)
                {
                    if (OnReachMax != null && OnReachMax.GetInvocationList().Length > 0)
                    {
                        SetState(CameraMoverState.ReachMove);
                        ReachMax();
                    }
                }
                break;

            case CameraMoveStyle.Vertical:
                // Negated so that positive speed lowers y. Min is hit moving up past the min
                // marker; max is hit moving down once the view's bottom, y minus height, reaches
                // the max marker.
                mMoveDistance.y = -1 * mHoriSpeed * Time.deltaTime;
                mCachedTransform.Translate(mMoveDistance);
                if (mCachedTransform.position.y > mMoverMin.position.y
                    && mHoriSpeed < 0)
                {
                    if (OnReachMin != null && OnReachMin.GetInvocationList().Length > 0)
                    {
                        SetState(CameraMoverState.ReachMove);
                        ReachMin();
                    }
                }
                if ((mCachedTransform.position.y - mCameraHeight) <= mMoverMax.position.y
                    && mHoriSpeed > 0)
                {
                    if (OnReachMax != null && OnReachMax.GetInvocationList().Length > 0)
                    {
                        SetState(CameraMoverState.ReachMove);
                        ReachMax();
                    }
                }
                break;
            case CameraMoveStyle.StepByStep:
                if (m_CurrentSubIndex == mMoverTile.m_StepPoint.Count - 1)
                {
                    // The last step fires once, when the camera has climbed to the step point
                    // before the last index.
                    if (!mLastStepReached && mCachedTransform.position.y >= mMoverTile.m_StepPoint[m_CurrentSubIndex - 1].position.y)
                    {
                        mLastStepReached = true;
                        if (OnReachLastStep != null && OnReachLastStep.GetInvocationList().Length > 0)
                        {
                            OnReachLastStep();
                        }
                    }
                }
                else
                {
                    mLastStepReached = false;
                }
                // Below the bottom marker the camera reports min, as the other styles do.
                if (mCachedTransform.position.y < mMoverMin.position.y)
                {
                    if (OnReachMin != null && OnReachMin.GetInvocationList().Length > 0)
                    {
                        SetState(CameraMoverState.ReachMove);
                        ReachMin();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After a reach event the camera keeps its speed until the transform itself passes the max
    /// marker, then enters PreMove to idle and park. Continuing the example, a view that triggered
    /// at x = 90 scrolls on to x = 100. StepByStep enters PreMove on the next frame.
    /// </summary>
    private void ProcesCameraMoveReach()
    {
        switch (mOwner.moveStyle)
        {
            case CameraMoveStyle.Horiznal:
            case CameraMoveStyle.Pingpong:
                mMoveDistance.x = mHoriSpeed * Time.deltaTime;
                mCachedTransform.Translate(mMoveDistance);
                if (mCachedTransform.position.x >= mMoverMax.position.x)
                {
                    SetState(CameraMoverState.PreMove);
                }
                break;
            case CameraMoveStyle.Vertical:
                mMoveDistance.y = -1 * mHoriSpeed * Time.deltaTime;
                mCachedTransform.Translate(mMoveDistance);
                // Down through the segment until the view's top passes the max marker.
                if (mCachedTransform.position.y <= mMoverMax.position.y)
                {
                    SetState(CameraMoverState.PreMove);
                }
                break;
            case CameraMoveStyle.StepByStep:
                SetState(CameraMoverState.PreMove);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called by name when a step tween ends. When the index equals the point count, the finished
    /// tween went to the last point, so the camera enters ReachMove. CameraMoveEnd is posted after
    /// every step.
    /// </summary>
    void OnMoveEnd()
    {
        if (m_CurrentSubIndex == mMoverTile.m_StepPoint.Count)
        {
            SetState(CameraMoverState.ReachMove);
        }
        MessageDispatcher.PostMessage(RSMessageType.CameraMoveEnd);
    }
    #endregion
}
