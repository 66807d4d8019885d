/*
 * Abstract base for analytics records that sum up a finished bulk operation: the constructor
 * copies the cancel and success flags and a caller-given operation name, and subclasses add their
 * own fields. Every subclass reports under one shared activity name, so BulkOperationName is what
 * tells the operations apart.
 */
using Rentevia.Core.UserManagement;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System.Management;
using System.Security;
using Rentevia.Desktop.Locations;
using Newtonsoft.Json;


namespace Rentevia.UI.Analytics
{
	public abstract class BulkOperationOutcomeActivity<T> : ActivityData
	{
		protected BulkOperationOutcomeActivity(BulkOperationResult<T> result, string bulkOperationName)
		{
			Canceled = result.Canceled;
			Success = result.Success;
			// Only the number of processed items is kept, not the items themselves.
			ProcessedItemsCount = result.ProcessedItems.Count;
			BulkOperationName = bulkOperationName;
		}

		[JsonProperty("success")]
		public bool Success { get; set; }

		[JsonProperty("canceled")]
		public bool Canceled { get; set; }

		[JsonProperty("processedItemCount")]
		public int ProcessedItemsCount { get; set; }

		[JsonProperty("bulkOperationName")]
		public string BulkOperationName { get; set; }

		public override string Name => "BulkOperation_Outcome";
	}
}
