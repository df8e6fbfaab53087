// Stands in for DOTween's Ease (the curves the code and views pick) and its easing maths.
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic }

	static class Easing
	{
		public static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
				case Ease.OutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
				case Ease.InOutSine: return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
				default: return t * (2f - t); // OutQuad, DOTween's default
			}
		}
	}
}
