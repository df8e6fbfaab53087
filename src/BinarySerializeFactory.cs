/*
 * Saves and loads object graphs with BinaryFormatter, either to a file or to a byte array, and
 * supplies that implementation through a factory. BinarySerizlized overrides all four
 * DataSerialize methods, and BinarySerializeFactory returns a new instance on every
 * CreateSerialize call. Data written by one method is read back by its mirror: Serialize with
 * Deserialize, and SerializeToMemory with DeserializeFromMemory.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;

public class BinarySerizlized : DataSerialize
{
    public override void Serialize<T>(string filePath, T data)
    {
        // FileMode.Create overwrites an existing file, so each call replaces earlier contents.
        using (FileStream filestream = new FileStream(filePath, FileMode.Create))
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(filestream, data);
        }
    }

    public override void SerializeToMemory<T>(T data, out byte[] recordData)
    {
        using (MemoryStream recordMs = new MemoryStream())
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(recordMs, data);
            recordData = new byte[recordMs.Length];
            recordMs.Read(recordData, 0, (int)recordMs.Length);
            recordData = recordMs.ToArray();
        }
    }

    public override T Deserialize<T>(string filePath)
    {
        // A missing file yields default(T), which is null for reference types, instead of an
        // exception; a corrupt file still throws from Deserialize.
        if (!FileExists(filePath))
        {
            return default(T);
        }

        // The stream is opened before the try so the finally block disposes it even when
        // Deserialize or the cast to T throws.
        FileStream filestream = new FileStream(filePath, FileMode.Open);

        try
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            T data = (T)bformatter.Deserialize(filestream);
            if (data != null)
            {
                return data;
            }
        }
        finally
        {
            if (filestream != null)
            {
                filestream.Dispose();
            }

        }

        return default(T);
    }

    public override T DeserializeFromMemory<T>(byte[] bytes)
    {
        using (MemoryStream recordMs = new MemoryStream(bytes))
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            // The cast throws InvalidCastException if the bytes hold a type other than T.
            T data = (T)bformatter.Deserialize(recordMs);
            if (data != null)
            {
                return data;
            }
        }

        return default(T);
    }
}


public class BinarySerializeFactory : ISerializeFactory
{
    public DataSerialize CreateSerialize()
    {
        return new BinarySerizlized();
    }
}
