/*
 * Maps the properties of one WebDAV resource in a propstat block. Every value is kept as the raw
 * string from the XML, with no parsing of dates, sizes or flags. ResourceType and ContentType are
 * the only non-string members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    [XmlRoot("prop")]
    public class Prop
    {
        [XmlElement("creationdate")]
        public string CreationDate { get; set; }

        [XmlElement("getlastmodified")]
        public string LastModified { get; set; }

        [XmlElement("displayname")]
        public string DisplayName { get; set; }

        /// <summary>
        /// The serializer leaves this null when no resourcetype element is present. A nested
        /// collection element marks a folder.
        /// </summary>
        [XmlElement("resourcetype")]
        public ResourceType ResourceType { get; set; }

        [XmlElement("iscollection")]
        public string IsCollection { get; set; }

        [XmlElement("isFolder")]
        public string IsFolder { get; set; }

        [XmlElement("ishidden")]
        public string IsHidden { get; set; }

        /// <summary>
        /// Declared as a list, so every getcontenttype element in the prop is collected rather than
        /// only one.
        /// </summary>
        [XmlElement("getcontenttype")]
        public List<string> ContentType { get; set; }

        [XmlElement("getcontentlength")]
        public string ContentLength { get; set; }

        [XmlElement("getetag")]
        public string ETag { get; set; }

        [XmlElement("imagewidth")]
        public string ImageWidth { get; set; }

        [XmlElement("imageheight")]
        public string ImageHeight { get; set; }

        [XmlElement("thumbnailuri")]
        public string TumbnailUri { get; set; }

        /// <summary>
        /// The Win32 properties belong to a separate XML namespace, so they are matched only when
        /// the server uses that namespace.
        /// </summary>
        [XmlElement("Win32FileAttributes", Namespace = "urn:schemas-microsoft-com:")]
        public string Win32FileAttributes { get; set; }

        [XmlElement("Win32CreationTime", Namespace = "urn:schemas-microsoft-com:")]
        public string Win32CreationTime { get; set; }

        [XmlElement("Win32LastModifiedTime", Namespace = "urn:schemas-microsoft-com:")]
        public string Win32LastModifiedTime { get; set; }

        [XmlElement("Win32LastAccessTime", Namespace = "urn:schemas-microsoft-com:")]
        public string Win32LastAccessTime { get; set; }
    }
}
