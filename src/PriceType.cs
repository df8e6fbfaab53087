/// <summary>
/// Currency a price is paid in.
/// </summary>
public enum PriceType
{
    Gold = 1,
    Money = 2,
}
