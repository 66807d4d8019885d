using System;
using System.Diagnostics;
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    
    
    /// <summary>
    /// Data model for one entry returned by the storage service's file endpoints, filled by
    /// Newtonsoft.Json through the JsonProperty names on each property. Members without a matching
    /// JSON key keep their default: null for strings, arrays and objects, false for plain bools.
    /// </summary>
    public class File
    {
        
        /// <summary>
        /// Type marker sent by the service for this resource; it is mapped as given and never
        /// checked here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("kind")]
        public string Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }
        
        /// <summary>
        /// Service-side identifier of the file. Any later request that addresses this file uses
        /// this value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        
        /// <summary>
        /// Version tag of this resource as the service reports it; it changes whenever the resource
        /// changes.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("etag")]
        public string Etag
        {
            get
            {
                return this.etag;
            }
            set
            {
                this.etag = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> The URL that can be used to access the resource via the Google
        /// 	Drive API.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("selfLink")]
        public string SelfLink
        {
            get
            {
                return this.selfLink;
            }
            set
            {
                this.selfLink = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> A link to open the file in a relevant Google editor or
        /// 	viewer.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("alternateLink")]
        public string AlternateLink
        {
            get
            {
                return this.alternateLink;
            }
            set
            {
                this.alternateLink = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> A link for embedding the file in a relevant Google editor.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("embedLink")]
        public string EmbedLink
        {
            get
            {
                return this.embedLink;
            }
            set
            {
                this.embedLink = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> A link to the file's icon.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("iconLink")]
        public string IconLink
        {
            get
            {
                return this.iconLink;
            }
            set
            {
                this.iconLink = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> A link to the file's thumbnail.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("thumbnailLink")]
        public string ThumbnailLink
        {
            get
            {
                return this.thumbnailLink;
            }
            set
            {
                this.thumbnailLink = value;
            }
        }
        
        /// <summary>
        /// 	The title of this file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("title")]
        public string Title
        {
            get
            {
                // Title can differ from OriginalFilename, so code that needs the uploaded name
                // must not assume the two match.
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
        
        /// <summary>
        /// 	The MIME type of the file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("mimeType")]
        public string MimeType
        {
            get
            {
                return this.mimeType;
            }
            set
            {
                this.mimeType = value;
            }
        }
        
        /// <summary>
        /// 	A group of labels for the file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("labels")]
        public Labels Labels
        {
            get
            {
                return this.labels;
            }
            set
            {
                this.labels = value;
            }
        }
        
        /// <summary>
        /// 	Create time for the file (formatted RFC 3339 timestamp).
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("createdDate")]
        public string CreatedDate
        {
            // Dates are kept as raw RFC 3339 strings rather than DateTime, so callers parse them
            // and deal with the offset themselves.
            get
            {
                return this.createdDate;
            }
            set
            {
                this.createdDate = value;
            }
        }
        
        /// <summary>
        /// 	Last time this file was modified (formatted RFC 3339 timestamp).
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("modifiedDate")]
        public string ModifiedDate
        {
            get
            {
                return this.modifiedDate;
            }
            set
            {
                this.modifiedDate = value;
            }
        }
        
        /// <summary>
        /// 	Last time this file was viewed by the user (formatted RFC 3339 timestamp).
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("lastViewedByMeDate")]
        public string LastViewedByMeDate
        {
            get
            {
                return this.lastViewedByMeDate;
            }
            set
            {
                this.lastViewedByMeDate = value;
            }
        }
        
        /// <summary>
        /// 	Collection of parent folders which contain this file. Setting this field will put the
        /// 	file in all of the provided folders. On insert, if no folders are provided, the file will
        /// 	be placed in the default root folder.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("parents")]
        public Parent[] Parents
        {
            // Null when the response leaves the key out. That is not the same as an empty array,
            // so check for both before indexing.
            get
            {
                return this.parents;
            }
            set
            {
                this.parents = value;
            }
        }
        
        /// <summary>
        /// 	Map of export format URLs for this file, if this is a Google Doc. The keys are the MIME
        /// 	types; the values are the URLs.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("exportLinks")]
        public ExportLinks ExportLinks
        {
            // Holds export URLs for documents with no binary content; for other files it may be
            // null.
            get
            {
                return this.exportLinks;
            }
            set
            {
                this.exportLinks = value;
            }
        }
        
        /// <summary>
        /// 	The current user's permission for this file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("userPermission")]
        public UserPermission UserPermission
        {
            get
            {
                return this.userPermission;
            }
            set
            {
                this.userPermission = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Quota usage for this file (in bytes). Only populated for
        /// 	binary files.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("quotaBytesUsed")]
        public string QuotaBytesUsed
        {
            // Sizes arrive as JSON strings and are kept as strings. Parse with long before doing
            // arithmetic, because values can exceed the int range.
            get
            {
                return this.quotaBytesUsed;
            }
            set
            {
                this.quotaBytesUsed = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Name(s) of the owner(s) of this file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ownerNames")]
        public string[] OwnerNames
        {
            get
            {
                return this.ownerNames;
            }
            set
            {
                this.ownerNames = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Owner(s) of this file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("owners")]
        public Owner[] Owners
        {
            get
            {
                return this.owners;
            }
            set
            {
                this.owners = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Name of the last user to modify this file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("lastModifyingUserName")]
        public string LastModifyingUserName
        {
            get
            {
                return this.lastModifyingUserName;
            }
            set
            {
                this.lastModifyingUserName = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> User that modified this file.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("lastModifyingUser")]
        public LastModifyingUser LastModifyingUser
        {
            get
            {
                return this.lastModifyingUser;
            }
            set
            {
                this.lastModifyingUser = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Whether the file can be edited by the current user.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("editable")]
        public bool Editable
        {
            // A missing "editable" key reads as false, which is the same as an explicit false. It
            // is not a "don't know" value.
            get
            {
                return this.editable;
            }
            set
            {
                this.editable = value;
            }
        }
        
        /// <summary>
        /// 	Whether the file can be copied by the current user.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("copyable")]
        public bool Copyable
        {
            get
            {
                return this.copyable;
            }
            set
            {
                this.copyable = value;
            }
        }
        
        /// <summary>
        /// 	Whether writers can share the document with other users.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("writersCanShare")]
        public bool WritersCanShare
        {
            get
            {
                return this.writersCanShare;
            }
            set
            {
                this.writersCanShare = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Whether the file has been shared.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("shared")]
        public bool Shared
        {
            get
            {
                return this.shared;
            }
            set
            {
                this.shared = value;
            }
        }
        
        /// <summary>
        /// 	Whether this file is in the Application Data folder.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("appDataContents")]
        public bool AppDataContents
        {
            get
            {
                return this.appDataContents;
            }
            set
            {
                this.appDataContents = value;
            }
        }
        
        /// <summary>
        /// Download link for the file content as the service returns it; null when the response
        /// leaves it out.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("webContentLink")]
        public string WebContentLink
        {
            get
            {
                return this.webContentLink;
            }
            set
            {
                this.webContentLink = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Last time this file was modified by the user (formatted RFC 3339
        /// 	timestamp).
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("modifiedByMeDate")]
        public string ModifiedByMeDate
        {
            get
            {
                return this.modifiedByMeDate;
            }
            set
            {
                this.modifiedByMeDate = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Short term download URL for the file. This will only be
        /// 	populated on files with content stored in Drive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("downloadUrl")]
        public string DownloadUrl
        {
            // A short-lived link: store it and it can expire before use. Take a fresh one from a
            // new file response.
            get
            {
                return this.downloadUrl;
            }
            set
            {
                this.downloadUrl = value;
            }
        }
        
        /// <summary>
        /// 	The original filename of the uploaded content if available, or else the original value of
        /// 	the 'title' field. This is only available for files with binary content in Drive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("originalFilename")]
        public string OriginalFilename
        {
            get
            {
                return this.originalFilename;
            }
            set
            {
                this.originalFilename = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> The file extension.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("fileExtension")]
        public string FileExtension
        {
            get
            {
                return this.fileExtension;
            }
            set
            {
                this.fileExtension = value;
            }
        }
        
        /// <summary>
        /// 	The MD5 checksum for the content of the file. This is only applicable to files with binary
        /// 	content in Drive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("md5Checksum")]
        public string Md5Checksum
        {
            get
            {
                return this.md5Checksum;
            }
            set
            {
                this.md5Checksum = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> The size of the file in bytes. This is only populated for files
        /// 	with content stored in Drive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("fileSize")]
        public string FileSize
        {
            // Kept as a string in bytes; for example "1048576" is 1 MiB once parsed to long. Null
            // for files with no stored content.
            get
            {
                return this.fileSize;
            }
            set
            {
                this.fileSize = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Whether this file has been explicitly trashed, as opposed to
        /// 	recursively trashed.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("explicitlyTrashed")]
        public Nullable<bool> ExplicitlyTrashed
        {
            // Nullable, unlike the other flags, so that a missing key (null) can be told apart
            // from an explicit false.
            get
            {
                return this.explicitlyTrashed;
            }
            set
            {
                this.explicitlyTrashed = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> The ID of the file's head revision. This will only be populated
        /// 	for files with content stored in Drive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("headRevisionId")]
        public string HeadRevisionId
        {
            get
            {
                return this.headRevisionId;
            }
            set
            {
                this.headRevisionId = value;
            }
        }
        
        /// <summary>
        /// 	<remark>Read-only</remark> Time at which this file was shared with the user (formatted RFC
        /// 	3339 timestamp).
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("sharedWithMeDate")]
        public string SharedWithMeDate
        {
            get
            {
                return this.sharedWithMeDate;
            }
            set
            {
                this.sharedWithMeDate = value;
            }
        }

        /// <summary>
        /// Backing fields are hidden from the debugger so that each value shows once, through its
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string kind;
       
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string etag;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string selfLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string alternateLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string embedLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string iconLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string thumbnailLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mimeType;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Labels labels;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string createdDate;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string modifiedDate;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lastViewedByMeDate;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Parent[] parents;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExportLinks exportLinks;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserPermission userPermission;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string quotaBytesUsed;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] ownerNames;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Owner[] owners;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lastModifyingUserName;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LastModifyingUser lastModifyingUser;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool editable;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool copyable;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool writersCanShare;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool shared;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool appDataContents;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string webContentLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string modifiedByMeDate;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string downloadUrl;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string originalFilename;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fileExtension;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string md5Checksum;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fileSize;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<bool> explicitlyTrashed;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string headRevisionId;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sharedWithMeDate;
    }
    
    /// <summary>
    /// 	A list of files.
    /// </summary>
    public class FileList
    {
        
        /// <summary>
        /// Type marker of the list resource, mapped as given.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("kind")]
        public string Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("etag")]
        public string Etag
        {
            get
            {
                return this.etag;
            }
            set
            {
                this.etag = value;
            }
        }
        
        /// <summary>
        /// 	The page token for the next page of files. This field will be absent if the end of the
        /// 	files list has been reached. If the token is rejected for any reason, it should be
        /// 	discarded, and pagination should be restarted from the first page of results.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]
        public string NextPageToken
        {
            // When this is null or empty, the listing is complete. Otherwise pass it back to get
            // the next page. If the service rejects it, drop it and start again from the first
            // page.
            get
            {
                return this.nextPageToken;
            }
            set
            {
                this.nextPageToken = value;
            }
        }
        
        /// <summary>
        /// 	A link to the next page of files.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("nextLink")]
        public string NextLink
        {
            get
            {
                return this.nextLink;
            }
            set
            {
                this.nextLink = value;
            }
        }
        
        /// <summary>
        /// 	Link back to this list.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("selfLink")]
        public string SelfLink
        {
            get
            {
                return this.selfLink;
            }
            set
            {
                this.selfLink = value;
            }
        }
        
        /// <summary>
        /// 	The actual list of files.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("items")]
        public File[] Files
        {
            // Mapped from the JSON key "items", not "files". Renaming the attribute would leave
            // this always null.
            get
            {
                return this.files;
            }
            set
            {
                this.files = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string kind;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string etag;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nextPageToken;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nextLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string selfLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private File[] files;
    }
   
    /// <summary>
    /// Same shape as FileList but with no paging fields, so responses read with this type cannot be
    /// continued to a next page.
    /// </summary>
    public class GetListResponse
    {
        
        [Newtonsoft.Json.JsonPropertyAttribute("kind")]
        public string Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("etag")]
        public string Etag
        {
            get
            {
                return this.etag;
            }
            set
            {
                this.etag = value;
            }
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("selfLink")]
        public string SelfLink
        {
            get
            {
                return this.selfLink;
            }
            set
            {
                this.selfLink = value;
            }
        }
        
        /// <summary>
        /// Also mapped from "items". Null when the response has no entries, so check for null
        /// before iterating.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("items")]
        public File[] Files
        {
            get
            {
                return this.files;
            }
            set
            {
                this.files = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string kind;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string etag;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string selfLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private File[] files;
    }
}
