/*
 * Newtonsoft.Json model for the user who last modified a Drive file, mapping each property to its
 * camelCase JSON key and nesting a Picture object. GoogleDriveStorageOperator reads none of these
 * values, and missing keys leave defaults such as false for IsAuthenticatedUser.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class LastModifyingUser
    {
        [JsonProperty("kind")]
        public string Kind
        {
            get;
            set;
        }

        [JsonProperty("displayName")]
        public string DisplayName
        {
            get;
            set;
        }

        [JsonProperty("isAuthenticatedUser")]
        public bool IsAuthenticatedUser
        {
            get;
            set;
        }

        [JsonProperty("permissionId")]
        public string PermissionId
        {
            get;
            set;
        }

        [JsonProperty("picture")]
        public Picture Picture
        {
            get;
            set;
        }
    }
}
