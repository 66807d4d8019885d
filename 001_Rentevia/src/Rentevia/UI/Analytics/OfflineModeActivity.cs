using Rentevia.Desktop.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// The outcome of making online-only files available offline.
	/// </summary>
	public class OfflineModeActivity : BulkOperationOutcomeActivity<StorageEntryInfoWithRootItemAndProvider>
	{
		public OfflineModeActivity(BulkOperationResult<StorageEntryInfoWithRootItemAndProvider> result) : base(result, "OfflineMode")
		{
		}
	}

	public static class OfflineModeActivityExtensions
	{
		public static OfflineModeActivity ToOfflineModeActivity(this BulkOperationResult<StorageEntryInfoWithRootItemAndProvider> result) => new OfflineModeActivity(result);
	}
}
