// Stands in for NGUI's ActiveAnimation: plays an Animation and reports its end. No clips ship,
// so the animation ends on the next frame, then callWhenFinished goes to eventReceiver.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
	public static ActiveAnimation current;

	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[System.NonSerialized] public GameObject eventReceiver;
	public string callWhenFinished;

	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		aa.eventReceiver = null;
		aa.callWhenFinished = null;
		aa.onFinished.Clear();
		aa.enabled = true;
		return aa;
	}

	void Update()
	{
		enabled = false;
		ActiveAnimation before = current;
		current = this;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		current = before;
	}
}
