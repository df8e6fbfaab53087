// Stands in for NGUI's TweenHeight: changes the height of the widget on its object.
using UnityEngine;

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.height = Mathf.RoundToInt(from * (1f - factor) + to * factor);
	}
}
