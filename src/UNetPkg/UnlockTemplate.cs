/*
 * Holds one unlock rule read from XML child elements: five integers (Id, Type, Target, Condition,
 * Val) and a desc string. It writes the rule to bytes and reads it back in that fixed order. Type
 * and Condition are kept as plain ints with no range check.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class UnlockTemplate
    {
        private int _Condition;
        private string _desc;
        private int _Id;
        private int _Target;
        private int _Type;
        private int _Val;

        public int Condition
        {
            get
            {
                return this._Condition;
            }
            set
            {
                this._Condition = value;
            }
        }

        public string desc
        {
            get
            {
                return this._desc;
            }
            set
            {
                this._desc = value;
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

        public int Target
        {
            get
            {
                return this._Target;
            }
            set
            {
                this._Target = value;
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
        /// Fields are set only by exact, case-sensitive name matches; unknown nodes are ignored and
        /// missing ones leave the field unchanged. Every name except desc goes through int.Parse,
        /// so text such as &lt;Val&gt;1.5&lt;/Val&gt; throws a FormatException partway through the
        /// list. A repeated name keeps its last value.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "Id")
                {
                    this.Id = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Type")
                {
                    this.Type = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Target")
                {
                    this.Target = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Condition")
                {
                    this.Condition = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Val")
                {
                    this.Val = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "desc")
                {
                    // desc takes InnerXml, so escaped characters and nested tags stay as raw
                    // markup.
                    this.desc = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// The returned count equals result.Length. The writer is disposed only after its buffer
        /// has been taken.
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
        /// Writes the five ints, then desc last. ToStructReader must read the same sequence, or
        /// every later field is misread.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteInt(this.Type);
            bsw.WriteInt(this.Target);
            bsw.WriteInt(this.Condition);
            bsw.WriteInt(this.Val);
            bsw.WriteUTF8WithLength(this.desc);
        }

        /// <summary>
        /// Reads one rule from the start of data and disposes the reader; trailing bytes are
        /// ignored.
        /// </summary>
        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Mirrors ToDataSteamWriter field for field and replaces all six values.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Type = bsr.ReadInt();
            this.Target = bsr.ReadInt();
            this.Condition = bsr.ReadInt();
            this.Val = bsr.ReadInt();
            this.desc = bsr.ReadUTF8WithLength();
        }
    }
}
