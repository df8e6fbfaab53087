/*
 * Keeps one monster table row: six ints and four strings. It loads the row from XML elements in
 * InitAttributes and converts it to and from a byte record in ToDataSteamWriter and
 * ToStructReader. ToDataSteam and ToStruct are one-shot wrappers that create their own writer or
 * reader and dispose of it after one record. The Writer and Reader forms instead append to, or
 * consume from, a stream the caller passes in, so records can be chained. Both directions use the
 * same field sequence, starting with Type and ending with DropRatio.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class MonsterTemplate
    {
        private int _Attack;
        private int _Drop;
        private int _DropRatio;
        private int _Gold;
        private int _hp;
        private string _Icon;
        private string _Name;
        private string _Resources;
        private string _Skill;
        private int _Type;

        public int Attack
        {
            get
            {
                return this._Attack;
            }
            set
            {
                this._Attack = value;
            }
        }

        public int Drop
        {
            get
            {
                return this._Drop;
            }
            set
            {
                this._Drop = value;
            }
        }

        public int DropRatio
        {
            get
            {
                return this._DropRatio;
            }
            set
            {
                this._DropRatio = value;
            }
        }

        public int Gold
        {
            get
            {
                return this._Gold;
            }
            set
            {
                this._Gold = value;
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

        public string Skill
        {
            get
            {
                return this._Skill;
            }
            set
            {
                this._Skill = value;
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
        /// Matches child element names exactly with ordinal comparison, so the health value must be
        /// tagged "hp" in lower case; "HP" or "Hp" is silently ignored. Unknown elements are
        /// skipped, a later duplicate overwrites an earlier one, and properties with no element
        /// keep their prior value (0 or null on a fresh object). The seven int elements go through
        /// int.Parse, which throws on empty, non-numeric or out-of-range text. The three strings
        /// take InnerXml unchanged.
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
                if (nodeList[i].Name == "Resources")
                {
                    this.Resources = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Icon")
                {
                    this.Icon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "hp")
                {
                    this.hp = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Attack")
                {
                    this.Attack = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Skill")
                {
                    this.Skill = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Gold")
                {
                    this.Gold = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Drop")
                {
                    this.Drop = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "DropRatio")
                {
                    this.DropRatio = int.Parse(nodeList[i].InnerXml);
                }
            }
        }

        /// <summary>
        /// Creates a private writer, serialises through ToDataSteamWriter, and reads the buffer out
        /// before disposing of the writer. It returns the buffer in result and its length as the
        /// return value.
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
        /// This sequence defines the record layout: Type, Name, Resources, Icon, hp, Attack, Skill,
        /// Gold, Drop, DropRatio. A field added or moved here has to be added or moved at the same
        /// position in ToStructReader. Otherwise every later value is read from the wrong offset.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Type);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteUTF8WithLength(this.Resources);
            bsw.WriteUTF8WithLength(this.Icon);
            bsw.WriteInt(this.hp);
            bsw.WriteInt(this.Attack);
            bsw.WriteUTF8WithLength(this.Skill);
            bsw.WriteInt(this.Gold);
            bsw.WriteInt(this.Drop);
            bsw.WriteInt(this.DropRatio);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Mirrors ToDataSteamWriter step by step and overwrites all ten properties, so no value
        /// from the object's earlier state survives a read.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Type = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Resources = bsr.ReadUTF8WithLength();
            this.Icon = bsr.ReadUTF8WithLength();
            this.hp = bsr.ReadInt();
            this.Attack = bsr.ReadInt();
            this.Skill = bsr.ReadUTF8WithLength();
            this.Gold = bsr.ReadInt();
            this.Drop = bsr.ReadInt();
            this.DropRatio = bsr.ReadInt();
        }
    }
}
