/*
 * Holds the MAC settings of a header as a JSON object. The three *Specified properties follow
 * Json.NET's convention for conditional serialization, so bytes, step and useDataKey are written
 * only while Enabled is true.
 */
using Newtonsoft.Json;

namespace Rentevia.Encryption.Headers
{
    public struct MacParameters
    {
        [JsonProperty("bytes")]
        public int Bytes;

        [JsonProperty("enabled")]
        public bool Enabled;

        [JsonProperty("step")]
        public int Step;

        [JsonProperty("useDataKey")]
        public bool UseDataKey;

        public MacParameters(bool enabled, int bytes, int step, bool useDataKey)
        {
            Enabled = enabled;
            Bytes = bytes;
            Step = step;
            UseDataKey = useDataKey;
        }

        public static MacParameters Default = new MacParameters(false, 0, 0, false);

        /// <summary>
        /// The empty setter discards anything the serializer assigns, so the flag always follows
        /// Enabled; a disabled value such as Default serializes as just enabled:false.
        /// </summary>
        [JsonIgnore]
        public bool BytesSpecified
        {
            get { return Enabled; }
            set { }
        }

        [JsonIgnore]
        public bool StepSpecified
        {
            get { return Enabled; }
            set { }
        }

        [JsonIgnore]
        public bool UseDataKeySpecified
        {
            get { return Enabled; }
            set { }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
