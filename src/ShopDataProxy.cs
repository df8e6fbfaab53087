/*
 * Holds shop templates and maps between shop row Id, item id, store product identifier, prop id
 * and the huawei_id field. InitHeroItemData builds HeroItemData from the Type 1 rows, passes every
 * row's product identifier and Consume value to AddSKU, and then calls QuerySkuDetails once; rows
 * loaded after it runs are not included. Each lookup scans mData in order and returns the first
 * match, or null (0 for the price) when there is none.
 */
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;


public class ShopItemData
{
    public int Id;
    public string ProductIdentifier;
    /// <summary>
    /// Declared without override, so it hides object.ToString and runs only through a
    /// ShopItemData-typed reference; string concatenation and object-typed calls get the default
    /// type name.
    /// </summary>
    public string ToString()
    {
        return "Id:" + Id + ",Product:" + ProductIdentifier;
    }
}

public class ShopDataProxy : FrontTemplateProxy<ShopTemplate>
{
    public List<ShopItemData> HeroItemData;

    public ShopDataProxy()
        : base("ShopDataProxy")
    { }

    public void InitHeroItemData()
    {
        // A new list on each call, so calling again rebuilds the list rather than appending to it.
        HeroItemData = new List<ShopItemData>();
        string skus=string.Empty;
        for (int i = 0; i < mData.Count; ++i)
        {
            ShopTemplate shopTemplate = mData[i];
            if (shopTemplate.Type == 1)//英雄
            {
                ShopItemData data = new ShopItemData();
                data.Id = shopTemplate.Itemsid;
                data.ProductIdentifier = shopTemplate.ProductIdentifier;
                HeroItemData.Add(data);
            }
            // Built for every row, hero or not, in the form "ProductIdentifier,Consume".
            skus = shopTemplate.ProductIdentifier + "," + shopTemplate.Consume;
            AddSKU(skus);
        }

        QuerySkuDetails();
    }

    public void AddSKU(string sku)
    {
    }

    public void QuerySkuDetails()
    {
    }

    public ShopTemplate GetTemplateByType(int type)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Type == type)
            {
                return mData[i];
            }
        }
        return null;
    }

    public ShopTemplate GetTemplateByItemid(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Itemsid == id)
            {
                return mData[i];
            }
        }
        return null;
    }

    public ShopTemplate GetTemplateBySku(string sku)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            // Only the stored identifier is lowercased, so sku must already be lowercase to match.
            // A row with a null identifier throws NullReferenceException before any later rows are
            // checked.
            if (mData[i].ProductIdentifier.ToLower() == sku)
            {
                return mData[i];
            }
        }
        return null;
    }

    public string GetProductIdentifierByPropId(string id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].PropId == id)
            {
                return mData[i].ProductIdentifier;
            }
        }
        return null;
    }

    public string GetProductIdentifierByHuaweiId(string id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].huawei_id == id)
            {
                return mData[i].ProductIdentifier;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches Itemsid, the same field that InitHeroItemData copies into ShopItemData.Id.
    /// </summary>
    public string GetProductIdentifierByHeroId(int _heroId)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Itemsid == _heroId)
            {
                return mData[i].ProductIdentifier;
            }
        }
        return null;
    }

    public string GetPropIdByProductIdentifier(string identifier)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ProductIdentifier == identifier)
            {
                return mData[i].PropId;
            }
        }
        return null;
    }

    public float GetLocalPriceByProductIdentifier(string identifier)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ProductIdentifier == identifier)
            {
                // Returns CurrencyPrice plus one, so a price of 5 gives 6; an unknown identifier
                // gives 0.
                return mData[i].CurrencyPrice+1;
            }
        }
        return 0;
    }

    public int GetDataCount()
    {
        return mData.Count;
    }

    public ShopTemplate GetTemplateByIndex(int index)
    {
        if (index < mData.Count)
        {
            return mData[index];
        }

        return null;
    }

    public ShopTemplate GetTemplateByProductIdentifier(string identifier)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ProductIdentifier == identifier)
            {
                return mData[i];
            }
        }
        return null;
    }

    public ShopTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Id == id)
            {
                return mData[i];
            }
        }
        return null;
    }

    public ShopTemplate GetTemplateByShopId(int _shopId)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            // Compares with Id, the same field GetTemplateById uses, so both return the same row.
            if (mData[i].Id == _shopId)
            {
                return mData[i];
            }
        }
        return null;
    }
}
