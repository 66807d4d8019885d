/*
 * Maps a user entry from a JSON reply through Newtonsoft.Json: kind, display name, an
 * authenticated-user flag and a permission id. It has the same shape as Owner minus the nested
 * picture, and like the other reply classes it hides its backing fields from the debugger.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class User
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kind;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _displayName;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isAuthenticatedUser;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _permissionId;

        [JsonProperty("kind")]
        public string Kind
        {
            get
            {
                return _kind;
            }
            set
            {
                _kind = value;
            }
        }

        [JsonProperty("displayName")]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// A missing "isAuthenticatedUser" key leaves this at false, because the field is a
        /// non-nullable bool with no other default.
        /// </summary>
        [JsonProperty("isAuthenticatedUser")]
        public bool IsAuthenticatedUser
        {
            get
            {
                return _isAuthenticatedUser;
            }
            set
            {
                _isAuthenticatedUser = value;
            }
        }

        /// <summary>
        /// Kept as an opaque string; nothing here checks it against a permission record.
        /// </summary>
        [JsonProperty("permissionId")]
        public string PermissionId
        {
            get
            {
                return _permissionId;
            }
            set
            {
                _permissionId = value;
            }
        }
    }
}
