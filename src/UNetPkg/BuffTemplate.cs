/*
 * Holds one buff definition (id, name, type, effect and duration), filled either from XML child
 * elements or from a binary byte stream. InitAttributes reads the XML form. ToDataSteam and
 * ToStruct convert to and from bytes through ToDataSteamWriter and ToStructReader, which must
 * write and read the fields in the same order.
 */
namespace UNetPkg
{
    using System;
    using System.Globalization;
    using System.Xml;

    public class BuffTemplate
    {
        private float _Duration;
        private float _Effect;
        private int _Id;
        private string _Name;
        private int _Type;

        public float Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                this._Duration = value;
            }
        }

        public float Effect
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

        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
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
        /// Matches child elements by exact, case-sensitive name. Unknown elements are skipped,
        /// missing ones leave the field at its default, and a repeated element overwrites the
        /// earlier value. Integers parse with the current culture and throw on empty or non-numeric
        /// text. Floats use the invariant culture, so a value such as 1.5 parses the same under any
        /// device locale.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "Id")
                {
                    this.Id = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Name")
                {
                    this.Name = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Type")
                {
                    this.Type = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Effect")
                {
                    this.Effect = float.Parse(nodeList[i].InnerXml, CultureInfo.InvariantCulture);
                }
                if (nodeList[i].Name == "Duration")
                {
                    this.Duration = float.Parse(nodeList[i].InnerXml, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Serializes through ToDataSteamWriter and returns the buffer together with its length,
        /// disposing the writer before returning.
        /// </summary>
        public int ToDataSteam(out byte[] result)
        {
            ByteStreamWriter bsw = new ByteStreamWriter();
            this.ToDataSteamWriter(ref bsw);
            result = bsw.GetBuffer();
            bsw.Dispose();
            return result.Length;
        }

        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            // Wire order is Id, Name, Type, Effect, Duration, which is not the declaration order.
            // ToStructReader reads the same sequence, so both must change together.
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteInt(this.Type);
            bsw.WriteFloat(this._Effect);
            bsw.WriteFloat(this._Duration);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadInt();
            this._Effect = bsr.ReadFloat();
            this._Duration = bsr.ReadFloat();
        }
    }
}
