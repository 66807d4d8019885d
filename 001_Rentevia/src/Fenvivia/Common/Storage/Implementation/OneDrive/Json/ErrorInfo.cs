using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    /// <summary>
    /// Carries the string under an error object's code key.
    /// </summary>
    public class ErrorInfo
    {
        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
