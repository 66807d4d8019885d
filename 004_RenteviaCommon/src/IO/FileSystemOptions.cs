/*
 * Option enums for handling a failed file operation and for a debug level.
 */
namespace Rentevia.Common.IO
{
    public enum FileOperationErrorHandling
    {
        Abort,
        Retry,
        Skip
    }

    public enum DebugLevel
    {
        Debug,
        Default
    }
}
