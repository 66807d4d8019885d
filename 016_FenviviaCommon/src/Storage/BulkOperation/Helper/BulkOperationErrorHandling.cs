/*
 * Four responses to a failed item, numbered 0 to 3; Retry is the default.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public enum BulkOperationErrorHandling
    {
        Retry,
        Skip,
        SkipAll,
        Abort,
    }
}
