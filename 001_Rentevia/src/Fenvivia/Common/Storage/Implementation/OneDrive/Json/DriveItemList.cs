using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    /// <summary>
    /// Wraps a list reply's value array, which defaults to empty when the key is absent.
    /// </summary>
    public class DriveItemList
    {
        [JsonProperty("value")]
        public ValuesForDriveIds[] Values { get; set; } = new ValuesForDriveIds[0];
    }
}
