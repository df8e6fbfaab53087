// Stands in for NGUI's UICenterOnChild: springs the scroll view above it so a child sits in the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;
	GameObject mCenteredObject;

	public void CenterOn(Transform target)
	{
		// A null target returns at once, unlike NGUI, which clears the centred object and still
		// calls onCenter with null.
		if (target == null) return;
		UIScrollView sv = null;
		for (Transform t = transform; t != null && sv == null; t = t.parent) sv = t.GetComponent<UIScrollView>();
		if (sv == null) return;
		UIPanel panel = sv.panel;
		Transform panelTrans = sv.transform;
		Vector3 offset = panelTrans.InverseTransformPoint(target.position)
			- new Vector3(panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y);
		if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		mCenteredObject = target.gameObject;
		SpringPanel.Begin(sv.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
