// Stands in for NGUI's EventDelegate: a callback kept in a widget's event list (onClick, onChange, onFinished).
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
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
