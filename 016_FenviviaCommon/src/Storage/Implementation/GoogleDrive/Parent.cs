/*
 * Represents one parent-folder entry of a JSON reply, with Newtonsoft.Json filling each property
 * from the key named in its JsonProperty attribute and the debugger showing only those properties.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class Parent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kind;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _selfLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _parentLink;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isRoot;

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

        /// <summary>
        /// Id and the two link properties are stored as plain strings and are neither validated nor
        /// resolved here.
        /// </summary>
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

        [JsonProperty("parentLink")]
        public string ParentLink
        {
            get
            {
                return _parentLink;
            }
            set
            {
                _parentLink = value;
            }
        }

        /// <summary>
        /// Declared as plain bool, so a reply that lacks the "isRoot" key deserializes to false,
        /// the same value an explicit false gives; code testing it can't tell the two cases apart.
        /// </summary>
        [JsonProperty("isRoot")]
        public bool IsRoot
        {
            get
            {
                return _isRoot;
            }
            set
            {
                _isRoot = value;
            }
        }
    }
}
