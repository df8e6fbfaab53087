/*
 * Keeps one skill table row: Id, Name, Type and Beat, with Name the only string. InitAttributes
 * loads the row from XML elements. ToDataSteamWriter and ToStructReader write and read it as a
 * byte record in the order Id, Name, Type, Beat. ToDataSteam and ToStruct wrap them with a writer
 * or reader of their own. The Writer and Reader forms append to, or read from, a stream the caller
 * holds.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class SkillTemplate
    {
        private int _Beat;
        private int _Id;
        private string _Name;
        private int _Type;

        public int Beat
        {
            get
            {
                return this._Beat;
            }
            set
            {
                this._Beat = value;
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
        /// Here Beat is an int parsed with int.Parse, so text such as "1.5" or "" throws. Tags must
        /// match exactly, unmatched properties stay unchanged, and the last duplicate wins.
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
                if (nodeList[i].Name == "Beat")
                {
                    this.Beat = int.Parse(nodeList[i].InnerXml);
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
        /// The string Name sits between the two ints Id and Type. ToStructReader must keep that
        /// same position.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteInt(this.Type);
            bsw.WriteInt(this.Beat);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Reads all four values back in write order, replacing the previous state.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Type = bsr.ReadInt();
            this.Beat = bsr.ReadInt();
        }
    }
}
