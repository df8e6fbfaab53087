// Stands in for DOTween's shortcut extensions (Transform.DOMove, DOMoveX, DOKill) and settings
// extensions (SetEase, OnComplete, OnKill).
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(new Tweener(() => target.position, v => target.position = v, endValue, duration, target));
		}

		/// <summary>
		/// The snapping argument is ignored in this stub; DOTween rounds the moved values to whole
		/// numbers when it is true.
		/// </summary>
		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(new Tweener(() => new Vector3(target.position.x, 0f, 0f),
				v => target.position = new Vector3(v.x, target.position.y, target.position.z),
				new Vector3(endValue, 0f, 0f), duration, target));
		}

		public static void DOKill(this Component target)
		{
			DOTween.Kill(target);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onKill = action;
			return t;
		}
	}
}
