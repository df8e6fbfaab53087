/*
 * Saves and loads object graphs as SOAP XML files through SoapFormatter, and supplies that
 * implementation through a factory. Only the file methods are overridden, so SerializeToMemory
 * yields null and DeserializeFromMemory yields default(T) from DataSerialize.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;

public class SoapSerialize : DataSerialize
{
    public override void Serialize<T>(string filePath, T data)
    {
        using (FileStream filestream = new FileStream(filePath, FileMode.Create))
        {
            SoapFormatter soapFormatter = new SoapFormatter();
            soapFormatter.Serialize(filestream, data);
        }
    }

    public override T Deserialize<T>(string filePath)
    {
        if (!FileExists(filePath))
        {
            return default(T);
        }

        // Opened before the try so the finally block disposes it even if deserializing or casting
        // throws; a missing file has already returned default(T) above.
        FileStream filestream = new FileStream(filePath, FileMode.Open);

        try
        {
            SoapFormatter soapFormatter = new SoapFormatter();

            T data = (T)soapFormatter.Deserialize(filestream);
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

}
public class SoapSerializeFactory : ISerializeFactory
{
    public DataSerialize CreateSerialize()
    {
        return new SoapSerialize();
    }
}
