/// <summary>
/// System and Friend are the mail tabs (Mail.type; MailContentPanel titles type 0 as system mail);
/// POWER_SEND and POWER_Accept are the friend mail's button kinds (Mail.bType).
/// </summary>
public enum MailType
{
    System = 0,
    Friend = 1,
    POWER_SEND = 2,
    POWER_Accept = 3,
}
