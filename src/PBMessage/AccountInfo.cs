namespace PBMessage
{
    /// <summary>
    /// The player's linked account as sent to the server.
    /// </summary>
    public class AccountInfo
    {
        public string account;
        // GameAccountType value
        public int accountType;
        public int platform;
    }
}
