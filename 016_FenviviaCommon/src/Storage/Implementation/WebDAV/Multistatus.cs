/*
 * Root of a WebDAV multistatus reply in the "DAV:" namespace, holding one Response per resource.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    [XmlRoot(ElementName = "multistatus", Namespace = "DAV:")]
    public class Multistatus
    {
        [XmlElement("response")]
        public List<Response> Responses { get; set; }
    }
}
