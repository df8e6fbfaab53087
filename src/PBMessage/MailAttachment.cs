namespace PBMessage
{
    /// <summary>
    /// An item attached to a mail: bag item id and count.
    /// </summary>
    public class MailAttachment
    {
        public int id;
        public int count;
    }
}
