// Stands in for NGUI's UIPanel: alpha and the clip region (in local coordinates).
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	// x, y: centre; z, w: size. A zero size means no clipping: the panel covers the screen.
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// Bottom-left, top-left, top-right, bottom-right, as NGUI orders them.
	public Vector3[] localCorners
	{
		get
		{
			float w = baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width;
			float h = baseClipRegion.w > 0f ? baseClipRegion.w : Screen.height;
			float cx = baseClipRegion.x + clipOffset.x, cy = baseClipRegion.y + clipOffset.y;
			float x0 = cx - w * 0.5f, x1 = cx + w * 0.5f, y0 = cy - h * 0.5f, y1 = cy + h * 0.5f;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	// Nothing is drawn, so there is nothing to rebuild.
	public void SetDirty() { }

	public void Refresh() { }
}
