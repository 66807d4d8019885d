using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    /// <summary>
    /// Wraps a list reply whose value array holds Drive objects; it stays null when absent.
    /// </summary>
    public class DriveSet
    {
        [JsonProperty("value")]
        public Drive[] Value { get; set; }
    }
}
