/*
 * Holds one item row. InitAttributes fills its eight properties from XML config nodes, and the
 * same eight fields are written to and read from the binary row form in one fixed order. The ref
 * writer and reader methods append a row to, or consume a row from, a stream shared with other
 * rows. ToDataSteam and ToStruct do the same for a lone row in a buffer of its own.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class ItemTemplate
    {
        private string _Description;
        private int _effect;
        private string _Icon;
        private int _Id;
        private int _multiple;
        private string _Name;
        private int _Price;
        private int _Type;

        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        public int effect
        {
            get
            {
                return this._effect;
            }
            set
            {
                this._effect = value;
            }
        }

        public string Icon
        {
            get
            {
                return this._Icon;
            }
            set
            {
                this._Icon = value;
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

        public int multiple
        {
            get
            {
                return this._multiple;
            }
            set
            {
                this._multiple = value;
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

        public int Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                this._Price = value;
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
        /// Node names are compared case-sensitively, so "effect" and "multiple" must be lower case
        /// in the config, while "Id" and "Price" start with a capital. Nodes with unknown names are
        /// skipped. An absent node leaves the previous value, a repeated node overwrites it, and
        /// int.Parse throws on text that is not an integer.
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
                if (nodeList[i].Name == "Description")
                {
                    this.Description = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Icon")
                {
                    this.Icon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Type")
                {
                    this.Type = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "effect")
                {
                    this.effect = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "multiple")
                {
                    this.multiple = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Price")
                {
                    this.Price = int.Parse(nodeList[i].InnerXml);
                }
            }
        }

        /// <summary>
        /// Returns the row length: 20 bytes for the five ints, 12 for the three string lengths,
        /// plus the UTF8 bytes of the strings. With all strings null the row is 32 bytes; Name
        /// "Bomb" and Icon "bomb" make it 40.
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
        /// Fixes the byte layout of a row. ToStructReader reads the fields in this same order, so
        /// any change here needs the same change there.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteUTF8WithLength(this.Description);
            bsw.WriteUTF8WithLength(this.Icon);
            bsw.WriteInt(this.Type);
            bsw.WriteInt(this.effect);
            bsw.WriteInt(this.multiple);
            bsw.WriteInt(this.Price);
        }

        /// <summary>
        /// The temporary reader is disposed after one row; extra bytes in data are never looked at.
        /// </summary>
        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Advances the shared reader by exactly one row, so repeated calls walk a buffer of rows
        /// until the reader's IsEnd is true.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Description = bsr.ReadUTF8WithLength();
            this.Icon = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadInt();
            this.effect = bsr.ReadInt();
            this.multiple = bsr.ReadInt();
            this.Price = bsr.ReadInt();
        }
    }
}
