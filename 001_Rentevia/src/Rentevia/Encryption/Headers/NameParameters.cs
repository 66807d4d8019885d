/*
 * Name part of header metadata as JSON: whether the name is encrypted, its value, and a MAC.
 * MacSpecified makes Newtonsoft leave "mac" out when it is null or empty, and its empty setter
 * ignores the flag when reading. Default is unencrypted, with no value and no MAC.
 */
using Newtonsoft.Json;

namespace Rentevia.Encryption.Headers
{
    public struct NameParameters
    {
        public static readonly NameParameters Default = new NameParameters(false, null, null);

        public NameParameters(bool encrypted, string value, string mac)
        {
            Encrypted = encrypted;
            Value = value;
            Mac = mac;
        }

        [JsonProperty("encrypted")]
        public bool Encrypted;

        [JsonProperty("mac")]
        public string Mac;

        [JsonProperty("value")]
        public string Value;

        [JsonIgnore]
        public bool MacSpecified
        {
            get => !string.IsNullOrEmpty(Mac);
            set { }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
