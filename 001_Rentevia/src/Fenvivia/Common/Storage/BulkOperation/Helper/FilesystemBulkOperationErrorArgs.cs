/*
 * Error data for file system items that also records the process locking the failing item, looked
 * up whenever ResponsibleItem is set.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class FilesystemBulkOperationErrorArgs<T> : BulkOperationErrorArgs<T> where T : StorageEntryInfoWithRootItem
    {
        public string ProcessName;
        public new T ResponsibleItem
        {
            get => base.ResponsibleItem;
            set
            {
                // A failed lookup is swallowed so the item is still stored; ProcessName then keeps
                // its previous value.
                try
                {
                    ProcessName = StorageService.FindProcessWhoLocksFile(value.Id);
                }
                catch (System.Exception)
                {
                }

                base.ResponsibleItem = value;
            }
        }
    }
}
