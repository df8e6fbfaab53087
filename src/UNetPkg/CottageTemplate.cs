/*
 * Holds one cottage stage definition of eighteen fields, five integers and thirteen strings,
 * loaded from XML child elements or from a binary byte stream. InitAttributes fills each field
 * from an element named after it. ToDataSteam and ToStruct round-trip the record through
 * ToDataSteamWriter and ToStructReader, which share one fixed field order that is neither the
 * declaration order nor alphabetical. Any field change has to be made in the XML loop, the writer
 * and the reader together, or the reader assigns values to the wrong fields.
 */
namespace UNetPkg
{
    using System.Xml;

    public class CottageTemplate
    {
        private int _ChapterID;
        private string _ChapterName;
        private string _expend;
        private int _EventActivities;
        private string _MainBattleenemyID;
        private string _MusicName;
        private string _musicbeat;
        private string _musicBG;
        private string _scence;
        private string _StageDesc;
        private int _StageType;
        private string _StarCount;
        private int _startFragment;
        private int _TowerDefneceID;
        private string _assess;
        private string _specialneeds;
        private string _startItem;
        private string _ThemeSpriteName;

        /// <summary>
        /// Parsed as an integer from the ChapterID element and written first in the byte stream.
        /// </summary>
        public int ChapterID
        {
            get
            {
                return this._ChapterID;
            }
            set
            {
                this._ChapterID = value;
            }
        }

        /// <summary>
        /// Copied as raw inner XML from the ChapterName element, so entity escapes such as
        /// &amp;amp; stay as written. Third in the byte stream.
        /// </summary>
        public string ChapterName
        {
            get
            {
                return this._ChapterName;
            }
            set
            {
                this._ChapterName = value;
            }
        }

        /// <summary>
        /// The element name is the lower-case expend, and matching is case-sensitive. Sixth in the
        /// byte stream.
        /// </summary>
        public string expend
        {
            get
            {
                return this._expend;
            }
            set
            {
                this._expend = value;
            }
        }

        /// <summary>
        /// Integer written seventh, between the expend and MainBattleenemyID strings.
        /// </summary>
        public int EventActivities
        {
            get
            {
                return this._EventActivities;
            }
            set
            {
                this._EventActivities = value;
            }
        }

        /// <summary>
        /// Kept as a string rather than parsed as a number. Eighth in the byte stream.
        /// </summary>
        public string MainBattleenemyID
        {
            get
            {
                return this._MainBattleenemyID;
            }
            set
            {
                this._MainBattleenemyID = value;
            }
        }

        /// <summary>
        /// String written fourth, after ChapterName.
        /// </summary>
        public string MusicName
        {
            get
            {
                return this._MusicName;
            }
            set
            {
                this._MusicName = value;
            }
        }

        /// <summary>
        /// String written thirteenth, the last string before the two trailing integers
        /// startFragment and TowerDefneceID.
        /// </summary>
        public string musicbeat
        {
            get
            {
                return this._musicbeat;
            }
            set
            {
                this._musicbeat = value;
            }
        }

        /// <summary>
        /// String written eleventh, after StarCount.
        /// </summary>
        public string musicBG
        {
            get
            {
                return this._musicBG;
            }
            set
            {
                this._musicBG = value;
            }
        }

        /// <summary>
        /// String written twelfth, between musicBG and musicbeat.
        /// </summary>
        public string scence
        {
            get
            {
                return this._scence;
            }
            set
            {
                this._scence = value;
            }
        }

        /// <summary>
        /// String written fifth, after MusicName.
        /// </summary>
        public string StageDesc
        {
            get
            {
                return this._StageDesc;
            }
            set
            {
                this._StageDesc = value;
            }
        }

        /// <summary>
        /// Integer written second, directly after ChapterID, although it is declared near the end
        /// of the field list.
        /// </summary>
        public int StageType
        {
            get
            {
                return this._StageType;
            }
            set
            {
                this._StageType = value;
            }
        }

        /// <summary>
        /// Stored and transmitted as a string, tenth in the byte stream.
        /// </summary>
        public string StarCount
        {
            get
            {
                return this._StarCount;
            }
            set
            {
                this._StarCount = value;
            }
        }

        /// <summary>
        /// Integer written fourteenth, after musicbeat.
        /// </summary>
        public int startFragment
        {
            get
            {
                return this._startFragment;
            }
            set
            {
                this._startFragment = value;
            }
        }

        /// <summary>
        /// Integer written fifteenth, followed only by the last three strings.
        /// </summary>
        public int TowerDefneceID
        {
            get
            {
                return this._TowerDefneceID;
            }
            set
            {
                this._TowerDefneceID = value;
            }
        }

