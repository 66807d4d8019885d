/*
 * Holds the JSON body of a children-listing reply as Newtonsoft.Json deserializes it, with each
 * property mapped to a fixed JSON key by its JsonProperty attribute. Every backing field is hidden
 * from the debugger's variable view, so only the public properties show while debugging.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class ListChildrenResponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _etag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _selfLink;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Children[] _childrens;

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
        /// Maps the JSON "items" array; it stays null when the reply has no "items" key, so callers
        /// must check for null before iterating.
        /// </summary>
        [JsonProperty("items")]
        public Children[] Childrens
        {
            get
            {
                return _childrens;
            }
            set
            {
                _childrens = value;
            }
        }
    }
}
