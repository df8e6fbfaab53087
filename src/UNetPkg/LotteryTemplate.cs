/*
 * Keeps one lottery table row and converts it between two forms. InitAttributes fills it from a
 * list of XML elements. ToDataSteamWriter and ToStructReader turn it into a byte record and back.
 * ToDataSteam and ToStruct wrap those two calls with a writer or reader of their own, while the
 * Writer and Reader forms work on a stream the caller already holds, so one stream can carry
 * several rows. The record order is ID, RewardLevel, Reward, Probability, which is not the order
 * the private fields are declared in.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class LotteryTemplate
    {
        private int _ID;
        private int _Probability;
        private string _Reward;
        private int _RewardLevel;

        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        public int Probability
        {
            get
            {
                return this._Probability;
            }
            set
            {
                this._Probability = value;
            }
        }

        public string Reward
        {
            get
            {
                return this._Reward;
            }
            set
            {
                this._Reward = value;
            }
        }

        public int RewardLevel
        {
            get
            {
                return this._RewardLevel;
            }
            set
            {
                this._RewardLevel = value;
            }
        }

        /// <summary>
        /// Each child whose Name matches exactly, with case, sets one property. Names that match
        /// nothing are skipped, and a name that appears twice keeps its last value. Properties with
        /// no matching child keep whatever they held before. For example,
        /// &lt;ID&gt;7&lt;/ID&gt;&lt;Reward&gt;a&lt;/Reward&gt; sets only ID to 7 and Reward to
        /// "a". int.Parse throws on text such as "" or "1.5". Reward takes InnerXml, so any escaped
        /// markup inside the element stays escaped.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "ID")
                {
                    this.ID = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "RewardLevel")
                {
                    this.RewardLevel = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Reward")
                {
                    this.Reward = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Probability")
                {
                    this.Probability = int.Parse(nodeList[i].InnerXml);
                }
            }
        }

        /// <summary>
        /// Fills a new writer, returns its buffer through result, and returns that array's length,
        /// so the count and result.Length always agree.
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
            bsw.WriteInt(this.ID);
            bsw.WriteInt(this.RewardLevel);
            bsw.WriteUTF8WithLength(this.Reward);
            bsw.WriteInt(this.Probability);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Must read in exactly the order ToDataSteamWriter writes. If the two drift apart, every
        /// value after the mismatch comes from the wrong place in the stream.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.ID = bsr.ReadInt();
            this.RewardLevel = bsr.ReadInt();
            this.Reward = bsr.ReadUTF8WithLength();
            this.Probability = bsr.ReadInt();
        }
    }
}
