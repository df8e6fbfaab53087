/// <summary>
/// Friend and System are the mail tabs (Mail.type); POWER_SEND and POWER_Accept are the friend
/// mail's button kinds (Mail.bType).
/// </summary>
public enum MailType
{
    Friend = 0,
    System = 1,
    POWER_SEND = 2,
    POWER_Accept = 3,
}
