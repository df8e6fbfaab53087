/// <summary>
/// How a shop row is paid: COIN charges the row's price in game currency, CURRENCY is a store
/// purchase already paid for, RESTORE gives back a product the store says is owned.
/// </summary>
public enum PAYMENT_TYPE
{
    COIN = 0,
    CURRENCY = 1,
    RESTORE = 2,
}
