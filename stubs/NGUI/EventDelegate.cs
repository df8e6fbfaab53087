// Stands in for NGUI's EventDelegate: a callback kept in a widget's event list (onClick, onChange, onFinished).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	EventDelegate() { }

	// A prefab's delegate: a method of a component, called by name.
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
		else if (mTarget != null)
			mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(mTarget, null);
	}

	// Adds the callback unless the list already holds it.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) return null;
		foreach (EventDelegate del in list)
			if (del != null && del.mCallback == callback) return del;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}
}
