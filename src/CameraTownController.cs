/*
 * Lets the player drag a camera sideways between two x markers, with inertia and parallax.
 * ProcessTouch turns the per-frame pointer movement of Fire1 into mSpeed while held, and starts a
 * DOTween move on release. Update moves the camera by that speed while held, clamps it to
 * LeftPoint and RightPoint, and shifts the middle and far cameras by smaller amounts. meetBorder
 * blocks a release fling toward a limit just hit. MoveTo tweens to a target with input off.
 */
using UnityEngine;
using DG.Tweening;

public class CameraTownController : MonoBehaviour {

    public Transform mCameraXMax;
    public Transform mCmaeraXMin;

    private bool bPress = false;
    private bool bRelease = false;
    private bool bDrag = false;

    private float mSpeed = 0;

    private float mTouchTime = 0;
    private Vector3 mTouchBeganPos = Vector3.zero;

    private Vector3 mTouchEndPos = Vector3.zero;
    private Vector3 mTouchDragPos = Vector3.zero;

    private Vector3 mTouchDragDelta = Vector3.zero;
    private Transform mCachedTransform;

    public Camera mCamera;
    public bool Moveable = true;
    
    private float LeftPoint;
    private float RightPoint;

    private Tweener tweenMove;

    float cameraW;

    /// <summary>
    /// RightPoint subtracts the view width so the view's right edge stops at the max marker,
    /// treating the transform's x as the left edge. These limits are computed only here.
    /// </summary>
    void Start()
    {
        mCachedTransform = transform;
               

        Vector3 leftDownCorner = mCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 rightDownCorner = mCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
        cameraW = rightDownCorner.x - leftDownCorner.x;

        LeftPoint = mCmaeraXMin.position.x;
        RightPoint = mCameraXMax.position.x - cameraW;
    }

    void Update()
    {
        if (!Moveable)
        {
            return;
        }
        // Input is ignored while any main UI panel is open.
        if (!string.IsNullOrEmpty(UIPanelManager.Instance.GetCurMainUIName()))
        {
            return;
        }

        ProcessTouch();
        // A fling that left the limits is stopped and snapped back.
        if (!bPress)
        {
            if (mCachedTransform.position.x > RightPoint)
            {
                mSpeed = 0;
                meetBorder = Border.Right;
                tweenMove = null;
                // Only this camera's tweens are killed before it is clamped back inside the border.
                mCachedTransform.DOKill();
                mCachedTransform.Translate(Vector3.right * (RightPoint - mCachedTransform.position.x));
            }
            else if (mCachedTransform.position.x < LeftPoint)
            {
                mSpeed = 0;
                meetBorder = Border.Left;
                tweenMove = null;
                mCachedTransform.DOKill();
                mCachedTransform.Translate(Vector3.right * (LeftPoint - mCachedTransform.position.x));
            }
            else
            {
                meetBorder = Border.None;
            }
        }
        else
        {//超出范围重置mSpeed
            // While held, the camera moves left by 5% of the last drag delta each frame, so a
            // 40-pixel drag right moves it 2 units left.
            mCachedTransform.Translate(Vector3.left * (mSpeed * 0.05f));

            if (mCachedTransform.position.x > RightPoint)
            {
                meetBorder = Border.Right;
                ResetSpeed();
                mCachedTransform.Translate(Vector3.right * (RightPoint - mCachedTransform.position.x)); ;
            }
            else if (mCachedTransform.position.x < LeftPoint)
            {
                meetBorder = Border.Left;
                ResetSpeed();
                mCachedTransform.Translate(Vector3.right * (LeftPoint - mCachedTransform.position.x));
            }
            else
            {
                meetBorder = Border.None;
            }
        }

        // The middle camera moves a tenth and the far camera a twentieth of the main step. This
        // continues after release while the halved mSpeed stays above 0.1.
        if (Mathf.Abs(mSpeed) > 0.1f)
        {
            CameraManager.GetSingleton().mMiddleCamera.mCameraA.transform.Translate(Vector3.right * (-mSpeed * 0.05f * 0.1f));
            CameraManager.GetSingleton().mFarCamera.mCameraA.transform.Translate(Vector3.right * (-mSpeed * 0.025f * 0.1f));
        }               
    }

    void ResetSpeed()
    {
        mSpeed = 0;
        tweenMove = null;
        mCachedTransform.DOKill();
    }

