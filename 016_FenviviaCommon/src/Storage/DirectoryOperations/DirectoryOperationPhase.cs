/*
 * The two stages of a directory operation: preparing and executing.
 */
namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public enum DirectoryOperationPhase
    {
        Prepare,
        Executing
    }
}
