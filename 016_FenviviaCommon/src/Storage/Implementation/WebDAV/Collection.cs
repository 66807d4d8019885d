/*
 * XML marker that the parser fills when a resource is a collection.
 */
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    [XmlRoot("collection")]
    public class Collection
    {
    }
}
