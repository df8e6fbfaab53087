/*
 * Holds one gift row: InitAttributes fills it from XML config nodes, and ToDataSteamWriter and
 * ToStructReader write and read the same six fields in the same order, so a row written by one
 * reads back whole through the other. The ref variants share one stream so several rows can sit
 * back to back in one buffer; ToDataSteam and ToStruct handle a single row in a buffer of their
 * own.
 */
namespace UNetPkg
{
    using System;
    using System.Globalization;
    using System.Xml;

    public class GiftTemplate
    {
        private int _Coin;
        private float _Discount;
        private int _HeroId;
        private int _Id;
        private string _Items;
        private int _ShopId;

        public int Coin
        {
            get
            {
                return this._Coin;
            }
            set
            {
                this._Coin = value;
            }
        }

        public float Discount
        {
            get
            {
                return this._Discount;
            }
            set
            {
                this._Discount = value;
            }
        }

        public int HeroId
        {
            get
            {
                return this._HeroId;
            }
            set
            {
                this._HeroId = value;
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

        public string Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
            }
        }

        public int ShopId
        {
            get
            {
                return this._ShopId;
            }
            set
            {
                this._ShopId = value;
            }
        }

        /// <summary>
        /// Matches each child node by exact, case-sensitive name. Unknown nodes are skipped, a
        /// missing node leaves its property unchanged, and a repeated node overwrites the earlier
        /// value. int.Parse throws on empty or non-numeric text.
        /// </summary>
        public void InitAttributes(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList[i].Name == "Id")
                {
                    this.Id = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "ShopId")
                {
                    this.ShopId = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Discount")
                {
                    // The invariant culture keeps '.' as the decimal point, so "0.8" parses the
                    // same on a device whose culture writes "0,8".
                    this.Discount = float.Parse(nodeList[i].InnerXml, CultureInfo.InvariantCulture);
                }
                if (nodeList[i].Name == "Coin")
                {
                    this.Coin = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "HeroId")
                {
                    this.HeroId = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Items")
                {
                    // InnerXml keeps any markup inside the node, so entities such as &amp; stay
                    // escaped in the stored text.
                    this.Items = nodeList[i].InnerXml;
                }
            }
        }

        /// <summary>
        /// Returns the byte count: 20 for the five numbers, 4 for the Items length, then its UTF8
        /// bytes. Items "1001,2" gives 30, and a null Items gives 24.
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
        /// This field order is the row format and must match ToStructReader exactly; if the two
        /// differ, every later field is read from the wrong bytes.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteInt(this.ShopId);
            bsw.WriteFloat(this.Discount);
            bsw.WriteInt(this.Coin);
            bsw.WriteInt(this.HeroId);
            bsw.WriteUTF8WithLength(this.Items);
        }

        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Consumes exactly one row from the shared reader, leaving it at the start of the next
        /// row.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.ShopId = bsr.ReadInt();
            this.Discount = bsr.ReadFloat();
            this.Coin = bsr.ReadInt();
            this.HeroId = bsr.ReadInt();
            this.Items = bsr.ReadUTF8WithLength();
        }
    }
}
