/*
 * Wraps the single "url" value of a nested picture object from a JSON reply, mapped by
 * Newtonsoft.Json and shown in the debugger only through its property.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class Picture
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;

        [JsonProperty("url")]
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }
    }
}
