/*
 * Saves and loads objects as XML files through XmlSerializer, and supplies that implementation
 * through a factory; as with SOAP, the memory methods keep the empty base behaviour.
 */
using System.Xml.Serialization;

public class XmlSerialize : DataSerialize
{
    public override void Serialize<T>(string filePath, T data)
    {
        using (System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(filePath, null))
        {
            // The serializer is built from the runtime type of data, so a null data argument
            // throws here.
            XmlSerializer xmlSerializer = new XmlSerializer(data.GetType());
            xmlSerializer.Serialize(xmlWriter, data);
        }
    }

    public override T Deserialize<T>(string filePath)
    {
        if (!FileExists(filePath))
        {
            return default(T);
        }

        System.Xml.XmlTextReader textReader = new System.Xml.XmlTextReader(filePath);
        // The reader rejects any DTD and, with no resolver, fetches no external resources while
        // parsing.
        textReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
        textReader.XmlResolver = null;
        System.Xml.XmlReader xmlReader = textReader;

        try
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

            T data = (T)xmlSerializer.Deserialize(xmlReader);
            if (data != null)
            {
                return data;
            }
        }
        finally
        {
            if (xmlReader != null)
            {
                // Closing the reader also closes the file it opened.
                xmlReader.Close();
            }

        }

        return default(T);
    }
}
public class XmlSerializeFactory : ISerializeFactory
{
    public DataSerialize CreateSerialize()
    {
        return new XmlSerialize();
    }
}
