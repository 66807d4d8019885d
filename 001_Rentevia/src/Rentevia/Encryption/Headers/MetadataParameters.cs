/*
 * Metadata part of a header as JSON, with name settings under "name" and a string map under
 * "custom". CustomSpecified makes Newtonsoft leave "custom" out when the map is null or empty. Its
 * empty setter ignores the flag when reading, and ToString returns the indented JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Rentevia.Encryption.Headers
{
    public struct MetadataParameters
    {
        public static readonly MetadataParameters Default = new MetadataParameters(NameParameters.Default, null);

        public MetadataParameters(NameParameters nameParameters, Dictionary<string, string> custom)
        {
            NameParameters = nameParameters;
            Custom = custom;
        }

        [JsonProperty("name")]
        public NameParameters NameParameters;

        [JsonProperty("custom")]
        public Dictionary<string, string> Custom;

        [JsonIgnore]
        public bool CustomSpecified
        {
            get => Custom != null && Custom.Count > 0;
            set { }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
