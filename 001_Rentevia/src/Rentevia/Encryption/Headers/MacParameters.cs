/*
 * Serializable MAC settings kept in the header JSON. When Enabled is false, the Specified
 * properties follow Json.NET's Specified-member convention, so Bytes, Step and UseDataKey are left
 * out of the output; their empty setters ignore any value assigned during reading.
 */
using Newtonsoft.Json;

namespace Rentevia.Encryption.Headers
{
    public struct MacParameters
    {
        public MacParameters(
            bool enabled, int bytes, int step,
            bool useDataKey)
        {
            Enabled = enabled;
            Bytes = bytes;
            Step = step;
            UseDataKey = useDataKey;
        }

        /// <summary>
        /// Disabled with all values zero, so none of the optional fields are written.
        /// </summary>
        public static readonly MacParameters Default = new MacParameters(
            false, 0, 0, false);

        [JsonProperty("bytes")]
        public int Bytes;

        [JsonProperty("enabled")]
        public bool Enabled;

        [JsonProperty("step")]
        public int Step;

        [JsonProperty("useDataKey")]
        public bool UseDataKey;

        [JsonIgnore]
        public bool BytesSpecified { get { return Enabled; } set { } }

        [JsonIgnore]
        public bool StepSpecified { get { return Enabled; } set { } }

        [JsonIgnore]
        public bool UseDataKeySpecified { get { return Enabled; } set { } }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }
    }
}
