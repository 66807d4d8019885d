/*
 * Receives one permission record from a JSON reply, filled by Newtonsoft.Json through the key on
 * each property's JsonProperty attribute. All six values are strings, so a missing key leaves its
 * property null rather than throwing. Nothing in the class checks that a role or type value is one
 * the caller expects.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class UserPermission
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kind;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _etag;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _selfLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _role;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _type;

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

        [JsonProperty("etag")]
        public string Etag
        {
            get
            {
                return _etag;
            }
            set
            {
                _etag = value;
            }
        }

        [JsonProperty("id")]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [JsonProperty("selfLink")]
        public string SelfLink
        {
            get
            {
                return _selfLink;
            }
            set
            {
                _selfLink = value;
            }
        }

        /// <summary>
        /// Role arrives as raw text; compare it as a string, since the class defines no enum or
        /// list of allowed values.
        /// </summary>
        [JsonProperty("role")]
        public string Role
        {
            get
            {
                return _role;
            }
            set
            {
                _role = value;
            }
        }

        /// <summary>
        /// Type is likewise free text from the reply and separate from Role; each needs its own
        /// check before being relied on.
        /// </summary>
        [JsonProperty("type")]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
    }
}
