/*
 * Keeps one talent table row: five ints and the string Name. InitAttributes fills it from XML
 * elements. ToDataSteamWriter and ToStructReader convert it to and from a byte record in the order
 * Id, Name, Type, Ratio, Effect, Buff. ToDataSteam and ToStruct are wrappers for a single record
 * that create and dispose of their own writer or reader. The Writer and Reader forms work on a
 * stream the caller owns, so several rows can share it.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class TalentTemplate
    {
        private int _Buff;
        private int _Effect;
        private int _Id;
        private string _Name;
        private int _Ratio;
        private int _Type;

        public int Buff
        {
            get
            {
                return this._Buff;
            }
            set
            {
                this._Buff = value;
            }
        }

        public int Effect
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

        public int Ratio
        {
            get
            {
                return this._Ratio;
            }
            set
            {
                this._Ratio = value;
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
        /// Five of the six tags go through int.Parse, which uses the current culture. Ratio
        /// therefore has to be a whole number; "0.5" throws instead of becoming 0. Element names
        /// are compared exactly, unknown ones are skipped, and a property with no element keeps its
        /// prior value.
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
                if (nodeList[i].Name == "Ratio")
                {
                    this.Ratio = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Effect")
                {
                    this.Effect = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Buff")
                {
                    this.Buff = int.Parse(nodeList[i].InnerXml);
                }
            }
        }

        /// <summary>
        /// Returns the bytes through result and their count as the return value.
        /// </summary>
        public int ToDataSteam(out byte[] result)
        {
            ByteStreamWriter bsw = new ByteStreamWriter();
            this.ToDataSteamWriter(ref bsw);
            result = bsw.GetBuffer();
            bsw.Dispose();
            return result.Length;
        }

        /// <summary>
        /// After Name come four ints in the order Type, Ratio, Effect, Buff. Swapping two of them
        /// here but not in ToStructReader still reads without error, but silently exchanges their
        /// values.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteInt(this.Type);
            bsw.WriteInt(this.Ratio);
            bsw.WriteInt(this.Effect);
            bsw.WriteInt(this.Buff);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Mirrors the write order and overwrites all six properties.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadInt();
            this.Ratio = bsr.ReadInt();
            this.Effect = bsr.ReadInt();
            this.Buff = bsr.ReadInt();
        }
    }
}