    private bool ProcessTouch()
    {
        if (Input.GetButtonDown("Fire1") && !bPress)
        {
            bPress = true;
            mTouchBeganPos = Input.mousePosition;
            mTouchEndPos = Vector3.zero;

            bDrag = false;
            mTouchDragPos = Input.mousePosition;
            mTouchDragDelta = Vector3.zero;
            ResetSpeed();
            return true;
        }
        if (Input.GetButton("Fire1") && bPress)
        {
            mTouchTime += Time.deltaTime;
            // A non-zero delta, clamped to ±80 pixels in x, sets the speed. A still pointer resets
            // the speed and kills tweens, so pausing before release gives no fling.
            mTouchDragDelta = Input.mousePosition - mTouchDragPos;
            if (mTouchDragDelta.x > 80)
                mTouchDragDelta.x = 80;
            else if (mTouchDragDelta.x < -80)
                mTouchDragDelta.x = -80;
            if (mTouchDragDelta != Vector3.zero)
            {
                bDrag = true;
                mTouchDragPos = Input.mousePosition;
                mSpeed = mTouchDragDelta.x;
            }
            else
            {
                bDrag = false;
                mTouchDragPos = Input.mousePosition;
                ResetSpeed();
            }
            return true;
        }
        if ((Input.GetButtonUp("Fire1")) && bPress)
        {
            bPress = false;
            mTouchEndPos = Input.mousePosition;

            bDrag = false;
            mTouchDragPos = Vector3.zero;
            mTouchDragDelta = Vector3.zero;

            bRelease = true;
            // Flings only away from a limit, since negative mSpeed moves right. The tween targets
            // x minus mSpeed over 0.5 s: a last delta of 30 flings 30 units left, and mSpeed
            // becomes 15 for parallax.
            if (meetBorder == Border.None || (meetBorder == Border.Left && mSpeed < 0) || (meetBorder == Border.Right && mSpeed > 0))
            {                            
                if (tweenMove == null)
                {
                    tweenMove = mCachedTransform.DOMove(new Vector3(mCachedTransform.position.x - mSpeed, mCachedTransform.position.y, mCachedTransform.position.z), 0.5f).OnComplete(OnMoveComplete);
                }
                else if (tweenMove.IsComplete())
                {
                    tweenMove = mCachedTransform.DOMove(new Vector3(mCachedTransform.position.x - mSpeed, mCachedTransform.position.y, mCachedTransform.position.z), 0.5f).OnComplete(OnMoveComplete);                 
                }
                else
                {
                    tweenMove.ChangeEndValue(new Vector3(mCachedTransform.position.x - mSpeed, mCachedTransform.position.y, mCachedTransform.position.z), 0.5f).OnComplete(OnMoveComplete);                              
                }
                mSpeed = 0.5f * mSpeed;
            }
            else
            {
                mSpeed = 0;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Start reads these markers, so this must be called before Start.
    /// </summary>
    public void SetControlInfor(TileMapMover tilemap)
    {
        mCamera = tilemap.mCameraA.GetComponent<Camera>();
        mCmaeraXMin = tilemap.mCameraA.mMoverTile.m_TileMapLeft;
        mCameraXMax = tilemap.mCameraA.mMoverTile.m_TileMapRight;
    }

    private void OnMoveComplete()
    {
        if (meetBorder != Border.None)
        {
            meetBorder = Border.None;
        }
        tweenMove = null;
        mSpeed = 0;
    }

    Border meetBorder=Border.None;

    /// <summary>
    /// Centres the target, clamped to the limits. With a 20-wide view and a target at x = 50 the
    /// camera goes to 40. If RightPoint is below LeftPoint, LeftPoint wins.
    /// </summary>
    public void MoveTo(Transform target, float duration)
    {
        Moveable = false;
        //看左边限定位置的
        var positionX = target.position.x - cameraW * 0.5f;
        if (positionX > RightPoint)
        {
            positionX = RightPoint;
        }
        if (positionX < LeftPoint)
        {
            positionX = LeftPoint;
        }
    
        tweenMove = mCachedTransform.DOMoveX(positionX, duration).OnComplete(OnAutoMoveComplete);
    }

    void OnAutoMoveComplete()
    {
        if (meetBorder != Border.None)
        {
            meetBorder = Border.None;
        }
        tweenMove = null;
        Moveable = true;
    }

}
