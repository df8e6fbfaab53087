// Stands in for 2D Toolkit's tk2dCamera: a holder for the Unity camera on the same object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	// tk2d requires a Camera beside it.
	public Camera ScreenCamera
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			return cam != null ? cam : gameObject.AddComponent<Camera>();
		}
	}
}
