/*
 * Event data carrying a finished run's result, fixed at construction and exposed read-only.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationFinishedArgs<T> : EventArgs
    {
        private readonly BulkOperationResult<T> FResult;
        public BulkOperationFinishedArgs( BulkOperationResult<T> result)
        {
            FResult = result;
        }
        public BulkOperationResult<T> Result => FResult;
    }
}
