using UnityEngine;

/// <summary>
/// The cameras: the actor camera (main camera of the battle, fixed over the actors' stage) and the
/// three scrolling map layers (fore, middle, far) that give the run its parallax; in the town the
/// fore layer is dragged by hand (CameraTownController). Made on first use as plain objects.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public const float PIXELS_PER_UNIT = 20f;
    public const float FORE_SPEED = 8f;
    public const float TOWN_WIDTH = 200f;

    private static CameraManager _instance;

    [HideInInspector]
    public TileMapMover mForeCamera;
    [HideInInspector]
    public TileMapMover mMiddleCamera;
    [HideInInspector]
    public TileMapMover mFarCamera;
    [HideInInspector]
    public Camera mActorCamera;
    [HideInInspector]
    public CameraEffect mCameraEffect;

    public Rect ActorCameraRect;

    private CameraState mState = CameraState.CameraState_Idle;
    private CameraTownController mTownController;
    private bool mTown = false;
    private float mActorCameraSize;

    public static CameraManager GetSingleton()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject("CameraManager");
            DontDestroyOnLoad(obj);
            obj.AddComponent<CameraManager>();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        float width = Screen.width / PIXELS_PER_UNIT;
        float height = Screen.height / PIXELS_PER_UNIT;
        ActorCameraRect = new Rect(0, 0, width, height);
        mActorCameraSize = height * 0.5f;

        GameObject actor = new GameObject("ActorCamera");
        actor.tag = "MainCamera";
        actor.transform.parent = transform;
        mActorCamera = actor.AddComponent<Camera>();
        mActorCamera.orthographic = true;
        mActorCamera.orthographicSize = mActorCameraSize;
        mActorCamera.depth = GameDefine.DEPTH_CAMERA_DEFAULT;
        actor.AddComponent<CameraAdapter>();
        mCameraEffect = actor.AddComponent<CameraEffect>();
        mCameraEffect.mAnim = actor.AddComponent<TweenOnRenderImage>();
        EventDelegate.Add(mCameraEffect.mAnim.onFinished, mCameraEffect.CameraEffectPlayOver);
        mCameraEffect.mAnim.enabled = false;
        mCameraEffect.enabled = false;
        ResetActorCamera();

        mForeCamera = CreateLayer("ForeCamera", width, height, FORE_SPEED, 3);
        mMiddleCamera = CreateLayer("MiddleCamera", width, height, FORE_SPEED * 0.1f, 2);
        mFarCamera = CreateLayer("FarCamera", width, height, FORE_SPEED * 0.05f, 1);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    private TileMapMover CreateLayer(string name, float width, float height, float speed, float depth)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = transform;
        TileMapMover mover = obj.AddComponent<TileMapMover>();
        mover.Init(width, height, speed, depth);
        return mover;
    }

    private void ResetActorCamera()
    {
        mActorCamera.transform.parent = transform;
        mActorCamera.transform.position = new Vector3(ActorCameraRect.center.x, ActorCameraRect.center.y, -10);
        mActorCamera.orthographicSize = mActorCameraSize;
    }

    /// <summary>
    /// The town: the fore layer stands on the town map and is dragged by hand.
    /// </summary>
    public void SetTownCamera()
    {
        mTown = true;
        mTownController = mForeCamera.mCameraA.GetComponent<CameraTownController>();
        if (mTownController == null)
        {
            mTownController = mForeCamera.mCameraA.gameObject.AddComponent<CameraTownController>();
        }
        mTownController.enabled = true;
        // A new town: drags work until the tutorial locks them.
        mTownController.Moveable = true;
    }

    /// <summary>
    /// Starts the cameras of the scene: in the town the layers stand on the town map; in a battle
    /// they scroll, and the actor camera is back over the stage.
    /// </summary>
    public void Start()
    {
        if (BeatManager.IsInitialized())
        {
            mTown = false;
        }
        else if (!mTown)
        {
            // Neither a town nor a battle yet (the start screen).
            return;
        }
        if (mTown)
        {
            mForeCamera.StartMove(CameraMoveStyle.None, 0, TOWN_WIDTH);
            mMiddleCamera.StartMove(CameraMoveStyle.None, 0, TOWN_WIDTH);
            mFarCamera.StartMove(CameraMoveStyle.None, 0, TOWN_WIDTH);
            mTownController.SetControlInfor(mForeCamera);
            mState = CameraState.CameraState_Idle;
            return;
        }
        if (mTownController != null)
        {
            mTownController.enabled = false;
        }
        ResetActorCamera();
        // A tower-defence level is fought in one place; the others run.
        CameraMoveStyle style = BattleManager.GetSingleton().CottageBattleState == BattleState.TD ? CameraMoveStyle.None : CameraMoveStyle.Horiznal;
        mForeCamera.StartMove(style, 0, 0);
        mMiddleCamera.StartMove(style, 0, 0);
        mFarCamera.StartMove(style, 0, 0);
        mState = style == CameraMoveStyle.None ? CameraState.CameraState_Idle : CameraState.CameraState_Move;
    }

    public CameraState GetCameraState()
    {
        return mState;
    }

    public void SetCameraState(CameraState state)
    {
        if (state == CameraState.CameraState_Pause)
        {
            PauseCameraMove();
        }
        else if (mState == CameraState.CameraState_Pause)
        {
            ResumeCameraMove();
        }
        mState = state;
    }

    public void PauseCameraMove()
    {
        if (mState == CameraState.CameraState_Pause)
        {
            return;
        }
        mForeCamera.Pause();
        mMiddleCamera.Pause();
        mFarCamera.Pause();
        mState = CameraState.CameraState_Pause;
    }

    public void ResumeCameraMove()
    {
        if (mState != CameraState.CameraState_Pause)
        {
            return;
        }
        mForeCamera.Resume();
        mMiddleCamera.Resume();
        mFarCamera.Resume();
        mState = CameraState.CameraState_Move;
    }

    /// <summary>
    /// The town camera follows drags or not (tutorial).
    /// </summary>
    public void SetCameraMoveable(bool moveable)
    {
        if (mTownController != null)
        {
            mTownController.Moveable = moveable;
        }
    }

    /// <summary>
    /// Moves the fore layer's main camera by (x, y), over duration seconds (0: at once).
    /// </summary>
    public void SetCameraFixedPosition(float x, float y, float duration)
    {
        mForeCamera.MainCamera.SetFixedPosition(x, y, duration);
    }

    /// <summary>
    /// Back to the normal view after the last hit's close-up.
    /// </summary>
    public void ZoomOutCamera()
    {
        mActorCamera.orthographicSize = mActorCameraSize;
    }

    /// <summary>
    /// Tints the screen from one colour to another (darkness, the boss coming).
    /// </summary>
    public void ChangeCameraEffect(Color start, Color end)
    {
        mCameraEffect.enabled = true;
        mCameraEffect.SetColor(start, end);
        mCameraEffect.mAnim.enabled = true;
        mCameraEffect.mAnim.ResetToBeginning();
        mCameraEffect.mAnim.PlayForward();
    }
}
