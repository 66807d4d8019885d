/*
 * Holds header metadata as a JSON object with a name part and an optional string dictionary under
 * custom.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Rentevia.Encryption.Headers
{
    public struct MetadataParameters
    {
        [JsonProperty("custom")]
        public Dictionary<string, string> Custom;

        [JsonProperty("name")]
        public NameParameters NameParameters;

        public MetadataParameters(NameParameters nameParameters, Dictionary<string, string> custom)
        {
            NameParameters = nameParameters;
            Custom = custom;
        }

        public static MetadataParameters Default = new MetadataParameters(NameParameters.Default, null);

        /// <summary>
        /// Json.NET omits custom when this is false, so a null or empty dictionary is not written;
        /// reading JSON without that key leaves Custom null, as in Default.
        /// </summary>
        [JsonIgnore]
        public bool CustomSpecified
        {
            get { return Custom != null && Custom.Count > 0; }
            set { }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
