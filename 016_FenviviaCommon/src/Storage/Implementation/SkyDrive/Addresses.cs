using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    /// <summary>
    /// The addresses of a profile; the operator reads the personal one's region.
    /// </summary>
    public class Addresses
    {
        [JsonProperty("personal")]
        public Personal Personal { get; set; }
    }
}
