/*
 * Base for the storage formats: each virtual method does nothing and returns null or default(T),
 * so a subclass overrides only what it supports, and all subclasses share FileExists.
 */
using UnityEngine;

public class DataSerialize
{
    public virtual void Serialize<T>(string filePath, T data)
    {

    }

    public virtual void SerializeToMemory<T>(T data, out byte[] recordData)
    {
        recordData = null;
    }

    public virtual T Deserialize<T>(string filePath)
    {
        return default(T);
    }

    public virtual T DeserializeFromMemory<T>(byte[] data)
    {
        return default(T);
    }

    public bool FileExists(string filePath)
    {
        return Utility.FileExists(filePath);
    }
}
