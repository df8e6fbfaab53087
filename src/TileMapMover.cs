using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One scrolling layer: two cameras take turns over consecutive map segments. The main camera
/// scrolls its segment; when it reaches the end the other camera takes the next segment and becomes
/// main, while the old one scrolls out and parks (CameraMover does the moving).
/// </summary>
public class TileMapMover : MonoBehaviour
{
    public CameraMover mCameraA;
    public CameraMover mCameraB;
    public CameraMover MainCamera;
    public CameraMover OffCamera;
    public CameraMoveStyle moveStyle = CameraMoveStyle.Horiznal;
    public float mMoveSpeed = 4f;
    public float SegmentWidthRatio = 3f;

    private List<GameObject> mSegments = new List<GameObject>();
    private float mViewWidth;
    private float mViewHeight;

    /// <summary>
    /// Makes the two cameras (orthographic, one view of the given size each).
    /// </summary>
    public void Init(float viewWidth, float viewHeight, float speed, float depth)
    {
        mViewWidth = viewWidth;
        mViewHeight = viewHeight;
        mMoveSpeed = speed;
        mCameraA = CreateCamera("CameraA", depth);
        mCameraB = CreateCamera("CameraB", depth - 0.5f);
        mCameraA.OnReachMax += delegate { HandOver(mCameraA); };
        mCameraB.OnReachMax += delegate { HandOver(mCameraB); };
        MainCamera = mCameraA;
        OffCamera = mCameraB;
    }

    private CameraMover CreateCamera(string name, float depth)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = transform;
        obj.transform.position = new Vector3(0, 0, -10);
        Camera cam = obj.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = mViewHeight * 0.5f;
        cam.depth = depth;
        obj.AddComponent<tk2dCamera>();
        CameraMover mover = obj.AddComponent<CameraMover>();
        mover.mOwner = this;
        return mover;
    }

    /// <summary>
    /// Starts the layer at x: the main camera on a new segment there, the other parked before the
    /// next one.
    /// </summary>
    public void StartMove(CameraMoveStyle style, float x, float width)
    {
        moveStyle = style;
        ClearSegments();
        MainCamera = mCameraA;
        OffCamera = mCameraB;
        mCameraA.SetMapSegment(NewSegment(x, width));
        mCameraA.Standby();
        mCameraB.SetMapSegment(NewSegment(x + width, width));
        mCameraB.StandbyPrevious();
        if (style == CameraMoveStyle.None)
        {
            mCameraA.SetState(CameraMoverState.Idle);
        }
    }

    public void Pause()
    {
        mCameraA.Pause();
        mCameraB.Pause();
    }

    public void Resume()
    {
        mCameraA.Resume();
        mCameraB.Resume();
    }

    private void HandOver(CameraMover from)
    {
        CameraMover to = from == mCameraA ? mCameraB : mCameraA;
        TileMapSegment last = from.mMoverTile;
        float width = last.m_TileMapRight.position.x - last.m_TileMapLeft.position.x;
        to.SetMapSegment(NewSegment(last.m_TileMapRight.position.x, width));
        to.Standby();
        OffCamera = from;
    }

    private TileMapSegment NewSegment(float x, float width)
    {
        if (width <= 0)
        {
            width = mViewWidth * SegmentWidthRatio;
        }
        TileMapSegment segment = new TileMapSegment();
        segment.m_MoverStyle = moveStyle;
        segment.m_Speed = mMoveSpeed;
        Transform root = new GameObject("Segment").transform;
        root.parent = transform;
        root.position = new Vector3(x, 0, 0);
        segment.m_TileMapLeft = Marker(root, "Left", 0, 0);
        segment.m_TileMapBottom = Marker(root, "Bottom", 0, 0);
        segment.m_TileMapRight = Marker(root, "Right", width, 0);
        segment.m_TileMapTop = Marker(root, "Top", 0, mViewHeight);
        segment.m_StepPoint = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            segment.m_StepPoint.Add(Marker(root, "Step" + i, 0, mViewHeight * i * 0.5f));
        }
        mSegments.Add(root.gameObject);
        // Only the segments the two cameras stand on are kept.
        while (mSegments.Count > 3)
        {
            Destroy(mSegments[0]);
            mSegments.RemoveAt(0);
        }
        return segment;
    }

    private Transform Marker(Transform root, string name, float x, float y)
    {
        Transform marker = new GameObject(name).transform;
        marker.parent = root;
        marker.localPosition = new Vector3(x, y, 0);
        return marker;
    }

    private void ClearSegments()
    {
        for (int i = 0; i < mSegments.Count; i++)
        {
            if (mSegments[i] != null)
            {
                Destroy(mSegments[i]);
            }
        }
        mSegments.Clear();
    }
}
