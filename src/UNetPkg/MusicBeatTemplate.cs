/*
 * Keeps one music beat row: an int Id, a float BPM and two strings. InitAttributes loads it from
 * XML elements. ToDataSteamWriter and ToStructReader write and read it as a byte record in the
 * order Id, Name, BPM, Beat. ToDataSteam and ToStruct wrap them with a writer or reader made for a
 * single record. The Writer and Reader forms share a stream owned by the caller.
 */
namespace UNetPkg
{
    using System;
    using System.Globalization;
    using System.Xml;

    public class MusicBeatTemplate
    {
        private string _Beat;
        private float _BPM;
        private int _Id;
        private string _Name;

        public string Beat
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

        public float BPM
        {
            get
            {
                return this._BPM;
            }
            set
            {
                this._BPM = value;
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

        /// <summary>
        /// Id uses int.Parse with the current culture. BPM uses float.Parse with InvariantCulture,
        /// so "120.5" gives 120.5 on any machine locale and "120,5" is not accepted as a decimal.
        /// Element names must match exactly. Unmatched properties keep their previous values, and
        /// the last duplicate wins.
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
                if (nodeList[i].Name == "BPM")
                {
                    this.BPM = float.Parse(nodeList[i].InnerXml, CultureInfo.InvariantCulture);
                }
                if (nodeList[i].Name == "Beat")
                {
                    this.Beat = nodeList[i].InnerXml;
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

        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteUTF8WithLength(this.Name);
            // BPM is the record's only float. ReadFloat has to sit at this same third position in
            // ToStructReader for the two directions to stay in step.
            bsw.WriteFloat(this.BPM);
            bsw.WriteUTF8WithLength(this.Beat);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Reads the four values back in write order and replaces every property.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.BPM = bsr.ReadFloat();
            this.Beat = bsr.ReadUTF8WithLength();
        }
    }
}
