/*
 * Describes the owner entry of a JSON reply as Newtonsoft.Json maps it: a display name, a nested
 * Picture object, an authenticated-user flag and a permission id. The fields are hidden from the
 * debugger, so only the mapped properties appear.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class Owner
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kind;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _displayName;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Picture _picture;
        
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
        /// Holds a nested Picture built by the deserializer; it is null when the JSON has no
        /// "picture" object, so reading Picture.Url needs a null check.
        /// </summary>
        [JsonProperty("picture")]
        public Picture Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                _picture = value;
            }
        }

        /// <summary>
        /// A bool rather than a nullable bool, so an absent "isAuthenticatedUser" key reads as
        /// false and can't be told apart from an explicit false.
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
