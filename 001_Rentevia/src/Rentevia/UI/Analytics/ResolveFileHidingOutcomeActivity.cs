/*
 * Bulk outcome record for resolving file hiding that adds the provider behind a sample virtual
 * path and counts conflicted files and directories.
 */
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System.Linq;

namespace Rentevia.UI.Analytics
{
	public class ResolveFileHidingOutcomeActivity<T> : BulkOperationOutcomeActivity<T> where T : StorageEntryInfoWithRootItemAndConflictInfo
	{
		public ResolveFileHidingOutcomeActivity(BulkOperationResult<T> result, string representativeVirtualPath) : base(result, "ResolveFileHiding")
		{
			// A null anywhere in the lookup, such as no valid location or no provider, yields
			// "None".
			ProviderName = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(representativeVirtualPath)?.Provider?.GetDisplayName() ?? "None";

			// Each processed item counts itself, while each deferred item adds its conflicted
			// children instead of itself; e.g. 2 processed directories plus one deferred item with
			// 3 conflicted directories gives 5.
			ConflictedDirectoriesCount = result.ProcessedItems.Count(a => a.IsDirectory) + result.ItemsRequiringFutureHandling.Sum(a => a.ConflictedItems.Count(item => item.IsDirectory));
			ConflictedFilesCount = result.ProcessedItems.Count(a => !a.IsDirectory) + result.ItemsRequiringFutureHandling.Sum(a => a.ConflictedItems.Count(item => !item.IsDirectory));
		}

		[Newtonsoft.Json.JsonProperty("providerName")]
		public string ProviderName { get; set; }

		[Newtonsoft.Json.JsonProperty("conflictedFilesCount")]
		public int ConflictedFilesCount { get; set; }

		[Newtonsoft.Json.JsonProperty("conflictedDirectoriesCount")]
		public int ConflictedDirectoriesCount { get; set; }
	}
}
