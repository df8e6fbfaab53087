/*
 * Keeps one pet table row: an int Type and three strings. It can be filled from XML elements
 * through InitAttributes, or converted to and from a byte record through ToDataSteamWriter and
 * ToStructReader. ToDataSteam and ToStruct are self-contained wrappers that create and dispose of
 * their own writer or reader. The Writer and Reader forms work on a stream the caller passes in,
 * so several rows can go into one stream. The record order is Type, Name, Icon, Resources.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class PetTemplate
    {
        private string _Icon;
        private string _Name;
        private string _Resources;
        private int _Type;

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
        /// Sets a property only when an element's Name equals its tag exactly. Other elements are
        /// ignored, and absent tags leave the property unchanged. Type goes through int.Parse,
        /// which throws on empty or non-numeric text. Name, Icon and Resources take InnerXml as it
        /// stands, and a repeated tag keeps its last value.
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
                if (nodeList[i].Name == "Icon")
                {
                    this.Icon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Resources")
                {
                    this.Resources = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// Returns the serialised record through result and its length as the return value.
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
        /// The three strings follow Type in a fixed order. ToStructReader must read them in exactly
        /// this order, or Icon and Resources come back swapped.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Type);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteUTF8WithLength(this.Icon);
            bsw.WriteUTF8WithLength(this.Resources);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Type = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Icon = bsr.ReadUTF8WithLength();
            this.Resources = bsr.ReadUTF8WithLength();
        }
    }
}
