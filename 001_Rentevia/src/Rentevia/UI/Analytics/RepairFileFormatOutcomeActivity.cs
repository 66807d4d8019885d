/*
 * Bulk outcome record for a file-format repair that also names the storage provider behind a
 * sample virtual path and counts the repaired files.
 */
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.Analytics
{
	public class RepairFileFormatOutcomeActivity<T> : BulkOperationOutcomeActivity<T>
        where T : StorageEntryInfoWithRootItem
	{
		public RepairFileFormatOutcomeActivity(BulkOperationResult<T> result, string representativeVirtualPath) : base(result, "RepairFileFormat")
		{
			// A null anywhere in the lookup, such as no valid location or no provider, yields
			// "None".
			ProviderName = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(representativeVirtualPath)?.Provider?.GetDisplayName() ?? "None";
			// Same value as the base ProcessedItemsCount, sent again under its own key.
			RepairedFilesCount = result.ProcessedItems.Count;
		}

		[Newtonsoft.Json.JsonProperty("providerName")]
		public string ProviderName { get; set; }

		[Newtonsoft.Json.JsonProperty("repairedFilesCount")]
		public int RepairedFilesCount { get; set; }
	}
}
