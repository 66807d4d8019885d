/*
 * Holds the "access" string of a File's shared_with object; it is null when the key is absent and
 * is not checked against any set of values.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class SharedWith
    {
        private string access;

        [JsonProperty("access")]
        public string Access
        {
            get
            {
                return this.access;
            }
            set
            {
                this.access = value;
            }
        }
    }
}
