/*
 * Generic base for the template tables: a name plus a list that AddElement appends to, without
 * removing duplicates.
 */
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

/// <summary>
/// 模板数据的集合
/// </summary>
public class FrontTemplateProxy<T>
{
    public string mName;
    public List<T> mData;

    public FrontTemplateState mResState;

    public FrontTemplateProxy(string _name)
    {
        mName = _name;
        mData = new List<T>();
    }

    public void AddElement(T temp)
    {
        mData.Add(temp);
    }
}
