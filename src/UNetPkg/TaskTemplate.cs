/*
 * Keeps one task table row: four ints and five strings. InitAttributes loads it from XML elements.
 * ToDataSteamWriter and ToStructReader convert it to and from a byte record in the order Id, Name,
 * Type, SubType, Val, Param, Text, Icon, Award. ToDataSteam and ToStruct wrap those calls with a
 * writer or reader made for a single record. The Writer and Reader forms append to, or consume
 * from, a stream the caller passes in.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class TaskTemplate
    {
        private string _Award;
        private string _Icon;
        private int _Id;
        private string _Name;
        private int _Param;
        private int _SubType;
        private string _Text;
        private int _Type;
        private int _Val;

        public string Award
        {
            get
            {
                return this._Award;
            }
            set
            {
                this._Award = value;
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

        public int Param
        {
            get
            {
                return this._Param;
            }
            set
            {
                this._Param = value;
            }
        }

        public int SubType
        {
            get
            {
                return this._SubType;
            }
            set
            {
                this._SubType = value;
            }
        }

        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                this._Text = value;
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

        public int Val
        {
            get
            {
                return this._Val;
            }
            set
            {
                this._Val = value;
            }
        }

        /// <summary>
        /// Each tag sets one property only when its Name matches exactly. Unknown elements are
        /// ignored, missing ones leave the property as it was, and a repeated tag keeps its last
        /// value. Id, Type, SubType, Val and Param use int.Parse, which throws on empty, fractional
        /// or out-of-range text. Text, Icon and Award take InnerXml, so an entity such as &amp;amp;
        /// stays in its escaped form rather than becoming &amp;.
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
                if (nodeList[i].Name == "SubType")
                {
                    this.SubType = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Val")
                {
                    this.Val = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Param")
                {
                    this.Param = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Text")
                {
                    this.Text = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Icon")
                {
                    this.Icon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Award")
                {
                    this.Award = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// Serialises into a new writer, returns its buffer through result, and returns that
        /// buffer's length.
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
        /// The record ends with three strings in the order Text, Icon, Award. Since they share a
        /// type, reordering them on only one side goes unnoticed at read time but swaps their
        /// contents.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteInt(this.Type);
            bsw.WriteInt(this.SubType);
            bsw.WriteInt(this.Val);
            bsw.WriteInt(this.Param);
            bsw.WriteUTF8WithLength(this.Text);
            bsw.WriteUTF8WithLength(this.Icon);
            bsw.WriteUTF8WithLength(this.Award);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Reads the nine values back in the same order as ToDataSteamWriter and replaces every
        /// property.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadInt();
            this.SubType = bsr.ReadInt();
            this.Val = bsr.ReadInt();
            this.Param = bsr.ReadInt();
            this.Text = bsr.ReadUTF8WithLength();
            this.Icon = bsr.ReadUTF8WithLength();
            this.Award = bsr.ReadUTF8WithLength();
        }
    }
}
