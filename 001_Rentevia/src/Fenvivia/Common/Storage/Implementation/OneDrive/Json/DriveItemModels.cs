/*
 * Plain data classes that Newtonsoft.Json fills from a drive service's JSON. Each JsonProperty
 * attribute ties a camelCase key to a property, and the public parameterless constructors let the
 * serializer create instances. Item nests a ParentReference, Permissions nests LinkOptions, and
 * ValuesForDriveIds reaches a parent reference through remoteItem.parentReference.
 */
using Newtonsoft.Json;
using System;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class Identity
    {
        public Identity() { }

        [JsonProperty("displayName")]
        public String DisplayName { get; set; }
    }

    public class IdentitySet
    {
        public IdentitySet() { }

        [JsonProperty("user")]
        public Identity User { get; set; }
    }

    public class Item
    {
        public Item() { }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Timestamps are kept as the raw JSON strings, and no date parsing happens here.
        /// </summary>
        [JsonProperty("createdDateTime")]
        public string CreatedDateTime { get; set; }

        [JsonProperty("lastModifiedDateTime")]
        public string LastModifiedDateTime { get; set; }

        [JsonProperty("size")]
        public long Size { get; set; }

        /// <summary>
        /// The JSON key webUrl lands in a property named Url.
        /// </summary>
        [JsonProperty("webUrl")]
        public string Url { get; set; }

        /// <summary>
        /// Folder and File are untyped objects, so any JSON under these keys is kept as it is,
        /// while a key missing from the JSON leaves the property null.
        /// </summary>
        [JsonProperty("folder")]
        public object Folder { get; set; }

        [JsonProperty("file")]
        public object File { get; set; }

        [JsonProperty("parentReference")]
        public ParentReference ParentReference { get; set; }
    }

    public class LinkOptions
    {
        public LinkOptions() { }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("webUrl")]
        public string WebUrl { get; set; }

        [JsonProperty("application")]
        public ApplicationOptions Application { get; set; }
    }

    public class ParentReference
    {
        public ParentReference() { }

        [JsonProperty("driveId")]
        public string DriveId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }
    }

    public class Permissions
    {
        public Permissions() { }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("roles")]
        public string[] Roles { get; set; }

        [JsonProperty("link")]
        public LinkOptions Link { get; set; }
    }

    public class Quota
    {
        public Quota() { }

        /// <summary>
        /// Quota values are 64-bit, so counts beyond the Int32 range fit.
        /// </summary>
        [JsonProperty("total")]
        public Int64 Total { get; set; }

        [JsonProperty("used")]
        public Int64 Used { get; set; }

        [JsonProperty("remaining")]
        public Int64 Remaining { get; set; }
    }

    /// <summary>
    /// Holds only the parent reference of a remote item, and the serializer skips any other remote
    /// item fields in the JSON.
    /// </summary>
    public class RemoteItemForDriveIds
    {
        public RemoteItemForDriveIds() { }

        [JsonProperty("parentReference")]
        public ParentReference ParentReference { get; set; }
    }

    public class ValuesForDriveIds
    {
        public ValuesForDriveIds() { }

        [JsonProperty("remoteItem")]
        public RemoteItemForDriveIds RemoteItem { get; set; }
    }
}
