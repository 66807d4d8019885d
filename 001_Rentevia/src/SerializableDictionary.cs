/*
 * Dictionary that XmlSerializer can read and write through IXmlSerializable. Each pair is written
 * as an element holding a key element and a value element, each wrapping the output of a per-type
 * XmlSerializer, and ReadXml consumes that same nesting back into the dictionary.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

#endregion

[Serializable]
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
    public SerializableDictionary()
    { }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        var keySerializer = new XmlSerializer(typeof(TKey));
        var valueSerializer = new XmlSerializer(typeof(TValue));

        // An empty element has no entries and no end tag, so reading it once is all that is
        // consumed.
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();
        if (wasEmpty)
            return;

        while (reader.NodeType != XmlNodeType.EndElement)
        {
            reader.ReadStartElement(StringTable.Get(458361553));

            reader.ReadStartElement(StringTable.Get(458368743));
            var key = (TKey)keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement(StringTable.Get(458361548));
            var value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            // Add throws on a key that already exists, so duplicate keys in the XML fail the read.
            this.Add(key, value);

            reader.ReadEndElement();
            reader.MoveToContent();
        }
        // Consumes the container's end tag; WriteXml never writes it because the serializer opens
        // and closes the container itself.
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        var keySerializer = new XmlSerializer(typeof(TKey));
        var valueSerializer = new XmlSerializer(typeof(TValue));

        foreach (var key in this.Keys)
        {
            writer.WriteStartElement(StringTable.Get(458361553));

            writer.WriteStartElement(StringTable.Get(458368743));
            keySerializer.Serialize(writer, key);
            writer.WriteEndElement();

            writer.WriteStartElement(StringTable.Get(458361548));
            var value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
