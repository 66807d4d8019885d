/*
 * Fixes the generic bulk-operation view model to StorageEntryInfoWithRootItem entries, passing the
 * bulk operation and the optional representative virtual path straight to the base constructor.
 */
namespace Rentevia.UI.ViewModels
{
	using Fenvivia.Common.Storage.BulkOperation;
	using Fenvivia.Common.Storage.BulkOperation.Helper;

	public class BulkOperationViewModel : BulkOperationViewModel<StorageEntryInfoWithRootItem>
	{
		#region Constructors

		#region Public Constructors

		public BulkOperationViewModel()
		{

		}

		public BulkOperationViewModel(AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>> bulkOperation, string representativeVirtualPath = null) : base(bulkOperation, representativeVirtualPath)
		{

		}

		#endregion

		#endregion
	}
}
