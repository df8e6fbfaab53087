using System.Collections.Generic;

namespace PBMessage
{
    /// <summary>
    /// One mail: type is the tab (MailType.Friend or System), bType the friend mail's button kind,
    /// item the attachments that go to the bag.
    /// </summary>
    public class Mail
    {
        public long mailId;
        public int type;
        public int bType;
        public string fromName;
        public string fromAccount;
        public List<MailAttachment> item = new List<MailAttachment>();
    }
}
