/*
 * One resource in a multistatus reply: its href and a single propstat block.
 */
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    [XmlRoot("response")]
    public class Response
    {
        [XmlElement("href")]
        public string Href { get; set; }

        [XmlElement("propstat")]
        public PropStat PropStat { get; set; }
    }
}
