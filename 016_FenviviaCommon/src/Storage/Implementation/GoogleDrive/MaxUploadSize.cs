/*
 * Carries one type-and-size pair from a JSON reply, filled by Newtonsoft.Json through the
 * JsonProperty names on its two properties.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class MaxUploadSize
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _type;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _size;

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

        /// <summary>
        /// Size is held as text, so any comparison against a byte count needs the caller to parse
        /// it first.
        /// </summary>
        [JsonProperty("size")]
        public string Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }
    }
}
