// Stands in for NGUI's UITweener: runs a factor from 0 to 1 (or back) in the frame loop and, when done,
// fires onFinished and callWhenFinished. NGUI's is abstract; here a plain one (animating nothing) can sit
// in a view, and TweenAlpha, TweenScale ... apply the factor.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[System.NonSerialized] public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mDelayLeft;
	float mFactor;
	float mDirection = 1f;

	float amountPerDelta { get { return duration > 0f ? mDirection / duration : mDirection * 1000f; } }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		// Here the first frame's time counts toward the delay and the factor, unlike NGUI, which
		// sets the first frame's delta to zero.
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
		}
		mFactor += amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDirection = -mDirection; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				EventDelegate.Execute(onFinished);
				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
					eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				current = before;
			}
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
		// The eased value goes straight to OnUpdate; NGUI's Sample also maps it through the
		// tweener's animationCurve, which this stub lacks.
		OnUpdate(val, isFinished);
	}

	// Applies the eased factor; the plain tween animates nothing.
	protected virtual void OnUpdate(float factor, bool isFinished) { }

	public void Play() { Play(true); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}
}
