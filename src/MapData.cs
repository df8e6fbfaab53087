/*
 * Declares the enums for camera movement and map settings, and a serializable segment of boundary
 * markers, step points and speed. MapInfor groups a map's foreground, middle and far segment lists
 * with its start points, sky material, renderers, camera offset and mask name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public enum MoveState
{
	Forward,
	Backward
}

public enum CameraMoveStyle
{
	Horiznal,	
	Pingpong,
	Vertical,
	None,
    StepByStep
}

public enum TileMapType
{
	Road,
	Forest
}

public enum LightState
{
	Day,
	Night
}

[System.Serializable]
public class TileMapSegment
{
	public Transform m_TileMapLeft;
	
	public Transform m_TileMapRight;

	public Transform m_TileMapTop;

	public Transform m_TileMapBottom;

    /// <summary>
    /// CameraMover indexes these, and its step-by-step standby reads index 1, so the list needs at
    /// least two points.
    /// </summary>
    public List<Transform> m_StepPoint;
	
	public float m_Speed;
	
	public CameraMoveStyle m_MoverStyle = CameraMoveStyle.Horiznal;
}

public class MapInfor : MonoBehaviour
{
	public List<TileMapSegment> mForeground;

	public List<TileMapSegment> mMiddleground;

	public List<TileMapSegment> mFarground;

    public Transform m_HeroStartPoint;

    public Transform m_AirPoint;

    public Transform m_UndergroundPoint;

    //每种地图对应的背景天空盒
    public Material m_SkyBox;

	public Transform Fg_R;

	public MeshRenderer MapElementRender;

	public MeshRenderer MapTileRender;

	public float m_CameraOffset_Y;

	//每种地图对应的前景遮罩
	public string m_Mask;

}
