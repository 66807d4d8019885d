/*
 * Records the outcome of a resolve-file-hiding bulk operation for analytics, tagged with the
 * provider of the location holding a representative path, or "LocalDrive" when none is found.
 */
using System.Linq;
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Newtonsoft.Json;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.Analytics
{
    public class ResolveFileHidingOutcomeActivity<T> : BulkOperationOutcomeActivity<T> where T : StorageEntryInfoWithRootItemAndConflictInfo
    {
        public ResolveFileHidingOutcomeActivity(BulkOperationResult<T> result, string representativeVirtualPath)
            : base(result, "ResolveFileHiding")
        {
            this.ProviderName = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(representativeVirtualPath)?.Provider?.GetName() ?? "LocalDrive";
            // Each count adds the processed items of that kind to the conflicted entries of that
            // kind held by items still awaiting later handling; for example, 2 processed
            // directories plus one pending item with 3 conflicted directories gives 5.
            this.ConflictedDirectoriesCount = result.ProcessedItems.Count(s => s.IsDirectory) + result.ItemsRequiringFutureHandling.Sum(s => s.ConflictedItems.Count(s2 => s2.IsDirectory));
            this.ConflictedFilesCount = result.ProcessedItems.Count(s => !s.IsDirectory) + result.ItemsRequiringFutureHandling.Sum(s => s.ConflictedItems.Count(s2 => !s2.IsDirectory));
        }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("conflictedFilesCount")]
        public int ConflictedFilesCount { get; set; }

        [JsonProperty("conflictedDirectoriesCount")]
        public int ConflictedDirectoriesCount { get; set; }
    }
}
