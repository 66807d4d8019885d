using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.Filespots
{
    /// <summary>
    /// Result of the folder creation event.
    /// </summary>
    public class CreatedFolder
    {
        /// <summary>
        /// Result.
        /// </summary>
        [JsonProperty("result")]
        public Resource Result { get; set; }
    }
}
