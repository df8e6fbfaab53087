/*
 * Holds one VIP subscription entry: two integers, ID and Type, and an Effect string. It loads them
 * from XML, writes them to bytes in the order ID, Type, Effect, and reads them back in that order.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class VIPSubscriptionTemplate
    {
        private string _Effect;
        private int _ID;
        private int _Type;

        public string Effect
        {
            get
            {
                return this._Effect;
            }
            set
            {
                this._Effect = value;
            }
        }

        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        public int Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        /// <summary>
        /// Exact, case-sensitive names only. The XML uses "ID", not "Id" as in the other templates,
        /// so an &lt;Id&gt; node is skipped. int.Parse throws on non-numeric text, and Effect keeps
        /// raw InnerXml markup.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "ID")
                {
                    this.ID = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Type")
                {
                    this.Type = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Effect")
                {
                    this.Effect = nodeList[i].InnerXml;
                }
            }
        }

        public int ToDataSteam(out byte[] result)
        {
            ByteStreamWriter bsw = new ByteStreamWriter();
            this.ToDataSteamWriter(ref bsw);
            result = bsw.GetBuffer();
            bsw.Dispose();
            return result.Length;
        }

        /// <summary>
        /// The field order must match ToStructReader; the writer stays open for the caller.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.ID);
            bsw.WriteInt(this.Type);
            bsw.WriteUTF8WithLength(this.Effect);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.ID = bsr.ReadInt();
            this.Type = bsr.ReadInt();
            this.Effect = bsr.ReadUTF8WithLength();
        }
    }
}
