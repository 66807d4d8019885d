/*
 * Event data naming the failed item, its exception and the handling chosen for it.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationErrorArgs<T> : EventArgs
    {
        public T ResponsibleItem;
        public Exception Exception;
        public BulkOperationErrorHandling Handling;
    }
}
