/*
 * Error arguments that also record which process locks the responsible item's file, when that
 * process can be found.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class FilesystemBulkOperationErrorArgs < T > : BulkOperationErrorArgs < T >
        where T : StorageEntryInfoWithRootItem
    {
        #region fields

        public string ProcessName;

        #endregion fields

        #region constructors

        public FilesystemBulkOperationErrorArgs ( )
        {
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Hides the base field rather than overriding it, so the lookup runs only when the item is
        /// assigned through this type. A null value makes value.Id throw, which is caught, and the
        /// base field is then set to null. If the lookup fails, ProcessName keeps its earlier
        /// value.
        /// </summary>
        public new T ResponsibleItem
        {
            get { return base.ResponsibleItem; }
            set
            {
                // this try is needed because FindProcessWhoLocksFile can not always find the process. e.g. it fails on mac.
                try
                {
                    ProcessName = StorageService.FindProcessWhoLocksFile ( value.Id );
                }
                catch ( Exception )
                {
                    // ignored
                }

                base.ResponsibleItem = value;
            }
        }

        #endregion properties
    }
}
