/// <summary>
/// Kinds of advertisement, numbered 0 to 4, including video and banner.
/// </summary>
public enum AD_TYPE
{
    Interstitial = 0,
    Video = 1,
    Incentivized = 2,
    IncentivezedTest = 3,
    Banner = 4,
}
