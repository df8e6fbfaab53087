/*
 * Holds one hero row. InitAttributes fills it from XML config nodes, and the row moves to and from
 * bytes through ByteStreamWriter and ByteStreamReader. Three numbers and seven strings are written
 * in one fixed order, with the two numbers Star and hp placed between the strings, and read back
 * in that same order. The ref methods let a caller append many heroes to one writer, or read them
 * one after another from one reader, while ToDataSteam and ToStruct wrap a single row in a writer
 * or reader that they create and dispose.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class HeroTemplate
    {
        private string _AudioEventPerfect;
        private string _Desc;
        private int _hp;
        private string _Icon;
        private string _Name;
        private string _NameIcon;
        private string _Resources;
        private int _Star;
        private string _Talent;
        private int _Type;

        public string AudioEventPerfect
        {
            get
            {
                return this._AudioEventPerfect;
            }
            set
            {
                this._AudioEventPerfect = value;
            }
        }

        public string Desc
        {
            get
            {
                return this._Desc;
            }
            set
            {
                this._Desc = value;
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

        public string NameIcon
        {
            get
            {
                return this._NameIcon;
            }
            set
            {
                this._NameIcon = value;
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

        public int Star
        {
            get
            {
                return this._Star;
            }
            set
            {
                this._Star = value;
            }
        }

        public string Talent
        {
            get
            {
                return this._Talent;
            }
            set
            {
                this._Talent = value;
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
        /// Each node is matched by exact, case-sensitive name: a node with any other name is
        /// ignored, an absent node leaves the property unchanged, and a repeated node keeps its
        /// last value. Type, Star and hp go through int.Parse, which throws on text that is not a
        /// whole number. The string fields take InnerXml as it stands, so entities such as
        /// &amp;amp; remain escaped.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "Type")
                {
                    this.Type = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Name")
                {
                    this.Name = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Desc")
                {
                    this.Desc = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Icon")
                {
                    this.Icon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "NameIcon")
                {
                    this.NameIcon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Resources")
                {
                    this.Resources = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Star")
                {
                    this.Star = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "hp")
                {
                    this.hp = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Talent")
                {
                    this.Talent = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "AudioEventPerfect")
                {
                    this.AudioEventPerfect = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// The size is 12 bytes for the three ints plus 4 bytes per string for its length, plus the
        /// UTF8 bytes of each non-null string. With all seven strings null the row is 40 bytes;
        /// Name "Ann" alone adds 3, giving 43.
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
        /// The strings and ints interleave here, so moving one write without moving the matching
        /// read in ToStructReader shifts the int reads onto string bytes and the reverse.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Type);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteUTF8WithLength(this.Desc);
            bsw.WriteUTF8WithLength(this.Icon);
            bsw.WriteUTF8WithLength(this.NameIcon);
            bsw.WriteUTF8WithLength(this.Resources);
            bsw.WriteInt(this.Star);
            bsw.WriteInt(this.hp);
            bsw.WriteUTF8WithLength(this.Talent);
            bsw.WriteUTF8WithLength(this.AudioEventPerfect);
        }

        /// <summary>
        /// Reads only the first row of data; any bytes after it are ignored when the reader is
        /// disposed. A buffer shorter than one row makes BinaryReader throw at end of stream.
        /// </summary>
        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Type = bsr.ReadInt();
            // A length of -1 comes back as null and a length of 0 as an empty string, so null and
            // "" survive the round trip as distinct values.
            this.Name = bsr.ReadUTF8WithLength();
            this.Desc = bsr.ReadUTF8WithLength();
            this.Icon = bsr.ReadUTF8WithLength();
            this.NameIcon = bsr.ReadUTF8WithLength();
            this.Resources = bsr.ReadUTF8WithLength();
            this.Star = bsr.ReadInt();
            this.hp = bsr.ReadInt();
            this.Talent = bsr.ReadUTF8WithLength();
            this.AudioEventPerfect = bsr.ReadUTF8WithLength();
        }
    }
}
