// Stands in for NGUI's UIButton: runs onClick when clicked while enabled; state sprites by name.
// btnText and btnTextSpr are the game's own additions (the caption as a label or as a sprite).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum State { Normal, Pressed, Disabled }

	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public UILabel btnText;
	public UISprite btnTextSpr;
	public string pressedSprite;
	public string disabledSprite;
	[SerializeField] string mNormalSprite;
	State mState = State.Normal;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	// Off when the component or its collider is off.
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled);
		}
	}

	public void SetState(State state)
	{
		mState = state;
		if (state == State.Pressed) SetSprite(pressedSprite);
		else if (state == State.Disabled) SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite);
		else SetSprite(mNormalSprite);
	}

	void SetSprite(string name)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
