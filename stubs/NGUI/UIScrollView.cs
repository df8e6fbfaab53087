// Stands in for NGUI's UIScrollView: moves its panel's content; ResetPosition returns it to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	Vector3 mStartPosition;
	Vector2 mStartClip;

	public UIPanel panel
	{
		get
		{
			// NGUI requires a panel on the scroll view's object.
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p : gameObject.AddComponent<UIPanel>();
		}
	}

	void Awake()
	{
		mStartPosition = transform.localPosition;
		mStartClip = panel.clipOffset;
	}

	public void ResetPosition()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPosition;
		panel.clipOffset = mStartClip;
	}
}
