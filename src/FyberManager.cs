/*
 * Holds string keys for rewarded-video placements and result codes, and publishes the component
 * through a static field. Awake registers whichever copy woke last, and OnDestroy clears the
 * field. GetSingleton therefore returns null before Awake or after destruction, and IsInitialized
 * reports that state.
 */
using UnityEngine;

 
public class FyberManager : MonoBehaviour
{
	 
	public const string REVIVE = "revive";
	public const string ROTARY_TABLE = "rotarytable";
	public const string OLD_EVENT_LEVEL = "oldeventlevel";
	public const string SHOP_FREE = "shopfree";
	public const string HERO_STRY = "herostry";
	public const string SHOP_FREE_ITEM = "shopfreeitem";
	public const string DAILY_BONUS = "dailybonus";
	public const string DAILY_MISSION = "dailymission";
	public const string SHOP_FREE_ICON = "shopfreecoins";

	public const string REWARDED_VIDEO_WATCH_FINISHED = "CLOSE_FINISHED";
	public const string REWARDED_VIDEO_ABORT = "CLOSE_ABORTED";
	public const string REWARDED_VIDEO_ERROR = "ERROR";
	 
	[HideInInspector]
	public bool GOING_LIVE = false;

	private static FyberManager _instance;

	public static FyberManager GetSingleton()
	{
		return _instance;
	}

	public static bool IsInitialized()
	{
		return _instance != null;
	}
	 
	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}
}
