using System.IO;
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Helper
{
    /// <summary>
    /// Reads and writes the XML bodies of the storage services with the XmlSerializer, following
    /// the Xml* attributes of the model classes.
    /// </summary>
    public static class XmlSerialization
    {
        public static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T) new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static string Serialize(object value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
