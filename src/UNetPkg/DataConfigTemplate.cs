/*
 * Holds one configuration entry made of a string id, a string payload and a short type code. It is
 * loaded from XML child elements or round-tripped through a byte stream in the order ID, DATA,
 * Type.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class DataConfigTemplate
    {
        private string _DATA;
        private string _ID;
        private short _Type;

        /// <summary>
        /// Kept as the raw inner XML of the DATA element; any structure inside it is left
        /// uninterpreted here.
        /// </summary>
        public string DATA
        {
            get
            {
                return this._DATA;
            }
            set
            {
                this._DATA = value;
            }
        }

        public string ID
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

        public short Type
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
        /// Type parses as a short, so text outside -32768 to 32767 throws an overflow error and
        /// non-numeric text throws a format error. The two string fields are copied as given.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "ID")
                {
                    this.ID = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "DATA")
                {
                    this.DATA = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Type")
                {
                    this.Type = short.Parse(nodeList[i].InnerXml);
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
        /// The strings come first and the short last, and ToStructReader reads in this same order.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteUTF8WithLength(this.ID);
            bsw.WriteUTF8WithLength(this.DATA);
            bsw.WriteShort(this.Type);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.ID = bsr.ReadUTF8WithLength();
            this.DATA = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadShort();
        }
    }
}
