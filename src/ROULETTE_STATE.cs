/// <summary>
/// State of the settlement's roulette button: an ad can be watched, the cooldown runs, or no ad
/// is left today.
/// </summary>
public enum ROULETTE_STATE
{
    AD_UPDATE = 0,
    NO_AD = 1,
    NO_AD_TIME_UP = 2,
}
