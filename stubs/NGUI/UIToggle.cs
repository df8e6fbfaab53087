// Stands in for NGUI's UIToggle: a check box or, with a group number, one of a set of radio buttons.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	// NGUI applies the starting state in Start: a toggle that starts on switches its group then and
	// fires its onChange.
	void Start()
	{
		mStarted = true;
		if (mIsActive) { mIsActive = false; Set(true); }
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void OnClick()
	{
		if (!enabled) return;
		Collider col = GetComponent<Collider>();
		if (col == null || col.enabled) value = !value;
	}

	void Set(bool state)
	{
		// Before Start the value is only recorded as the starting state.
		if (!mStarted) { mIsActive = state; return; }
		if (mIsActive == state) return;
		// In a group one option stays on unless the group allows none.
		if (!state && group != 0 && !optionCanBeNone) return;
		// Only a live toggle (enabled, so listed) switches the rest of its group off.
		if (state && group != 0 && list.Contains(this))
		{
			foreach (UIToggle other in list.ToArray())
			{
				if (other != this && other != null && other.group == group && other.mIsActive)
				{
					other.mIsActive = false;
					other.Notify();
				}
			}
		}
		mIsActive = state;
		Notify();
	}

	void Notify()
	{
		UIToggle before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}
}
