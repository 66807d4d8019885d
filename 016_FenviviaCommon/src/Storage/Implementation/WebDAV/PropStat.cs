/*
 * One propstat block: the status line text and the properties it applies to.
 */
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    [XmlRoot("propstat")]
    public class PropStat
    {
        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("prop")]
        public Prop Prop { get; set; }
    }
}
