// Stands in for DOTween's DOTween class and its update loop: one hidden object whose component
// advances the active tweens each frame (scaled time, as DOTween's normal update).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		internal static T Add<T>(T tween) where T : Tween
		{
			if (runner == null)
			{
				// A new runner means the old objects are gone (a reset): so are their tweens.
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			tweens.Add(tween);
			return tween;
		}

		internal static void Update(float dt)
		{
			foreach (Tween t in tweens.ToArray())
				if (!t.Advance(dt)) tweens.Remove(t);
		}

		// Kills every tween (their OnKill runs, OnComplete does not).
		public static void Clear(bool destroy = false)
		{
			Tween[] all = tweens.ToArray();
			tweens.Clear();
			foreach (Tween t in all) t.Kill();
		}

		// Kills the tweens of one target (their OnKill runs, OnComplete does not).
		public static void Kill(Object target)
		{
			foreach (Tween t in tweens.FindAll(t => t.target == target))
			{
				tweens.Remove(t);
				t.Kill();
			}
		}
	}

	public class DOTweenRunner : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}
}
