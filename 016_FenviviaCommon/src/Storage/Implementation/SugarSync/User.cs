/*
 * Plain data record for a SugarSync user, filled from a "user" XML document by XmlSerializer
 * through the element names on its properties. Each public property reads and writes a private
 * backing field and does nothing else, so the deserialized values are stored exactly as they
 * appear in the XML. The text elements are kept as raw strings and are not parsed. The quota is
 * read into a nested Quota object, and the maximum public link size is parsed as a long.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage.Implementation.SugarSync
{
    /// <summary>
    /// XmlSerializer checks the document's root element against this name, so a response rooted in
    /// any other element fails to deserialize. The class has only the implicit public parameterless
    /// constructor, which the serializer needs to create instances.
    /// </summary>
    [XmlRoot("user")]
    public class User
    {
        /// <summary>
        /// Every backing field is hidden from the debugger so that the variables window shows each
        /// value once, through its property, and not twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _nickName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _salt;

        /// <summary>
        /// Stays null when the response has no quota element, so callers must check it before
        /// reading the Quota's members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Quota _quota;

        /// <summary>
        /// This and the string fields after it hold the element's text as received; an absent
        /// element leaves the field null, not empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _workspaces;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _syncfolders;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _deleted;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _magicBriefcase;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _webArchive;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mobilePhotos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _albums;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _recentActivities;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _receivedShares;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _publicLinks;

        /// <summary>
        /// Stays 0 when the element is missing, so 0 cannot be told apart from an explicit zero in
        /// the XML.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _maximumPublicLinkSize;

        /// <summary>
        /// Element names are matched case-sensitively, so "username" in the XML fills this property
        /// but "UserName" would be ignored.
        /// </summary>
        [XmlElement("username")]
        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                this._userName = value;
            }
        }

        [XmlElement("nickname")]
        public string NickName
        {
            get
            {
                return this._nickName;
            }
            set
            {
                this._nickName = value;
            }
        }

        [XmlElement("salt")]
        public string Salt
        {
            get
            {
                return this._salt;
            }
            set
            {
                this._salt = value;
            }
        }

        /// <summary>
        /// The child element is mapped by Quota's own serialization attributes, not by this class.
        /// </summary>
        [XmlElement("quota")]
        public Quota Quota
        {
            get
            {
                return this._quota;
            }
            set
            {
                this._quota = value;
            }
        }

        [XmlElement("workspaces")]
        public string Workspaces
        {
            get
            {
                return this._workspaces;
            }
            set
            {
                this._workspaces = value;
            }
        }

        /// <summary>
        /// The property is named Syncfolders to match the lower-case element name; renaming the
        /// property is harmless, but changing the attribute text breaks the mapping.
        /// </summary>
        [XmlElement("syncfolders")]
        public string Syncfolders
        {
            get
            {
                return this._syncfolders;
            }
            set
            {
                this._syncfolders = value;
            }
        }

        [XmlElement("deleted")]
        public string Deleted
        {
            get
            {
                return this._deleted;
            }
            set
            {
                this._deleted = value;
            }
        }

        [XmlElement("magicBriefcase")]
        public string MagicBriefcase
        {
            get
            {
                return this._magicBriefcase;
            }
            set
            {
                this._magicBriefcase = value;
            }
        }

        [XmlElement("webArchive")]
        public string WebArchive
        {
            get
            {
                return this._webArchive;
            }
            set
            {
                this._webArchive = value;
            }
        }

        [XmlElement("mobilePhotos")]
        public string MobilePhotos
        {
            get
            {
                return this._mobilePhotos;
            }
            set
            {
                this._mobilePhotos = value;
            }
        }

        [XmlElement("albums")]
        public string Albums
        {
            get
            {
                return this._albums;
            }
            set
            {
                this._albums = value;
            }
        }

        [XmlElement("recentActivities")]
        public string RecentActivities
        {
            get
            {
                return this._recentActivities;
            }
            set
            {
                this._recentActivities = value;
            }
        }

        [XmlElement("receivedShares")]
        public string ReceivedShares
        {
            get
            {
                return this._receivedShares;
            }
            set
            {
                this._receivedShares = value;
            }
        }

        [XmlElement("publicLinks")]
        public string PublicLinks
        {
            get
            {
                return this._publicLinks;
            }
            set
            {
                this._publicLinks = value;
            }
        }

        /// <summary>
        /// The serializer parses this element as a long, so non-numeric text makes the whole
        /// deserialization throw instead of leaving the value at 0.
        /// </summary>
        [XmlElement("maximumPublicLinkSize")]
        public long MaximumPublicLinkSize
        {
            get
            {
                return this._maximumPublicLinkSize;
            }
            set
            {
                this._maximumPublicLinkSize = value;
            }
        }
    }
}
