/*
 * Holds the resourcetype child; Collection is non-null when the resource is a collection.
 */
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    [XmlRoot("resourcetype")]
    public class ResourceType
    {
        [XmlElement("collection")]
        public Collection Collection { get; set; }
    }
}
