// Stands in for DOTween's Tween, Tweener and TweenCallback: a value moved from its start to an end
// over a duration by the DOTween runner, then completed (OnComplete) and killed (OnKill).
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool isComplete;
		internal bool active = true;
		internal TweenCallback onComplete;
		internal TweenCallback onKill;

		public bool IsComplete() { return isComplete; }

		// Advances by dt; returns false once the tween is over.
		internal abstract bool Advance(float dt);

		internal void Kill()
		{
			if (!active) return;
			active = false;
			if (onKill != null) onKill();
		}
	}

	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		bool started;
		Vector3 start, end;

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, UnityEngine.Object target)
		{
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.duration = duration;
			this.target = target;
		}

		// Sets a new end and rewinds to the start value (or to the current value if snapStartValue).
		public Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
		{
			end = (Vector3)newEndValue;
			if (newDuration > 0f) duration = newDuration;
			if (snapStartValue || !started) { start = getter(); started = true; }
			elapsed = 0f;
			isComplete = false;
			setter(start);
			return this;
		}

		internal override bool Advance(float dt)
		{
			if (!active) return false;
			if (target == null) { Kill(); return false; }
			if (!started) { start = getter(); started = true; }
			elapsed += dt;
			bool done = elapsed >= duration;
			float t = done ? 1f : Easing.Evaluate(ease, elapsed / duration);
			setter(done ? end : start + (end - start) * t);
			if (!done) return true;
			isComplete = true;
			if (onComplete != null) onComplete();
			Kill();
			return false;
		}
	}
}
