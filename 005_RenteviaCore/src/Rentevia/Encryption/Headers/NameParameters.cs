/*
 * Holds a name value with an encrypted flag and an optional MAC string, serialized as a JSON
 * object.
 */
using Newtonsoft.Json;

namespace Rentevia.Encryption.Headers
{
    public struct NameParameters
    {
        [JsonProperty("encrypted")]
        public bool Encrypted;

        [JsonProperty("mac")]
        public string Mac;

        [JsonProperty("value")]
        public string Value;

        public NameParameters(bool encrypted, string value, string mac)
        {
            Encrypted = encrypted;
            Value = value;
            Mac = mac;
        }

        public static NameParameters Default = new NameParameters(false, null, null);

        /// <summary>
        /// The mac key is written only when this is true; both null and empty Mac count as absent,
        /// so an empty string is never written.
        /// </summary>
        [JsonIgnore]
        public bool MacSpecified
        {
            get { return !string.IsNullOrEmpty(Mac); }
            set { }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
