using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    /// <summary>
    /// The discovery service's answer: the services of the business account.
    /// </summary>
    public class BusinessServiceSet
    {
        [JsonProperty("value")]
        public BusinessService[] Value { get; set; } = new BusinessService[0];
    }

    public class BusinessService
    {
        [JsonProperty("capability")]
        public string Capability { get; set; }

        [JsonProperty("serviceApiVersion")]
        public string ServiceApiVersion { get; set; }

        [JsonProperty("serviceEndpointUri")]
        public string ServiceEndpointUri { get; set; }

        [JsonProperty("serviceResourceId")]
        public string ServiceResourceId { get; set; }
    }
}