        /// <summary>
        /// String written sixteenth.
        /// </summary>
        public string assess
        {
            get
            {
                return this._assess;
            }
            set
            {
                this._assess = value;
            }
        }

        /// <summary>
        /// String written seventeenth.
        /// </summary>
        public string specialneeds
        {
            get
            {
                return this._specialneeds;
            }
            set
            {
                this._specialneeds = value;
            }
        }

        /// <summary>
        /// String written last; a reader that stops early leaves it unset.
        /// </summary>
        public string startItem
        {
            get
            {
                return this._startItem;
            }
            set
            {
                this._startItem = value;
            }
        }

        /// <summary>
        /// String written ninth, after MainBattleenemyID.
        /// </summary>
        public string ThemeSpriteName
        {
            get
            {
                return this._ThemeSpriteName;
            }
            set
            {
                this._ThemeSpriteName = value;
            }
        }

        /// <summary>
        /// Tests each child element against every name in turn. Unknown names are ignored, absent
        /// ones leave the default, and a repeated element overwrites the earlier value. The five
        /// integer fields throw on empty or non-numeric text.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "ChapterID")
                {
                    this.ChapterID = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "StageType")
                {
                    this.StageType = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "ChapterName")
                {
                    this.ChapterName = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "MusicName")
                {
                    this.MusicName = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "StageDesc")
                {
                    this.StageDesc = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "expend")
                {
                    this.expend = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "EventActivities")
                {
                    this.EventActivities = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "MainBattleenemyID")
                {
                    this.MainBattleenemyID = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "ThemeSpriteName")
                {
                    this.ThemeSpriteName = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "StarCount")
                {
                    this.StarCount = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "musicBG")
                {
                    this.musicBG = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "scence")
                {
                    this.scence = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "musicbeat")
                {
                    this.musicbeat = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "startFragment")
                {
                    this.startFragment = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "TowerDefneceID")
                {
                    this.TowerDefneceID = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "assess")
                {
                    this.assess = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "specialneeds")
                {
                    this.specialneeds = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "startItem")
                {
                    this.startItem = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// Returns the serialized bytes and their length, disposing the writer before returning.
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
            // This sequence is the wire format, and ToStructReader must read the same types in the
            // same order. Inserting a field anywhere shifts every value after it.
            bsw.WriteInt(this.ChapterID);
            bsw.WriteInt(this.StageType);
            bsw.WriteUTF8WithLength(this.ChapterName);
            bsw.WriteUTF8WithLength(this.MusicName);
            bsw.WriteUTF8WithLength(this.StageDesc);
            bsw.WriteUTF8WithLength(this.expend);
            bsw.WriteInt(this.EventActivities);
            bsw.WriteUTF8WithLength(this.MainBattleenemyID);
            bsw.WriteUTF8WithLength(this.ThemeSpriteName);
            bsw.WriteUTF8WithLength(this.StarCount);
            bsw.WriteUTF8WithLength(this.musicBG);
            bsw.WriteUTF8WithLength(this.scence);
            bsw.WriteUTF8WithLength(this.musicbeat);
            bsw.WriteInt(this.startFragment);
            bsw.WriteInt(this.TowerDefneceID);
            bsw.WriteUTF8WithLength(this.assess);
            bsw.WriteUTF8WithLength(this.specialneeds);
            bsw.WriteUTF8WithLength(this.startItem);
        }

        /// <summary>
        /// Decodes a buffer produced by ToDataSteam by handing a new reader to ToStructReader, then
        /// disposes the reader.
        /// </summary>
        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.ChapterID = bsr.ReadInt();
            this.StageType = bsr.ReadInt();
            this.ChapterName = bsr.ReadUTF8WithLength();
            this.MusicName = bsr.ReadUTF8WithLength();
            this.StageDesc = bsr.ReadUTF8WithLength();
            this.expend = bsr.ReadUTF8WithLength();
            this.EventActivities = bsr.ReadInt();
            this.MainBattleenemyID = bsr.ReadUTF8WithLength();
            this.ThemeSpriteName = bsr.ReadUTF8WithLength();
            this.StarCount = bsr.ReadUTF8WithLength();
            this.musicBG = bsr.ReadUTF8WithLength();
            this.scence = bsr.ReadUTF8WithLength();
            this.musicbeat = bsr.ReadUTF8WithLength();
            this.startFragment = bsr.ReadInt();
            this.TowerDefneceID = bsr.ReadInt();
            this.assess = bsr.ReadUTF8WithLength();
            this.specialneeds = bsr.ReadUTF8WithLength();
            this.startItem = bsr.ReadUTF8WithLength();
        }
    }
}
