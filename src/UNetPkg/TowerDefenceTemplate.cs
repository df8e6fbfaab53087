/*
 * Holds one tower-defence record. InitAttributes fills it from XML child elements, ToDataSteam and
 * ToDataSteamWriter write it out as bytes, and ToStruct and ToStructReader read those bytes back.
 * Writer and reader walk the seven fields in one fixed order, so bytes only read back correctly
 * through that same order.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class TowerDefenceTemplate
    {
        private string _EventAfx;
        private int _hp;
        private int _Id;
        private string _Name;
        private string _offset;
        private string _Resources;
        private int _Type;

        public string EventAfx
        {
            get
            {
                return this._EventAfx;
            }
            set
            {
                this._EventAfx = value;
            }
        }

        public int hp
        {
            get
            {
                return this._hp;
            }
            set
            {
                this._hp = value;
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

        public string offset
        {
            get
            {
                return this._offset;
            }
            set
            {
                this._offset = value;
            }
        }

        public string Resources
        {
            get
            {
                return this._Resources;
            }
            set
            {
                this._Resources = value;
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
        /// Matches each node's Name against the field names exactly, case included. Other nodes are
        /// skipped, fields with no node keep their values, and a repeated name lets the last node
        /// win. int.Parse throws on empty, non-numeric or out-of-range text:
        /// &lt;hp&gt;abc&lt;/hp&gt; stops the loop with a FormatException, with earlier fields
        /// already set.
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
                    // InnerXml returns markup as written, so &amp; stays escaped in the string,
                    // unlike InnerText.
                    this.Name = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Type")
                {
                    this.Type = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Resources")
                {
                    this.Resources = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "hp")
                {
                    this.hp = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "offset")
                {
                    this.offset = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "EventAfx")
                {
                    this.EventAfx = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// Writes into a fresh writer, takes its buffer as result, disposes the writer, and returns
        /// result.Length.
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
        /// Appends Id, Name, Type, Resources, hp, offset, EventAfx to the caller's writer and
        /// leaves it open. ToStructReader reads this same order, so any change here needs the same
        /// change there.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteInt(this.Type);
            bsw.WriteUTF8WithLength(this.Resources);
            bsw.WriteInt(this.hp);
            bsw.WriteUTF8WithLength(this.offset);
            bsw.WriteUTF8WithLength(this.EventAfx);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Overwrites every field from the reader's current position and leaves the reader after
        /// EventAfx; bytes past that are not read.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadInt();
            this.Resources = bsr.ReadUTF8WithLength();
            this.hp = bsr.ReadInt();
            this.offset = bsr.ReadUTF8WithLength();
            this.EventAfx = bsr.ReadUTF8WithLength();
        }
    }
}
