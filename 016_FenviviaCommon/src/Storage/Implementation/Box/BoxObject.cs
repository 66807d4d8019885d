/*
 * Holds one storage item as read from or written to JSON. Each public property maps a snake_case
 * JSON key to a private field, and Newtonsoft.Json reads and writes the values through these
 * properties because the attributes sit on them. Nested values such as users, links, collections
 * and the parent are read into their own types, and the parent is parsed as another BoxObject of
 * the same shape. No property checks or converts what it is given. A key missing from the JSON
 * therefore leaves null, 0 for Size, or the default of BoxType for Type.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;


namespace Fenvivia.Common.Storage.Implementation.Box
{
    /// <summary>
    /// There is no constructor, and every property has a public setter, so a deserializer or caller
    /// can create an empty instance and fill any subset of fields; nothing here requires Id or Type
    /// to be set.
    /// </summary>
    public class BoxObject
    {
        /// <summary>
        /// Each backing field is hidden from the debugger's variable view, so an inspected instance
        /// shows only the properties below rather than every value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoxType type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sequenceId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string etag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sha1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// Backs CreatedAt even though its name differs from the property and the JSON key, so
        /// search for createAt when tracing writes to the creation time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string createAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string modifiedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string contentCreatedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string contentModifiedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string trashedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string purgedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long size;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ItemCollection pathCollection;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private User createdBy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private User modifiedBy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private User ownedBy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SharedLink sharedLink;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FolderUploadEmail folderUploadEmail;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoxObject parent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string itemStatus;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ItemCollection itemCollection;

        /// <summary>
        /// Type is read and written through BoxTypeEnumConverter instead of Newtonsoft's default
        /// enum handling, so the JSON text for this key depends on that converter.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(BoxTypeEnumConverter))]
        public BoxType Type
        {
            get { return type; }
            set { type = value; }
        }

        [JsonProperty("id")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [JsonProperty("sequence_id")]
        public string SequenceId
        {
            get { return sequenceId; }
            set { sequenceId = value; }
        }

        [JsonProperty("etag")]
        public string Etag
        {
            get { return etag; }
            set { etag = value; }
        }

        [JsonProperty("sha1")]
        public string Sha1
        {
            get { return sha1; }
            set { sha1 = value; }
        }

        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// All timestamps here are typed as strings, so nothing in this class parses or validates
        /// them; a caller that orders or compares them must parse them first.
        /// </summary>
        [JsonProperty("created_at")]
        public string CreatedAt
        {
            get { return createAt; }
            set { createAt = value; }
        }

        [JsonProperty("modified_at")]
        public string ModifiedAt
        {
            get { return modifiedAt; }
            set { modifiedAt = value; }
        }

        [JsonProperty("content_created_at")]
        public string ContentCreatedAt
        {
            get { return contentCreatedAt; }
            set { contentCreatedAt = value; }
        }

        [JsonProperty("content_modified_at")]
        public string ContentModifiedAt
        {
            get { return contentModifiedAt; }
            set { contentModifiedAt = value; }
        }

        [JsonProperty("trashed_at")]
        public string TrashedAt
        {
            get { return trashedAt; }
            set { trashedAt = value; }
        }

        [JsonProperty("purged_at")]
        public string PurgedAt
        {
            get { return purgedAt; }
            set { purgedAt = value; }
        }

        [JsonProperty("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Size is a long, so files of 2 GiB and more are held too. When the field is absent, the
        /// value stays 0, which is indistinguishable from an empty file.
        /// </summary>
        [JsonProperty("size")]
        public long Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// PathCollection and ItemCollection share the ItemCollection type but are filled from
        /// different keys, path_collection and item_collection, and either stays null when its key
        /// is absent.
        /// </summary>
        [JsonProperty("path_collection")]
        public ItemCollection PathCollection
        {
            get { return pathCollection; }
            set { pathCollection = value; }
        }

        [JsonProperty("created_by")]
        public User CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; }
        }

        [JsonProperty("modified_by")]
        public User ModifiedBy
        {
            get { return modifiedBy; }
            set { modifiedBy = value; }
        }

        [JsonProperty("owned_by")]
        public User OwnedBy
        {
            get { return ownedBy; }
            set { ownedBy = value; }
        }

        /// <summary>
        /// SharedLink and FolderUploadEmail are nested objects that stay null when the JSON omits
        /// them, so callers must check for null before reading their members.
        /// </summary>
        [JsonProperty("shared_link")]
        public SharedLink SharedLink
        {
            get { return sharedLink; }
            set { sharedLink = value; }
        }

        [JsonProperty("folder_upload_email")]
        public FolderUploadEmail FolderUploadEmail
        {
            get { return folderUploadEmail; }
            set { folderUploadEmail = value; }
        }

        /// <summary>
        /// Parent is another BoxObject, so a nested parent object fills the same properties, and
        /// any keys the nested JSON leaves out stay null or zero on that instance.
        /// </summary>
        [JsonProperty("parent")]
        public BoxObject Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// ItemStatus is a plain string rather than an enum, so any value the JSON carries is
        /// accepted unchanged.
        /// </summary>
        [JsonProperty("item_status")]
        public string ItemStatus
        {
            get { return itemStatus; }
            set { itemStatus = value; }
        }

        [JsonProperty("item_collection")]
        public ItemCollection ItemCollection
        {
            get { return itemCollection; }
            set { itemCollection = value; }
        }
    }
}
