using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    /// <summary>
    /// Top-level error body whose error code the operator checks for accessDenied.
    /// </summary>
    public class FailedRequest
    {
        [JsonProperty("error")]
        public ErrorInfo Error { get; set; }
    }
}
