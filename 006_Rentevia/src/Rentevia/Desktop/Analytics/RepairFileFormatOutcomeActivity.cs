/*
 * Records the outcome of a repair-file-format bulk operation for analytics. It passes the result
 * and the "RepairFileFormat" name to the base class, and adds the provider of the location holding
 * a representative path plus the number of processed items.
 */
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Newtonsoft.Json;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.Analytics
{
    public class RepairFileFormatOutcomeActivity<T> : BulkOperationOutcomeActivity<T> where T : StorageEntryInfoWithRootItem
    {
        public RepairFileFormatOutcomeActivity(BulkOperationResult<T> result, string representativeVirtualPath)
            : base(result, "RepairFileFormat")
        {
            // Falls back to "LocalDrive" when no valid location or provider is found for the path.
            this.ProviderName = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(representativeVirtualPath)?.Provider?.GetName() ?? "LocalDrive";
            this.RepairedFilesCount = result.ProcessedItems.Count;
        }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("repairedFilesCount")]
        public int RepairedFilesCount { get; set; }
    }
}
