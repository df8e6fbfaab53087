/// <summary>
/// Which settlement panel an instance is: UISettlement, UISettlement_fail or
/// UISettlement_endless_mode.
/// </summary>
public enum SETTLEMENT_TYPE
{
    SUCCEED = 0,
    FAILED = 1,
    INFINITE = 2,
}
