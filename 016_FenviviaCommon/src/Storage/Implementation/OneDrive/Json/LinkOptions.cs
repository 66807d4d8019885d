/*
 * Maps the sharing-link part of a OneDrive permission JSON object, with its type, scope, web URL
 * and owning application, onto Newtonsoft-named properties.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class LinkOptions
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("webUrl")]
        public string WebUrl { get; set; }

        [JsonProperty("application")]
        public ApplicationOptions Application { get; set; }
    }
}
