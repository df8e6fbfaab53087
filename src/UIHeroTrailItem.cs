using UnityEngine;

/// <summary>
/// The hero altar's free-ad slot: its ad gives a trial of HeroId (the day's hero ad), or a random
/// item once that hero is held or none is left. TrailItemState is the slot's state at the tap, read
/// when the ad ends.
/// </summary>
public class UIHeroTrailItem : MonoBehaviour
{
    public static TRAIL_ITEM_STATE TrailItemState = TRAIL_ITEM_STATE.HERO;

    public int HeroId;

    void OnEnable()
    {
        HeroId = HeroAdManager.GetSingleton().AdHeroId;
    }

    /// <summary>
    /// The slot's rewarded ad; the trial (or the item) comes when it ends.
    /// </summary>
    void OnClick()
    {
        TrailItemState = HeroId < 0 || ProxyManager.heroGameDataProxy.Exist(HeroId, false) ? TRAIL_ITEM_STATE.ITEM : TRAIL_ITEM_STATE.HERO;
        PlayerDataPrefs.GetSingleton().GetPlayerData().ShowAdWithIncentivized(WAY_OF_WATCH.HeroTrail, true);
    }
}
