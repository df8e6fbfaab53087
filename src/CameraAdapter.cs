using UnityEngine;

/// <summary>
/// 主摄像机
/// </summary>
public class CameraAdapter : MonoBehaviour
{
	private float device_width;
	private float device_height;
	public float adjustor = 1f;//缩放比
	public static float standard_width = 1334f;		//作为基准大小的设备宽度
	public static float standard_height = 750f;	//作为基准大小的设备高度



	/// <summary>
	/// UI缩放系数：
	/// 根据实际分辨率宽度 / standard_width 获得了一个系数P，将所有坐标系转到实际分辨率坐标系中。
	/// </summary>
	static float _mUIScale = 1f;
	/// <summary>
	/// 视口缩放系数：
	/// 摄像机横纵比差值的缩放比
	/// </summary>
	static float _mAdjustor = 1f;
    /// <summary>
    /// UI渲染区域调整器
    /// </summary>
    static float _mUIAdjustor = 1f;


	// 根据实际分辨率宽度 / standard_width 获得了一个系数P，将所有坐标系转到实际分辨率坐标系中。
	public static float mUIScale
	{
		// Device scale times panel adjustor. A 667-wide device with a 1334 panel gives 2 * 1 = 2.
		get
		{
			return _mUIScale * _mUIAdjustor;
		}
	}

	// 摄像机横纵比差值的缩放比
	public static float mAdjustor
	{
		get
		{
			return _mAdjustor;
		}
	}

	/// <summary>
	/// 调整UI的缩放大小
	/// </summary>
	/// <param name="width">期望的缩放宽度</param>
	public static void ChangeUIScale(float width)
	{
        // A width of 667 gives 667 / 1334 = 0.5.
        _mUIAdjustor = width / standard_width;
	}

    /// <summary>
    /// 用Panel的大小调整UI的缩放大小
    /// </summary>
    /// <param name="panel">用于提供调整尺寸的Panel</param>
    public static void AdjustUIPanelSize(UIPanel panel)
    {
        if (panel == null) return;
        // 获取Panel的左下、左上2个坐标，得到宽度
        Vector3[] corners = panel.localCorners;
        // Assumes the panel is centred on its origin, so the width is twice |x|. An x of -667
        // gives 1334 and an adjustor of 1.
        ChangeUIScale(Mathf.Abs(corners[0].x) * 2f);
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {

        // Screen size is read once here, so later resolution changes are not picked up.
        device_width = Screen.width;
        device_height = Screen.height;

        float standardAsept = standard_width/standard_height;
        float deviceAsept = device_width/device_height;

        // At 2436x1125 the device aspect is about 2.165 and the standard is about 1.779, giving
        // roughly 0.82.
        adjustor = standardAsept/deviceAsept;

        _mAdjustor = adjustor;

        // 求出系数P的值
        _mUIScale = standard_width / device_width;

    }
}
