/*
 * Holds error details for a filesystem bulk operation; assigning the responsible item first tries
 * to find the process locking that item's Id.
 */
using System;
using Fenvivia.Common.Storage;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class FilesystemBulkOperationErrorArgs : BulkOperationErrorArgs<StorageEntryInfoWithRootItem>
    {
        public FilesystemBulkOperationErrorArgs() : base()
        {

        }
        
        public string ProcessName;

        public new StorageEntryInfoWithRootItem ResponsibleItem
        {
            get
            {
                return base.ResponsibleItem;
            }
            set
            {
                // Any lookup failure, including a null item, is ignored, so the item is still
                // stored and ProcessName keeps its earlier value.
                try
                {
                    ProcessName = StorageService.FindProcessWhoLocksFile(value.Id);
                }
                catch (Exception)
                {
                }

                base.ResponsibleItem = value;
            }
        }
            
    }
}
