/*
 * The possible responses to a failed entry: retry, skip or abort.
 */
namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public enum DirectoryOperationErrorHandling
    {
        Retry,
        Skip,
        Abort
    }
}
