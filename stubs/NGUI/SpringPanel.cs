// Stands in for NGUI's SpringPanel: eases a scroll view's panel to a local position, moving the clip region with it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * RealTime.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.25f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
