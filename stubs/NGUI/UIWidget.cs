// Stands in for NGUI's UIWidget: a widget's colour and size (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = Mathf.Clamp01(value); }
	}

	// Sizes come from art, which does not ship; the size stays as set.
	public virtual void MakePixelPerfect() { }

	public virtual void MarkAsChanged() { }
}
