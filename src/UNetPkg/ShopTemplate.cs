/*
 * Keeps one shop table row of thirteen values, eight ints and five strings. InitAttributes loads
 * the row from XML elements. ToDataSteamWriter and ToStructReader convert it to and from a byte
 * record whose order is Id, Type, Itemsid, Name, Icon, Price, CurrencyPrice, Coin, New,
 * ProductIdentifier, PropId, huawei_id, Consume. That order differs from the order of the private
 * field declarations. ToDataSteam and ToStruct wrap the two with a writer or reader made for a
 * single record. The Writer and Reader forms let the caller put several rows into one stream.
 */
namespace UNetPkg
{
    using System;
    using System.Xml;

    public class ShopTemplate
    {
        private int _Coin;
        private int _Consume;
        private int _CurrencyPrice;
        private string _huawei_id;
        private string _Icon;
        private int _Id;
        private int _Itemsid;
        private string _Name;
        private int _New;
        private int _Price;
        private string _ProductIdentifier;
        private string _PropId;
        private int _Type;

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

        public int Consume
        {
            get
            {
                return this._Consume;
            }
            set
            {
                this._Consume = value;
            }
        }

        public int CurrencyPrice
        {
            get
            {
                return this._CurrencyPrice;
            }
            set
            {
                this._CurrencyPrice = value;
            }
        }

        public string huawei_id
        {
            get
            {
                return this._huawei_id;
            }
            set
            {
                this._huawei_id = value;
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

        public int Itemsid
        {
            get
            {
                return this._Itemsid;
            }
            set
            {
                this._Itemsid = value;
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

        public int New
        {
            get
            {
                return this._New;
            }
            set
            {
                this._New = value;
            }
        }

        public int Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                this._Price = value;
            }
        }

        public string ProductIdentifier
        {
            get
            {
                return this._ProductIdentifier;
            }
            set
            {
                this._ProductIdentifier = value;
            }
        }

        public string PropId
        {
            get
            {
                return this._PropId;
            }
            set
            {
                this._PropId = value;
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
        /// Tags are compared exactly, so "Itemsid" and "huawei_id" must be spelled in that case.
        /// "ItemsId" or "Huawei_id" would be skipped without error. Eight tags go through
        /// int.Parse, and any one of them with empty, non-numeric or out-of-range text throws;
        /// properties set before that point keep their new values. The five string tags take
        /// InnerXml unchanged. Missing tags leave properties as they were, and a repeated tag keeps
        /// its last value.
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
                if (nodeList[i].Name == "Itemsid")
                {
                    this.Itemsid = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Name")
                {
                    this.Name = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Icon")
                {
                    this.Icon = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Price")
                {
                    this.Price = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "CurrencyPrice")
                {
                    this.CurrencyPrice = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "Coin")
                {
                    this.Coin = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "New")
                {
                    this.New = int.Parse(nodeList[i].InnerXml);
                }
                if (nodeList[i].Name == "ProductIdentifier")
                {
                    this.ProductIdentifier = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "PropId")
                {
                    this.PropId = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "huawei_id")
                {
                    this.huawei_id = nodeList[i].InnerXml;
                }
                if (nodeList[i].Name == "Consume")
                {
                    this.Consume = int.Parse(nodeList[i].InnerXml);
                }
            }
        }

        /// <summary>
        /// Serialises into a fresh writer and returns the buffer through result. The return value
        /// equals result.Length.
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
        /// Layout: three ints, then two strings, then four ints, then three strings, then one int.
        /// Because ints and strings alternate in groups, moving one line here without moving it in
        /// ToStructReader makes the reader treat string data as ints, or the reverse.
        /// </summary>
        public void ToDataSteamWriter(ref ByteStreamWriter bsw)
        {
            bsw.WriteInt(this.Id);
            bsw.WriteInt(this.Type);
            bsw.WriteInt(this.Itemsid);
            bsw.WriteUTF8WithLength(this.Name);
            bsw.WriteUTF8WithLength(this.Icon);
            bsw.WriteInt(this.Price);
            bsw.WriteInt(this.CurrencyPrice);
            bsw.WriteInt(this.Coin);
            bsw.WriteInt(this.New);
            bsw.WriteUTF8WithLength(this.ProductIdentifier);
            bsw.WriteUTF8WithLength(this.PropId);
            bsw.WriteUTF8WithLength(this.huawei_id);
            bsw.WriteInt(this.Consume);
        }

        /// <summary>
        /// Wraps a single record's bytes in a new reader, fills this object, and disposes of the
        /// reader.
        /// </summary>
        public void ToStruct(byte[] data)
        {
            ByteStreamReader bsr = new ByteStreamReader(data);
            this.ToStructReader(ref bsr);
            bsr.Dispose();
        }

        /// <summary>
        /// Reads in the same thirteen-step order as ToDataSteamWriter and overwrites every
        /// property.
        /// </summary>
        public void ToStructReader(ref ByteStreamReader bsr)
        {
            this.Id = bsr.ReadInt();
            this.Type = bsr.ReadInt();
            this.Itemsid = bsr.ReadInt();
            this.Name = bsr.ReadUTF8WithLength();
            this.Icon = bsr.ReadUTF8WithLength();
            this.Price = bsr.ReadInt();
            this.CurrencyPrice = bsr.ReadInt();
            this.Coin = bsr.ReadInt();
            this.New = bsr.ReadInt();
            this.ProductIdentifier = bsr.ReadUTF8WithLength();
            this.PropId = bsr.ReadUTF8WithLength();
            this.huawei_id = bsr.ReadUTF8WithLength();
            this.Consume = bsr.ReadInt();
        }
    }
}
