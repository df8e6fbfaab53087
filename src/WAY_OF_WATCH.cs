/// <summary>
/// Why a rewarded ad is watched. The first seven values are the indexes of PlayerData.AddAdCount.
/// </summary>
public enum WAY_OF_WATCH
{
    Roulette = 0,
    Shop = 1,
    CottageShop = 2,
    Revive = 3,
    FreeCoinWithNoMoney = 4,
    RefreshMission = 5,
    HeroTrail = 6,
    invincible = 7,
    FreeItem = 8,
    Interstitial = 9,
}
